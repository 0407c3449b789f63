using System.Linq;
using System.Net;
using System.Threading;
using Dordaren.Npr.Factories;
using Dordaren.Npr.Presentation;
using Dordaren.Npr.Presentation.Interfaces;
using NprServer;
using Xunit;

namespace Dordaren.Npr.Tests
{
    /// <summary>
    /// Starts the server stand-in once on a free loopback port and points the proxy at it, then
    /// walks the app's joins: the program list, a program picked, its stories loaded.
    /// </summary>
    internal static class StandIns
    {
        private static NprServerStandIn s_Server;

        public static IStoryListViewModel LoadStories(string programId)
        {
            if (s_Server == null)
            {
                s_Server = NprServerStandIn.Start(0);
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + s_Server.Port);
            }

            ViewModelLocator.CreateInstance(new ObjectFactory());
            IAllProgramsViewModel allPrograms = ViewModelLocator.Instance.AllPrograms;
            allPrograms.Load();
            allPrograms.SelectedItem = allPrograms.Programs.First(p => p.Id == programId);

            return Load(ViewModelLocator.Instance.CurrentProgram.Id);
        }

        public static IStoryListViewModel Load(string id)
        {
            IStoryListViewModel storyList = ViewModelLocator.Instance.StoryListInstance;
            storyList.Load(id);

            Assert.True(SpinWait.SpinUntil(() => !storyList.IsProgressBarVisible, 10000));
            return storyList;
        }
    }
}
