using System.Collections.Generic;
using Draderel.Utils;

namespace Draderel.Common.Exceptions
{
    public static class ItemErrorExtension
    {
        /// <summary>
        /// Joins the errors' ToString output with "\n" and adds no trailing newline.
        /// </summary>
        public static string AsString(this List<ItemError> errors)
        {
            return errors.Map(e => e.ToString()).Implode("\n");
        }
    }
}
