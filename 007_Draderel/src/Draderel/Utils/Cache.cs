/*
 * Holds a value produced by a factory and recreates it on read once more than 15 minutes have
 * passed since the last creation.
 */
using System;

namespace Draderel.Utils
{
    public class Cache<T> where T : class
    {
        private readonly Func<T> create;
        private DateTime lastCheck;
        private T lastVersion;

        public Cache(Func<T> create)
        {
            this.create = create;
        }

        public T Value
        {
            get
            {
                // lastCheck starts at DateTime.MinValue, so the first read always calls the
                // factory.
                if (this.lastCheck < DateTime.Now.AddMinutes(-15))
                {
                    this.lastCheck = DateTime.Now;
                    this.lastVersion = this.create();
                }
                return this.lastVersion;
            }
        }
    }

}
