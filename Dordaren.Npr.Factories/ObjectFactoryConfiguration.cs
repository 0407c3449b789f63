using System;
using System.Collections.Generic;

namespace Dordaren.Npr.Factories
{
    /// <summary>
    /// Configuration for an <see cref="ObjectFactory"/>.
    /// </summary>
    /// <remarks>
    /// By default an <see cref="ObjectFactory"/> is configured to create the default
    /// implementations of all of the objects that it supports. Those objects
    /// are in the <see cref="Dordaren.Npr.Business"/> assembly. If you want an 
    /// <see cref="ObjectFactory"/> to use other object instances
    /// then make an instance of this class. Specify the instances
    /// keyed by the interfaces that they are expected to implement
    /// in the <see cref="Instances"/> property. When the <see cref="ObjectFactory"/>
    /// constructor is run, the instances will be added to an internal catalog.
    /// </remarks>
    public class ObjectFactoryConfiguration
    {
        /// <summary>
        /// Only Instances is copied into an ObjectFactory catalog by its constructor; entries added
        /// to TypeMappings are never read by the ObjectFactory shown here.
        /// </summary>
        Dictionary<Type, Type> m_typeMappings;
        Dictionary<Type, Object> m_instances;

        /// <summary>
        /// Creates an instance of <see cref="ObjectFactoryConfiguration" />.
        /// </summary>
        public ObjectFactoryConfiguration()
        {
            // Both dictionaries start empty, so a configuration with nothing added leaves the
            // factory creating its default objects.
            this.m_instances = new Dictionary<Type, object>();
            this.m_typeMappings = new Dictionary<Type, Type>();
        }


        /// <summary>
        /// Gets a reference to the collection of type mappings where
        /// the dictionary key is the the interface type and the value
        /// is the concrete class type.
        /// </summary>
        public Dictionary<Type, Type> TypeMappings
        {
            get { return m_typeMappings; }
        }


        /// <summary>
        /// Gets a reference to the collection of instances where
        /// the dictionary key is the the interface type and the value
        /// is the object instance.
        /// </summary>
        public Dictionary<Type, object> Instances
        {
            // The live dictionary is returned, not a copy, so callers fill it in place; each value
            // should implement its key interface, or the factory's as-cast will return null for
            // that interface.
            get { return m_instances; }
        }


    }
}
