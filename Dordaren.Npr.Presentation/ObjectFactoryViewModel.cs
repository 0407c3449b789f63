/*
 * Base for view models that build child view models. It requires an IObjectFactory, rejecting null
 * with ArgumentNullException, and exposes it only to subclasses, which call Create for items such
 * as programs and paragraphs.
 */
using Dordaren.Npr.Common;

namespace Dordaren.Npr.Presentation
{
    public abstract class ObjectFactoryViewModel : NetworkAvailabilityViewModel
    {
      private IObjectFactory m_ObjectFactoryInstance;

      public ObjectFactoryViewModel(IObjectFactory factory)
      {
        if(factory == null)
        {
          throw new System.ArgumentNullException("factory", "factory is null.");
        }

        m_ObjectFactoryInstance = factory;
        
      }

      protected IObjectFactory ObjectFactoryInstance
      {
        get
        {
          return m_ObjectFactoryInstance;
        }
      }

    }
}
