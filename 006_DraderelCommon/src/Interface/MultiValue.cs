/*
 * Reference-type counterpart of MultiStructValue: null marks an unset layer, Value returns the
 * first non-null of Final, User, Filter, the lookup result and ValueWawi, and Source names that
 * layer.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class MultiValue<T> where T : class
    {
        private readonly Func<T> lookUp;

        public MultiValue() : this(default(T), () => default(T))
        {
        }

        public MultiValue(T defaultValue) : this(defaultValue, () => default(T))
        {
        }

        public MultiValue(Func<T> lookUp) : this(default(T), lookUp)
        {
            this.lookUp = lookUp;
        }

        public MultiValue(T defaultValue, Func<T> lookUp)
        {
            this.lookUp = lookUp;
            ValueWawi = defaultValue;
        }

        public ValueSource Source
        {
            get
            {
                if (ValueFinal != null) return ValueSource.Final;
                if (ValueUser != null) return ValueSource.User;
                if (ValueFilter != null) return ValueSource.Filter;
                if (ValueAttribut != null) return ValueSource.Attribut;

                return ValueSource.Wawi;
            }
        }

        /// <summary>
        /// Can still be null when every layer, ValueWawi included, is null.
        /// </summary>
        public T Value => ValueFinal ?? ValueUser ?? ValueFilter ?? ValueAttribut ?? ValueWawi;

        public T ValueWawi { get; set; }

        /// <summary>
        /// Calls the lookup on each read; the constructors without a lookup supply one that returns
        /// null, so this layer is skipped.
        /// </summary>
        public T ValueAttribut => lookUp();

        public T ValueFilter { get; set; }

        public T ValueUser { get; set; }

        public T ValueFinal { get; set; }
    }
}
