/*
 * Forwards story requests to an injected story repository: loading a story list for an id, and a
 * lookup that takes an M3U address and yields a string. Both hand the caller's result object on
 * unchanged, so results arrive through it rather than as return values.
 */
using System;
using Dordaren.Npr.Common.DomainModel;
using Dordaren.Npr.Common.Repositories;

namespace Dordaren.Npr.Business
{
    public class StoryDomainService : IStoryDomainService
    {
        public StoryDomainService(IStoryRepository repository)
        {
            // Failing here at construction means the later calls never reach a null repository.
            if (repository == null)
            {
                throw new ArgumentNullException("repository",
                    "repository is null.");
            }
            else
            {
                m_RepositoryInstance = repository;
            }
        }

        private Common.Repositories.IStoryRepository m_RepositoryInstance;

        private Common.Repositories.IStoryRepository RepositoryInstance
        {
            get { return this.m_RepositoryInstance; }
        }

        public void GetStories(Common.ReturnResult<Common.DomainModel.IStoryList> action,
            string id)
        {
            RepositoryInstance.GetStories(action, id);
        }

        /// <summary>
        /// Both arguments go on unchanged, so any reading of the playlist happens in the
        /// repository.
        /// </summary>
        public void ResolveMp3UrlFromM3u(Common.ReturnResult<string> action, 
            string m3uUri)
        {
            RepositoryInstance.ResolveMp3UrlFromM3u(action, m3uUri);
        }
    }
}
