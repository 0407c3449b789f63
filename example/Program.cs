// The start on this machine: does what the phone and its pages do, through the project's own
// classes, and prints what the pages would show. It plays nothing: the media player is a device.
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using Dordaren.Npr.Factories;
using Dordaren.Npr.Presentation;
using Dordaren.Npr.Presentation.Interfaces;
using Microsoft.Phone.Shell;

namespace Dordaren.Npr.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The host's objects, then what App's constructor creates and the network it reports.
            new Application();
            new PhoneApplicationService();
            ViewModelLocator.CreateInstance(new ObjectFactory());
            ViewModelLocator.Instance.NotifyNetworkAvailabilityChange(true);

            // MainPage loaded.
            IAllProgramsViewModel allPrograms = ViewModelLocator.Instance.AllPrograms;
            allPrograms.Load();
            Console.WriteLine(allPrograms.Title);
            foreach (IProgramViewModel program in allPrograms.Programs)
            {
                Console.WriteLine("  {0}: {1} ({2})", program.Id, program.Title, program.AdditionalInformation);
            }

            // A tap on a program, then the story list page.
            string programId = args.Length > 0 ? args[0] :
                allPrograms.Programs.First(p => !p.Id.StartsWith("RSS_FEED.")).Id;
            IProgramViewModel picked = allPrograms.Programs.FirstOrDefault(p => p.Id == programId);
            if (picked == null)
            {
                Console.WriteLine("No program has the id '{0}'.", programId);
                return 2;
            }
            allPrograms.SelectedItem = picked;

            IStoryListViewModel storyList = ViewModelLocator.Instance.StoryListInstance;
            storyList.Load(ViewModelLocator.Instance.CurrentProgram.Id);
            SpinWait.SpinUntil(() => !storyList.IsProgressBarVisible, 30000);

            Console.WriteLine();
            Console.WriteLine(storyList.Title);
            foreach (IStoryViewModel item in storyList.Stories)
            {
                Console.WriteLine("  {0} ({1}): {2}", item.Title, item.StoryDate.ToShortDateString(), item.Teaser);
            }
            if (storyList.Stories.Count == 0)
            {
                Console.WriteLine("The story list came back empty.");
                return 1;
            }

            // A tap on a story, then the story details page.
            int index = args.Length > 1 ? int.Parse(args[1]) : 0;
            storyList.SelectedItem = storyList.Stories[index];
            IStoryViewModel story = ViewModelLocator.Instance.CurrentStory;

            Console.WriteLine();
            Console.WriteLine("{0}, by {1}", story.Title, story.Author);
            foreach (IParagraphViewModel paragraph in story.Paragraphs)
            {
                Console.WriteLine("  " + paragraph.Text);
            }

            // The play button.
            Console.WriteLine();
            if (!story.HasUrlToMp3)
            {
                Console.WriteLine("This story has no audio.");
                return 0;
            }
            var ready = new ManualResetEventSlim();
            story.OnReadyToPlayMp3 += (sender, e) => ready.Set();
            story.PlayMp3();
            if (ready.Wait(30000))
            {
                Console.WriteLine("Ready to play " + story.ResolvedUrlToMp3);
            }
            else
            {
                Console.WriteLine("The audio address of {0} could not be resolved.", story.UrlToMp3);
            }
            return 0;
        }
    }
}
