using System;

namespace Dordaren.Npr.Factories
{
	/// <summary>
	/// Exception that is thrown when something goes wrong within the <see cref="ObjectFactory"/>.
	/// </summary>
	public class ObjectFactoryException : Exception
	{
		/// <summary>
		/// Creates a new instance of ObjectFactoryException
		/// </summary>
		public ObjectFactoryException()
            : base()
		{
		}


        /// <summary>
        /// Creates a new instance of ObjectFactoryException
        /// with the specified exception message.
        /// </summary>
        /// <param name="message"></param>
		public ObjectFactoryException(string message)
			: base(message)
		{
		}


        /// <summary>
        /// Creates a new instance of ObjectFactoryException
        /// with the specified exception message and inner exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public ObjectFactoryException(string message, Exception innerException)
			: base(message, innerException)
		{
		}



    }
}
