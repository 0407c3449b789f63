/*
 * Exercises saving and restoring across a simulated process end. FillLocator puts a known story
 * list, current story and current program into a fresh locator, and the serializers write them
 * into PhoneApplicationService.Current.State. A second CreateInstance then discards the locator,
 * and the Deserialize calls rebuild it from State alone. Because of that new locator, the
 * assertions see rebuilt objects and compare them by value with the saved ones. A Deserialize with
 * nothing saved under its key throws InvalidOperationException.
 */
using System;
using System.Linq;
using Dordaren.Npr.Common;
using Dordaren.Npr.Common.DomainModel;
using Dordaren.Npr.Factories;
using Dordaren.Npr.Phone;
using Dordaren.Npr.Presentation;
using Dordaren.Npr.Presentation.Interfaces;
using Microsoft.Phone.Shell;
using Xunit;

namespace Dordaren.Npr.Tests
{
    /// <summary>
    /// What App.Application_Deactivated saves and Application_Activated restores, with a new
    /// locator in between as after the phone ended the process.
    /// </summary>
    public class StateTests
    {
        /// <summary>
        /// Builds a story in which every field depends on n, so stories differ field by field; n
        /// also sets the paragraph count, for example n = 3 gives Paragraph 3.0 to 3.2. The story
        /// is wrapped in a view model through Load because the list holds view models.
        /// </summary>
        private static IStoryViewModel NewStory(IObjectFactory factory, int n, int duration, string mp3)
        {
            IStory story = factory.Create<IStory>();
            story.Id = "10" + n;
            story.UrlToHtml = "http://www.npr.org/10" + n;
            story.UrlToApi = "http://api.npr.org/query?id=10" + n;
            story.UrlShort = "http://n.pr/" + n;
            story.Title = "Story " + n;
            story.Teaser = "Teaser " + n;
            story.TeaserMini = "Mini " + n;
            story.Slug = "Slug " + n;
            // PublishDate carries 250 milliseconds, so a round trip that kept only whole seconds
            // would fail AssertSameStory.
            story.StoryDate = new DateTimeOffset(2013, 3, 5, 10, n, 0, TimeSpan.FromHours(-5)).LocalDateTime;
            story.PublishDate = new DateTime(2013, 3, 5, 16, n, 7, 250, DateTimeKind.Utc);
            story.ShowName = "Show " + n;
            // ShowDate is MinValue, the same value the query adapter gives a story without a show,
            // so that edge value has to survive a round trip.
            story.ShowDate = DateTime.MinValue;
            story.OrganizationName = "National Public Radio";
            story.OrganizationAbbreviation = "NPR";
            story.OrganizationUrl = "http://www.npr.org/";
            story.Duration = duration;
            story.UrlToMp3 = mp3;
            story.UrlToWindowsMedia = string.Empty;
            story.Author = "Author " + n;
            for (int i = 0; i < n; i++)
            {
                IParagraph paragraph = factory.Create<IParagraph>();
                paragraph.Text = "Paragraph " + n + "." + i;
                story.Paragraphs.Add(paragraph);
            }

            IStoryViewModel viewModel = factory.Create<IStoryViewModel>();
            viewModel.Load(story);
            return viewModel;
        }

        /// <summary>
        /// Compares the listed IStoryViewModel properties by reflection, so each name must match a
        /// property exactly; GetProperty returns null for a misspelled name, and the GetValue call
        /// then throws NullReferenceException. Paragraphs are compared by their text, in order.
        /// </summary>
        private static void AssertSameStory(IStoryViewModel expected, IStoryViewModel actual)
        {
            foreach (string name in new[] { "Id", "UrlToHtml", "UrlToApi", "UrlShort", "Title", "Teaser",
                "TeaserMini", "Slug", "StoryDate", "PublishDate", "ShowName", "ShowDate", "OrganizationName",
                "OrganizationAbbreviation", "OrganizationUrl", "Duration", "UrlToMp3", "UrlToWindowsMedia", "Author" })
            {
                var property = typeof(IStoryViewModel).GetProperty(name);
                Assert.Equal(property.GetValue(expected), property.GetValue(actual));
            }
            Assert.Equal(expected.Paragraphs.Select(p => p.Text), actual.Paragraphs.Select(p => p.Text));
        }

