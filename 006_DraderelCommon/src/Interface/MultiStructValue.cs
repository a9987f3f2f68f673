/*
 * Layers several sources for one struct value: a Wawi default, an Attribut value fetched through
 * the supplied lookup on every read, and settable Filter, User and Final overrides. Value picks
 * the first non-null in the order Final, User, Filter, Attribut, Wawi, and Source names the layer
 * that wins.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class MultiStructValue<T> where T : struct
    {
        private readonly Func<T?> lookUp;

        public MultiStructValue() : this(default(T), () => default(T?))
        {
        }

        public MultiStructValue(T defaultValue) : this(defaultValue, () => default(T?))
        {
        }

        public MultiStructValue(Func<T?> lookUp) : this(default(T), lookUp)
        {
            this.lookUp = lookUp;
        }

        public MultiStructValue(T defaultValue, Func<T?> lookUp)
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
        /// E.g. with ValueWawi 5 and the lookup returning 7, Value is 7 until ValueUser is set to
        /// 9.
        /// </summary>
        public T Value => ValueFinal ?? ValueUser ?? ValueFilter ?? ValueAttribut ?? ValueWawi;

        public T ValueWawi { get; set; }

        public T? ValueAttribut => lookUp();

        public T? ValueFilter { get; set; }

        public T? ValueUser { get; set; }

        public T? ValueFinal { get; set; }
    }
}
