/*
 * Defines an exception for failed saves that carries the ItemType being saved, exposed read-only
 * through SavedType.
 */
using System;
using Draderel.Data;

namespace Draderel.Exceptions
{
    [Serializable]
    public class SaveException : Exception
    {
        private readonly ItemType savedType;
        public ItemType SavedType => savedType;

        public SaveException(ItemType savedType)
        {
            this.savedType = savedType;
        }

        public SaveException(string msg, ItemType savedType): base(msg)
        {
            this.savedType = savedType;
        }

        /// <summary>
        /// Builds the message from the enum name, giving "Could not save X" for an ItemType value
        /// X, and keeps the cause as InnerException.
        /// </summary>
        public SaveException(Exception innerException, ItemType savedType): base("Could not save " + savedType, innerException)
        {
            this.savedType = savedType;
        }

        public SaveException(string msg, Exception innerException, ItemType savedType): base(msg, innerException)
        {
            this.savedType = savedType;
        }
    }
}
