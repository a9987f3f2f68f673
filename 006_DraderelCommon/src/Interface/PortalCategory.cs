/*
 * Ties a marketplace name and category id to a category chain; AddSubCategory grows the chain and
 * getID fills ID from its deepest entry.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class PortalCategory
    {
        public PortalCategory()
        {
        }

        public PortalCategory(string marketplace)
        {
            Marketplace = marketplace;
        }

        /// <summary>
        /// Builds a new Category from the source's, so the copy does not hold the same Category
        /// reference.
        /// </summary>
        public PortalCategory(PortalCategory portalCategory)
        {
            Marketplace = portalCategory.Marketplace;
            ID = portalCategory.ID;
            if (portalCategory.Category != null)
            {
                Category = new Category(portalCategory.Category);
            }
        }

        public string Marketplace { get; private set; }
        public string ID { get; set; }
        public Category Category { get; set; }

        public void AddSubCategory(Category subCategory)
        {
            if (Category == null)
            {
                Category = subCategory;
            }
            else
            {
                Category.AddSubCategory(subCategory);
            }
        }

        /// <summary>
        /// Leaves a non-blank ID alone; otherwise it follows Subcategory links to the last category
        /// and takes its ID, e.g. root, then A, then B yields B's id.
        /// </summary>
        public void getID()
        {
            if (ID != null && !string.IsNullOrEmpty(ID.Trim()))
                return;

            ID = getID(Category);
        }

        private string getID(Category category)
        {
            if (category.Subcategory == null)
            {
                return category.ID;
            }
            return getID(category.Subcategory);
        }
    }
}
