/*
 * Builds the application's business objects, data-access adapters, repositories and view models
 * from an interface type, and is passed into many of the objects it creates so they can make their
 * own dependencies. Create<T> picks the concrete class by the simple name of T. For
 * IFeedDomainService and IStoryDomainService it first checks a catalog of registered instances.
 * That catalog is filled only from an optional ObjectFactoryConfiguration, copied in by the
 * configuring constructor and again by Reconfigure. Every other supported type gets a new object
 * on each call.
 */
using Dordaren.Npr.Common;
using Dordaren.Npr.Common.DomainModel;
using Dordaren.Npr.Common.Repositories;
using Dordaren.Npr.Presentation;

namespace Dordaren.Npr.Factories
{
    /// <summary>
    /// <para>
    /// A factory for object instantiation.
    /// </para>
    /// </summary>
    public class ObjectFactory : IObjectFactory
    {
        /// <summary>
        /// Stays null with the default constructor, so InitializeContainer and Reconfigure then
        /// register nothing and every request uses the built-in classes.
        /// </summary>
        ObjectFactoryConfiguration m_additionalConfiguration;

        #region Constructors
	
        /// <summary>
        /// Create an instance of the object factory with
        /// default configuration.
        /// </summary>
        public ObjectFactory()
        {
            this.m_additionalConfiguration = null;
        }


        /// <summary>
        /// Create an instance of the object factory with
        /// additional configuration.
        /// </summary>
        /// <param name="configuration"></param>
        public ObjectFactory(ObjectFactoryConfiguration configuration)
        {
            // A null configuration is rejected rather than treated as the default, because the
            // parameterless constructor already covers that case.
            if (configuration == null)
            {
                throw new System.ArgumentNullException("configuration", "Argument cannot be null.");
            }
            else
            {
                this.m_additionalConfiguration = configuration;

                // Copies the configuration's instances into the catalog at construction, so
                // overrides apply to the first Create call.
                InitializeContainer("ObjectFactory");
            }
        }
 
        #endregion

        #region StoryLine Methods

        /// <summary>
        /// Registration happens only when a configuration was supplied; otherwise the catalog stays
        /// empty.
        /// </summary>
        private void InitializeContainer(string containerConfigName)
        {
            if (this.m_additionalConfiguration != null)
            {
                RegisterAdditionalConfiguration(this.m_additionalConfiguration);
            }
        }


        private void RegisterAdditionalConfiguration(ObjectFactoryConfiguration configuration)
        {
            if (configuration == null)
            {
                throw new System.ArgumentNullException("configuration", "Configuration is null.");
            }

            // Each entry is copied under its own key, so the catalog holds the same object
            // references as the configuration, keyed by interface type.
            foreach (System.Type key in configuration.Instances.Keys)
            {
                object value = configuration.Instances[key];

                RegisterInstance(key, value);
            }
        }


		/// <summary>
		/// <para>Gets a reference to the internal type catalog.</para>
		/// </summary>
		public System.Collections.Generic.Dictionary<System.Type, object> Instances
		{
			get 
			{
                // The dictionary is created lazily on first access, so a factory that never
                // registers anything still gets an empty catalog here.
                if (m_Instances == null)
                {
                    m_Instances = new System.Collections.Generic.Dictionary<System.Type, object>();
                }

				return m_Instances; 
			}
		}

		System.Collections.Generic.Dictionary<System.Type, object> m_Instances;


        /// <summary>
        /// Removing an existing key before adding makes a repeated registration replace the old
        /// instance instead of throwing on a duplicate key. Calling Reconfigure therefore
        /// overwrites earlier entries with the configuration's current values.
        /// </summary>
        private void RegisterInstance(System.Type interfaceType, object instance)
        {
            if (this.Instances.ContainsKey(interfaceType))
            {
                this.Instances.Remove(interfaceType);
            }

            this.Instances.Add(interfaceType, instance);
        }


        private IFeedDomainService PrivateCreateFeedDomainService()
        {
            // A registered instance wins and is returned on every call, so all callers share it.
            // If the registered object does not implement IFeedDomainService, the as cast returns
            // null. Without a registration, a new FeedDomainService is built around a new
            // repository from Create<IFeedRepository>().
            if (this.Instances.ContainsKey(typeof(IFeedDomainService)))
            {
                return this.Instances[typeof(IFeedDomainService)] as IFeedDomainService;
            }
            else
            {
                // use default factory rules
                return new Dordaren.Npr.Business.FeedDomainService(
                    this.Create<IFeedRepository>()
                    );
            }
        }

