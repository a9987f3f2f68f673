/*
 * Categories form a single chain through Subcategory, root first. The methods copy, extend, print
 * and read the deepest ID by walking that chain recursively.
 */
using System;

namespace Draderel.Common.Interface {
    public class Category
    {
        public String Name { get; set; }
        public String ID { get; set; }
        public Category Subcategory { get; set; }

        public Category()
        {
        }

        public Category(string id, string name)
        {
            ID = id;
            Name = name;
        }

        /// <summary>
        /// Deep copy: each level of the chain gets a new Category, so changing the copy leaves the
        /// source untouched.
        /// </summary>
        public Category(Category category)
        {
            Name = category.Name;
            ID = category.ID;
            if (category.Subcategory != null)
            {
                Subcategory = new Category(category.Subcategory);
            }
        }

        /// <summary>
        /// Overwrites this category's ID with the deepest link's ID; for a chain A, B, C it takes
        /// C's ID.
        /// </summary>
        public void getID()
        {
            ID = getID(this);
        }

        public String getID(Category category)
        {
            if (category.Subcategory == null)
            {
                return category.ID;
            }
            return getID(category.Subcategory);
        }

        /// <summary>
        /// Appends at the end of the chain rather than replacing the direct child.
        /// </summary>
        public void AddSubCategory(Category subCategory)
        {
            if (Subcategory == null)
            {
                Subcategory = subCategory;
            }
            else
            {
                Subcategory.AddSubCategory(subCategory);
            }
        }

        public override string ToString()
        {
            // Concatenation recurses through each Subcategory's ToString, printing "A - B - C".
            return Name + (Subcategory != null ? " - " + Subcategory : string.Empty);
        }

        public static string ToString(Category category)
        {
            if (category == null) return "null";
            return category.ToString();
        }
    }
}
