/*
 * Defines an exception that signals loading was aborted and records which ItemType was being
 * loaded.
 */
using System;
using Draderel.Data;

namespace Draderel.Exceptions
{
    [Serializable]
    public class AbortLoadingException: Exception
    {
        public ItemType LoadedType { get; }

        public AbortLoadingException(ItemType loadedType)
        {
            LoadedType = loadedType;
        }

        public AbortLoadingException(string msg, ItemType loadedType): base(msg)
        {
            LoadedType = loadedType;
        }

        /// <summary>
        /// The inner exception is only formatted into the message text here. It is not passed to
        /// the base constructor, so InnerException stays null.
        /// </summary>
        public AbortLoadingException(Exception innerException, ItemType loadedType): base($"Aborted Loading ({loadedType}, {innerException})")
        {
            LoadedType = loadedType;
        }

        public AbortLoadingException(string msg, Exception innerException, ItemType loadedType): base(msg, innerException)
        {
            LoadedType = loadedType;
        }
    }
}
