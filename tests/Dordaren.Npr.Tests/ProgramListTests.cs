/*
 * Checks the program list that a fresh locator builds: it creates the locator from a new
 * ObjectFactory, calls Load, then checks the title and all six programs in their fixed order. The
 * assembly attribute turns off parallel test runs because the tests in this assembly replace and
 * read the static ViewModelLocator.Instance and other shared state.
 */
using System.Linq;
using Dordaren.Npr.Factories;
using Dordaren.Npr.Presentation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dordaren.Npr.Tests
{
    public class ProgramListTests
    {
        [Fact]
        public void LoadListsEveryProgramInOrder()
        {
            ViewModelLocator.CreateInstance(new ObjectFactory());
            var allPrograms = ViewModelLocator.Instance.AllPrograms;

            allPrograms.Load();

            Assert.Equal("NPR Programs", allPrograms.Title);
            // The three RSS_FEED ids come first, ahead of the numeric ids, so any change to the
            // list order fails here.
            Assert.Equal(
                new[] { "RSS_FEED.NPR_HOURLY_NEWS", "RSS_FEED.ITS_ALL_POLITICS", "RSS_FEED.CAR_TALK", "3", "2", "13" },
                allPrograms.Programs.Select(p => p.Id));
            Assert.Equal(
                new[] { "NPR Hourly News", "It's All Politics", "Car Talk", "Morning Edition", "All Things Considered", "Fresh Air" },
                allPrograms.Programs.Select(p => p.Title));
            Assert.Equal("The latest newscast, updated every hour", allPrograms.Programs[0].AdditionalInformation);
            Assert.Equal("Weekdays, interviews on arts and issues", allPrograms.Programs[5].AdditionalInformation);
        }
    }
}
