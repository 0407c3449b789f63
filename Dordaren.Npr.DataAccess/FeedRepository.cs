/*
 * Builds the list of all programs from XML bundled in the data access resources rather than
 * fetched at call time. The object factory supplies both the adapter and an empty feed, the
 * adapter fills that feed, and the caller's ReturnResult is notified synchronously on the same
 * thread.
 */
using System;
using Dordaren.Npr.Common;
using System.IO;
using Dordaren.Npr.Common.DomainModel;
using Dordaren.Npr.Common.Repositories;

namespace Dordaren.Npr.DataAccess
{
  public class FeedRepository : IFeedRepository
  {
    private IObjectFactory m_ObjectFactoryInstance;

    public FeedRepository(IObjectFactory factory)
    {
      if (factory == null)
      {
        throw new ArgumentNullException("factory",
          "factory is null.");
      }

      this.m_ObjectFactoryInstance = factory;
    }

    private IObjectFactory ObjectFactoryInstance
    {
      get { return m_ObjectFactoryInstance; }
    }

    /// <summary>
    /// Throws before reading anything when action is null; any exception from the adapter
    /// propagates, and Notify is then never called.
    /// </summary>
    public void GetAllPrograms(ReturnResult<IFeed> action)
    {
      if (action == null)
      {
        throw new ArgumentNullException("action", "action is null.");
      }

      string allProgramsXml = DataAccessResources.NprAllPrograms;

      IFeedXmlAdapter adapter = ObjectFactoryInstance.Create<IFeedXmlAdapter>();

      IFeed returnValue = ObjectFactoryInstance.Create<IFeed>();

      adapter.Adapt(allProgramsXml, returnValue);

      action.Notify(returnValue);
    }
  }
}
