/*
 * Checks that ObjectFactory builds its view models on the domain services registered in an
 * ObjectFactoryConfiguration, and that it throws for an interface it has no implementation for.
 * The fake services call back before they return, so each assertion can run right after Load.
 */
using System;
using Dordaren.Npr.Common;
using Dordaren.Npr.Common.DomainModel;
using Dordaren.Npr.Factories;
using Dordaren.Npr.Presentation.Interfaces;
using Xunit;

namespace Dordaren.Npr.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// One object stands in for both domain services, so both registrations point at the same
        /// instance. AskedForId records the id that GetStories received.
        /// </summary>
        private class FakeServices : IFeedDomainService, IStoryDomainService
        {
            public string AskedForId;

            public void GetAllPrograms(ReturnResult<IFeed> result)
            {
                IFeed feed = new ObjectFactory().Create<IFeed>();
                feed.Title = "Configured programs";
                result.Notify(feed);
            }

            public void GetStories(ReturnResult<IStoryList> action, string id)
            {
                AskedForId = id;
                IStoryList storyList = new ObjectFactory().Create<IStoryList>();
                storyList.Title = "Configured stories";
                action.Notify(storyList);
            }

            /// <summary>
            /// It never calls back, because neither test here asks for audio.
            /// </summary>
            public void ResolveMp3UrlFromM3u(ReturnResult<string> action, string m3uUri)
            {
            }
        }

        [Fact]
        public void RegisteredServicesAreTheOnesTheViewModelsUse()
        {
            var services = new FakeServices();
            var configuration = new ObjectFactoryConfiguration();
            configuration.Instances[typeof(IFeedDomainService)] = services;
            configuration.Instances[typeof(IStoryDomainService)] = services;
            var factory = new ObjectFactory(configuration);

            IStoryListViewModel storyList = factory.Create<IStoryListViewModel>();
            // The fake notifies inside GetStories, so the title is already set when Load returns.
            storyList.Load("7");
            Assert.Equal("7", services.AskedForId);
            Assert.Equal("Configured stories", storyList.Title);

            IAllProgramsViewModel allPrograms = factory.Create<IAllProgramsViewModel>();
            allPrograms.Load();
            Assert.Equal("Configured programs", allPrograms.Title);
        }

        [Fact]
        public void UnsupportedInterfaceThrows()
        {
            // The default factory has no implementation for ITombstoneXmlAdapter, so Create must
            // throw InvalidOperationException rather than return null.
            Assert.Throws<InvalidOperationException>(() => new ObjectFactory().Create<ITombstoneXmlAdapter>());
        }
    }
}
