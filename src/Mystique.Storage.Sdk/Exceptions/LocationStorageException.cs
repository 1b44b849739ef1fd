/*
 * Serializable exception for location storage errors; its message constructors are internal, so
 * code outside this assembly can catch it but cannot create it through them.
 */
namespace Mystique.Storage.Sdk.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class LocationStorageException : Exception
    {
        internal LocationStorageException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        internal LocationStorageException()
        {
        }

        internal LocationStorageException(string message)
        : base(message)
        {
        }

        /// <summary>
        /// Deserialization constructor; the base class restores the message and inner exception
        /// from the serialized data.
        /// </summary>
        protected LocationStorageException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
