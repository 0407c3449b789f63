/*
 * Drives the story pages through StandIns, which loads the program list, selects a program and
 * loads its stories, waiting until IsProgressBarVisible turns false. The tests then check titles,
 * local dates, paragraphs and authors, how PlayMp3 resolves a playlist, a direct mp3 or no audio,
 * and what Load does with a failing id, an unknown RSS_FEED id and an empty id.
 */
using System;
using System.Linq;
using System.Threading;
using Dordaren.Npr.Common.DomainModel;
using Dordaren.Npr.Presentation;
using Dordaren.Npr.Presentation.Interfaces;
using Xunit;

namespace Dordaren.Npr.Tests
{
    public class StoryTests
    {
        /// <summary>
        /// Builds local time from a clock time at a -05:00 offset in March 2013, so the expected
        /// values match the converted values in any machine time zone.
        /// </summary>
        private static DateTime Eastern(int day, int hour, int minute)
        {
            return new DateTimeOffset(2013, 3, day, hour, minute, 0, TimeSpan.FromHours(-5)).LocalDateTime;
        }

        [Fact]
        public void ProgramStoriesComeFromTheQueryService()
        {
            IStoryListViewModel storyList = StandIns.LoadStories("2");

            Assert.Equal("2", storyList.Id);
            Assert.Equal("All Things Considered", storyList.Title);
            Assert.Equal("http://www.npr.org/programs/atc/", storyList.UrlToHtml);
            Assert.Equal(new[] { "Rivers Rise Across The Midwest", "A Library Lends Tools" },
                storyList.Stories.Select(s => s.Title));
            IStoryViewModel first = storyList.Stories[0];
            // 16:00 and 17:30 at -05:00, each converted to local time by the reader.
            Assert.Equal(Eastern(5, 16, 0), first.StoryDate);
            Assert.Equal(Eastern(5, 17, 30), first.PublishDate);
            Assert.Equal("Towns along the river stack sandbags as heavy rain keeps falling.", first.Teaser);
            // Paragraph counts per story in list order: 3 for the first story, then 2.
            Assert.Equal(new[] { 3, 2 }, storyList.Stories.Select(s => s.Paragraphs.Count));
            Assert.Equal("Jane Rivera", first.Author);
            Assert.Equal("All Things Considered", first.ShowName);
            Assert.Equal("NPR", first.OrganizationAbbreviation);
            Assert.Equal(245, first.Duration);
            Assert.Equal("http://api.npr.org/m3u/1173501201.m3u", first.UrlToMp3);
            Assert.False(storyList.IsProgressBarVisible);
        }

        [Fact]
        public void PodcastStoriesComeFromTheFeed()
        {
            IStoryListViewModel storyList = StandIns.LoadStories("RSS_FEED.CAR_TALK");

            Assert.Equal("Car Talk", storyList.Title);
            Assert.Equal(new[] { "The Squeaking Minivan", "Winter Tires Or Not" },
                storyList.Stories.Select(s => s.Title));
            IStoryViewModel first = storyList.Stories[0];
            Assert.Equal("A caller's minivan squeaks only on Tuesdays.", first.Teaser);
            // A feed item gets exactly one paragraph, and its text is the teaser.
            Assert.Equal(first.Teaser, first.Paragraphs.Single().Text);
            Assert.Equal("http://pd.npr.org/anon.npr-mp3/npr/cartalk/2013/03/20130302_cartalk.mp3", first.UrlToMp3);
            Assert.Equal(Eastern(2, 10, 0), first.PublishDate);
            Assert.False(storyList.IsProgressBarVisible);
        }

        [Fact]
        public void PickingAStoryMakesItCurrentWithItsParagraphs()
        {
            IStoryListViewModel storyList = StandIns.LoadStories("3");

            // Setting SelectedItem on the list updates the locator's CurrentStory; Assert.Same
            // shows it is the same instance, not a copy.
            storyList.SelectedItem = storyList.Stories[0];

            IStoryViewModel story = ViewModelLocator.Instance.CurrentStory;
            Assert.Same(storyList.Stories[0], story);
            Assert.Equal(new[]
                {
                    "Trains ran every ten minutes during the morning rush.",
                    "Riders said the trip took half as long as the bus.",
                    "The city plans a second line by 2016.",
                    "Fares stay at two dollars for now."
                },
                story.Paragraphs.Select(p => p.Text));
        }

        [Fact]
        public void PlayingResolvesAPlaylistOrUsesTheMp3()
        {
            IStoryListViewModel storyList = StandIns.LoadStories("2");

            // The first story's UrlToMp3 is an m3u playlist, so resolving it can finish after
            // PlayMp3 returns; the test waits up to ten seconds for OnReadyToPlayMp3.
            IStoryViewModel playlist = storyList.Stories[0];
            var ready = new ManualResetEventSlim();
            playlist.OnReadyToPlayMp3 += (sender, e) => ready.Set();
            playlist.PlayMp3();
            Assert.True(ready.Wait(10000));
            Assert.Equal("http://pd.npr.org/anon.npr-mp3/npr/atc/2013/03/173501201.mp3", playlist.ResolvedUrlToMp3);

            IStoryViewModel direct = storyList.Stories[1];
            bool raised = false;
            direct.OnReadyToPlayMp3 += (sender, e) => raised = true;
            // With a direct mp3 URL the event is raised before PlayMp3 returns, because raised is
            // checked with no wait, and ResolvedUrlToMp3 equals UrlToMp3.
            direct.PlayMp3();
            Assert.True(raised);
            Assert.Equal(direct.UrlToMp3, direct.ResolvedUrlToMp3);

            IStory next = ViewModelLocator.Instance.ObjectFactoryInstance.Create<IStory>();
            next.UrlToMp3 = "http://pd.npr.org/next.mp3";
            // Loading another story into the same view model and playing again must pick up the
            // new URL rather than keep the earlier resolved one.
            direct.Load(next);
            direct.PlayMp3();
            Assert.Equal(next.UrlToMp3, direct.ResolvedUrlToMp3);

            // The second story of program 3 has no audio, so PlayMp3 raises nothing and
            // HasResolvedUrlToMp3 stays false.
            IStoryViewModel silent = StandIns.Load("3").Stories[1];
            raised = false;
            silent.OnReadyToPlayMp3 += (sender, e) => raised = true;
            silent.PlayMp3();
            Assert.False(raised);
            Assert.False(silent.HasResolvedUrlToMp3);
        }

        [Fact]
        public void FailedDownloadBlanksTheListAndBadIdsThrow()
        {
            // A working program is loaded first, so the list holds stories, a title and a URL that
            // the failed load must clear.
            StandIns.LoadStories("13");

            // The load for 999 fails, so the list ends up with no stories, an empty title and URL,
            // and the progress bar hidden.
            IStoryListViewModel storyList = StandIns.Load("999");

            Assert.Empty(storyList.Stories);
            Assert.Equal(string.Empty, storyList.Title);
            Assert.Equal(string.Empty, storyList.UrlToHtml);
            Assert.False(storyList.IsProgressBarVisible);
            // An unknown RSS_FEED id throws InvalidOperationException and an empty id throws
            // ArgumentException, both straight from Load.
            Assert.Throws<InvalidOperationException>(() => storyList.Load("RSS_FEED.UNKNOWN"));
            Assert.Throws<ArgumentException>(() => storyList.Load(string.Empty));
        }
    }
}