        private static IStoryViewModel[] FillLocator()
        {
            // Constructing the service makes it PhoneApplicationService.Current, whose State
            // dictionary the serializers write and the tests read.
            new PhoneApplicationService();
            ViewModelLocator.CreateInstance(new ObjectFactory());
            IObjectFactory factory = ViewModelLocator.Instance.ObjectFactoryInstance;

            IStoryListViewModel storyList = ViewModelLocator.Instance.StoryListInstance;
            storyList.Id = "2";
            storyList.Title = "All Things Considered";
            storyList.UrlToHtml = "http://www.npr.org/programs/atc/";
            // The three stories cover an m3u playlist URL, no audio with zero duration, and a
            // direct mp3 with a long duration.
            storyList.Stories.Add(NewStory(factory, 1, 245, "http://api.npr.org/m3u/1.m3u"));
            storyList.Stories.Add(NewStory(factory, 2, 0, string.Empty));
            storyList.Stories.Add(NewStory(factory, 3, 1620, "http://pd.npr.org/3.mp3"));
            // CurrentStory is the third story; after restore it is compared by value with
            // saved[2].
            ViewModelLocator.Instance.CurrentStory = storyList.Stories[2];

            IProgramViewModel program = factory.Create<IProgramViewModel>();
            program.Id = "2";
            program.Title = "All Things Considered";
            program.AdditionalInformation = "Daily";
            ViewModelLocator.Instance.CurrentProgram = program;

            return storyList.Stories.ToArray();
        }

        private static void AssertStoryListRestored(IStoryViewModel[] saved)
        {
            IStoryListViewModel storyList = ViewModelLocator.Instance.StoryListInstance;
            Assert.Equal("2", storyList.Id);
            Assert.Equal("All Things Considered", storyList.Title);
            Assert.Equal("http://www.npr.org/programs/atc/", storyList.UrlToHtml);
            Assert.Equal(saved.Length, storyList.Stories.Count);
            for (int i = 0; i < saved.Length; i++)
            {
                AssertSameStory(saved[i], storyList.Stories[i]);
            }
        }

        [Fact]
        public void StoryPageStateComesBackAfterTheProcessEnds()
        {
            IStoryViewModel[] saved = FillLocator();

            // ClearState empties State first, so only what the following calls write can be read
            // back.
            ViewModelSerializerBase.ClearState();
            new StoryListViewModelSerializer().Serialize();
            new StoryViewModelSerializer().Serialize();
            // The resume action records which page to return to, and it must outlast the locator,
            // as the assertion after CreateInstance checks.
            ViewModelSerializerBase.SetResumeActionToStory();

            // Replacing the locator drops every view model FillLocator made, as when the process
            // ends; only State carries data across.
            ViewModelLocator.CreateInstance(new ObjectFactory());
            Assert.Equal(ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION_STORY,
                PhoneApplicationService.Current.State[ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION]);
            new StoryListViewModelSerializer().Deserialize();
            new StoryViewModelSerializer().Deserialize();

            AssertStoryListRestored(saved);
            // This is a value comparison, since the restored CurrentStory is a new object built
            // from State.
            AssertSameStory(saved[2], ViewModelLocator.Instance.CurrentStory);
        }

        [Fact]
        public void ProgramPageStateComesBackAfterTheProcessEnds()
        {
            IStoryViewModel[] saved = FillLocator();

            ViewModelSerializerBase.ClearState();
            new StoryListViewModelSerializer().Serialize();
            new ProgramViewModelSerializer().Serialize();
            // The program path saves the current program instead of the current story and records
            // the program resume action.
            ViewModelSerializerBase.SetResumeActionToProgram();

            ViewModelLocator.CreateInstance(new ObjectFactory());
            Assert.Equal(ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION_PROGRAM,
                PhoneApplicationService.Current.State[ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION]);
            new StoryListViewModelSerializer().Deserialize();
            new ProgramViewModelSerializer().Deserialize();

            // The story list is checked the same way as on the story path, then the program's
            // three fields one by one.
            AssertStoryListRestored(saved);
            IProgramViewModel program = ViewModelLocator.Instance.CurrentProgram;
            Assert.Equal("2", program.Id);
            Assert.Equal("All Things Considered", program.Title);
            Assert.Equal("Daily", program.AdditionalInformation);
        }

        [Fact]
        public void RestoringWhatWasNotSavedThrows()
        {
            // Serialize writes the story list, then ClearState removes it, so each Deserialize
            // below finds its key missing.
            FillLocator();
            new StoryListViewModelSerializer().Serialize();
            ViewModelSerializerBase.ClearState();

            Assert.Empty(PhoneApplicationService.Current.State);
            // All three serializers throw InvalidOperationException, including the two that never
            // wrote anything.
            Assert.Throws<InvalidOperationException>(() => new StoryListViewModelSerializer().Deserialize());
            Assert.Throws<InvalidOperationException>(() => new StoryViewModelSerializer().Deserialize());
            Assert.Throws<InvalidOperationException>(() => new ProgramViewModelSerializer().Deserialize());
        }
    }
}
