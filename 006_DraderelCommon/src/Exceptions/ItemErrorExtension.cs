using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Interface;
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

        /// <summary>
        /// Adds the error when the text has no content.
        /// </summary>
        public static void Assert(this List<ItemError> errors, ItemError error, string text)
        {
            if (!text.HasContent())
                errors.Add(error);
        }

        /// <summary>
        /// Adds the error only when both values are zero or less.
        /// </summary>
        public static void Assert(this List<ItemError> errors, ItemError error, double value1, double value2)
        {
            if (value1 <= 0 && value2 <= 0)
                errors.Add(error);
        }

        /// <summary>
        /// An empty list adds the "at least one category" error; every active category with more
        /// than max active subcategories adds one error.
        /// </summary>
        public static void Assert(this List<ItemError> errors, List<Kategorie> kategorien, int max)
        {
            if (kategorien.Count == 0)
            {
                errors.Add(ItemError.Artikel.Allgemeines.AtLeastOneShopCategoryIsNeeded);
                return;
            }
            foreach (var kategorie in kategorien.Where(k => k.Aktiv && k.SubCategories != null && k.SubCategories.Count(s => s.Aktiv) > max))
                errors.Add(new ItemError(ItemError.Artikel.Allgemeines.ArticleHasToManyKats.Code, $"{kategorie} has more than {max} chilcategories"));
        }
    }
}
