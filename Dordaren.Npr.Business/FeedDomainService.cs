/*
 * Passes requests for the full program listing straight to an injected feed repository. The
 * service adds nothing of its own but the null check at construction, and hands the caller's
 * result object on unchanged.
 */
using System;
using Dordaren.Npr.Common;
using Dordaren.Npr.Common.Repositories;
using Dordaren.Npr.Common.DomainModel;

namespace Dordaren.Npr.Business
{
    public class FeedDomainService : IFeedDomainService
    {
        public FeedDomainService(IFeedRepository repository)
        {
            // Rejecting null here means GetAllPrograms can call the repository without checking it
            // each time.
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

        private IFeedRepository m_RepositoryInstance;

        private IFeedRepository RepositoryInstance
        {
            get { return this.m_RepositoryInstance; }
        }

        public void GetAllPrograms(Common.ReturnResult<Common.DomainModel.IFeed> result)
        {
            RepositoryInstance.GetAllPrograms(result);
        }
    }
}
