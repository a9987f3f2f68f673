/*
 * Pairs a value with a function that renders it as text for display: View and ToString call that
 * function on each access and turn a null result into an empty string.
 */
using System;

namespace Draderel.Data
{
    public class ViewModel<T>
    {
        private readonly Func<T, string> toString;

        public T Model { get; private set; }

        public String View
        {
            get
            {
                return this.toString(this.Model) ?? String.Empty;
            }
        }

        public ViewModel(T t, Func<T, String> toString)
        {
            this.Model = t;
            this.toString = toString;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ViewModel<T>;
            // Equality and hash code use Model alone, and the render function is ignored.
            return other != null && this.Model.Equals(other.Model);
        }

        public override int GetHashCode()
        {
            return this.Model.GetHashCode();
        }

        public override String ToString()
        {
            return View;
        }
    }
}
