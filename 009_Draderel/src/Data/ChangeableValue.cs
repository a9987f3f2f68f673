/*
 * Pairs a current value with a baseline so callers can see whether it was edited.
 */
namespace Draderel.Data
{
    public class ChangeableValue<T>
    {
        private T value;
        private T originalValue;

        public T Value
        {
            get => value;
            set => this.value = value;
        }

        public T OriginalValue
        {
            get => originalValue;
            // Resets the baseline and the current value together, so Changed becomes false.
            set
            {
                originalValue = value;
                this.value = value;
            }
        }

        /// <summary>
        /// Example: created with 5, then Value set to 7 gives true; setting it back to 5 gives
        /// false.
        /// </summary>
        public bool Changed => !Equals(value, originalValue);

        public ChangeableValue(T value)
        {
            originalValue = value;
            this.value = value;
        }

        public static implicit operator T(ChangeableValue<T> value) => value.Value;

        public override string ToString() => value?.ToString() ?? string.Empty;
    }
}