        private IStoryDomainService PrivateCreateStoryDomainService()
        {
            // Same rule as the feed service: a registered instance is shared, and otherwise a new
            // StoryDomainService is built with a new IStoryRepository from Create.
            if (this.Instances.ContainsKey(typeof(IStoryDomainService)))
            {
                return this.Instances[typeof(IStoryDomainService)] as IStoryDomainService;
            }
            else
            {
                // use default factory rules
                return new Dordaren.Npr.Business.StoryDomainService(
                    this.Create<IStoryRepository>()
                    );
            }
        }

  #endregion

        #region Public Methods
		/// <summary>
		/// <para>Creates an instance of the specified type.</para>
		/// </summary>
        /// <typeparam name="T">Interface type that you need to create.</typeparam>
        /// <returns>An implementation of the interface.</returns>
        public T Create<T>() where T : class
        {
            System.Type type = typeof(T);

            
            // Matching is on Type.Name, the simple name without namespace. Only the two
            // domain-service branches consult the registered catalog.
            if (type.Name == "IObjectIdentity")
            {
                return new Dordaren.Npr.Common.ObjectIdentity() as T;
            }
            else if (type.Name == "IRssFeedItemList")
            {
                return new Dordaren.Npr.Business.RssFeedItemList() as T;
            }
            else if (type.Name == "IRssFeedItem")
            {
                return new Dordaren.Npr.Business.RssFeedItem() as T;
            }
            else if (type.Name == "IFeed")
            {
                return new Dordaren.Npr.Business.Feed() as T;
            }
            else if (type.Name == "IFeedItem")
            {
                return new Dordaren.Npr.Business.FeedItem() as T;
            }
            else if (type.Name == "IFeedDomainService")
            {
                // For example, if a configuration maps typeof(IFeedDomainService) to an object s,
                // this branch returns s each time, and AllProgramsViewModel below is built with s
                // as well.
                return PrivateCreateFeedDomainService() as T;
            }
            else if (type.Name == "IFeedXmlAdapter")
            {
                return new Dordaren.Npr.DataAccess.FeedXmlAdapter(this) as T;
            }
            else if (type.Name == "IAllProgramsViewModel")
            {
                // The view model receives both a feed domain service, chosen by the same
                // registered-or-default rule, and the factory itself.
                return new Dordaren.Npr.Presentation.AllProgramsViewModel(this.PrivateCreateFeedDomainService(), this) as T;
            }
            else if (type.Name == "IProgramViewModel")
            {
                return new Dordaren.Npr.Presentation.ProgramViewModel() as T;
            }
            else if (type.Name == "IRssFeedXmlAdapter")
            {
                return new Dordaren.Npr.DataAccess.RssFeedXmlAdapter(this) as T;
            }
            else if (type.Name == "IFeedRepository")
            {
                return new Dordaren.Npr.DataAccess.FeedRepository(this) as T;
            }
            else if (type.Name == "IStory")
            {
                return new Dordaren.Npr.Business.Story() as T;
            }
            else if (type.Name == "IStoryXmlAdapter")
            {
                return new Dordaren.Npr.DataAccess.StoryXmlAdapter(this) as T;
            }
            else if (type.Name == "IParagraph")
            {
                return new Dordaren.Npr.Business.Paragraph() as T;
            }
            else if (type.Name == "IStoryList")
            {
                return new Dordaren.Npr.Business.StoryList() as T;
            }
            else if (type.Name == "IStoryDomainService")
            {
                return PrivateCreateStoryDomainService() as T;
            }
            else if (type.Name == "IStoryRepository")
            {
                return new Dordaren.Npr.DataAccess.StoryRepository(this) as T;
            }
            else if (type.Name == "IStoryListViewModel")
            {
                // Going through Create routes the story service through the same
                // registered-or-default lookup as a direct Create<IStoryDomainService>() call.
                return new Dordaren.Npr.Presentation.StoryListViewModel(this.Create<IStoryDomainService>(), this) as T;
            }
            else if (type.Name == "IStoryViewModel")
            {
                return new Dordaren.Npr.Presentation.StoryViewModel(this.Create<IStoryDomainService>(), this) as T;
            }
            else if (type.Name == "IParagraphViewModel")
            {
                return new Dordaren.Npr.Presentation.ParagraphViewModel() as T;
            }
            else if (type.Name == "IMediaPlaybackViewModel")
            {
                return new Dordaren.Npr.Presentation.MediaPlaybackViewModel() as T;
            }
            // A name that matches no branch raises this exception with the full type name. An
            // ObjectFactoryException is not thrown here.
            throw new System.InvalidOperationException(string.Format("Type '{0}' is unsupported.", type.FullName));
        }

		/// <summary>
		/// <para>
		/// Re-initializes the container and allows you to reconfigure
		/// the internals of the ObjectFactory.
		/// </para>
		/// </summary>
		/// <param name="configurationName"></param>
		public void Reconfigure(string configurationName)
		{
			// initialize container with the given configuration
			InitializeContainer(configurationName);
        }

        #endregion
    }
}
