/*
 * Holds the shop-side state of an item mapped from the Wawi side: shop id and SKU, owning shop,
 * status with message, action, position and a parent Artikel. Init copies shop, status and message
 * from another mapping, or resets them to defaults when given null. The protected static Assert
 * overloads are validation helpers that subclasses call with a shared error list. Each appends the
 * given error only when its value fails a check, so one pass collects every failure rather than
 * stopping at the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Draderel.Common.Exceptions;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class MappingObject : WawiObject, Initializable<MappingObject>
    {
        /// <summary>
        /// Null means no stored shop id; ShopId then reports a generated one and HasShopId is
        /// false.
        /// </summary>
        protected string shopId;

        protected string shopSku;

        [NonSerialized]
        private Artikel parent;

        /// <summary>
        /// Falls back to the runtime type name and WawiId, e.g. an instance of type MappingObject
        /// with WawiId 42 reads as "MappingObject-42", so reading never yields null even when
        /// nothing was stored.
        /// </summary>
        public virtual string ShopId
        {
            get => shopId ?? string.Format("{0}-{1}", GetType().Name, WawiId);
            set => shopId = value;
        }

        public virtual string ShopSku
        {
            get => shopSku;
            set => shopSku = value;
        }

        /// <summary>
        /// Tests the field, not the property, so a generated fallback id does not count.
        /// </summary>
        public bool HasShopId => shopId != null;

        public ShopBase Shop { get; set; }
        public StatusValue Status { get; set; }

        public string Message { get; set; }

        public ActionValue Action { get; set; }

        public long Position { get; set; }

        /// <summary>
        /// Kept out of binary serialization by the NonSerialized field and out of JSON by
        /// JsonIgnore, so a deserialized object has no parent until one is assigned.
        /// </summary>
        [JsonIgnore]
        public Artikel Parent
        {
            get => parent;
            set => parent = value;
        }

        /// <summary>
        /// ShopSku, Action, Position and Parent are not copied by this method.
        /// </summary>
        public void Init(MappingObject mappingObject)
        {
            base.Init(mappingObject);
            if (mappingObject != null)
            {
                // Copies only a stored shop id from the source, so a fallback id is not carried
                // over as a stored id.
                ShopId = mappingObject.HasShopId ? mappingObject.ShopId : null;
                Shop = mappingObject.Shop;
                Status = mappingObject.Status;
                Message = mappingObject.Message;
            }
            else
            {
                // A null source yields an empty shop, an Invalid status and an empty message
                // rather than nulls.
                Shop = new ShopBase();
                Status = StatusValue.Invalid;
                Message = string.Empty;
            }
        }

        public override string ToString()
        {
            return $"{GetType().Name}({WawiId}, {ShopId})";
        }

        protected static void Assert(List<ItemError> errors, ItemError error, bool val)
        {
            if (!val)
            {
                errors.Add(error);
            }
        }

        /// <summary>
        /// The numeric overloads treat zero and negatives as failures; only strictly positive
        /// values pass.
        /// </summary>
        protected static void Assert(List<ItemError> errors, ItemError error, long val)
        {
            if (val <= 0)
            {
                errors.Add(error);
            }
        }

        protected static void Assert(List<ItemError> errors, ItemError error, double val)
        {
            if (val <= 0)
            {
                errors.Add(error);
            }
        }

        /// <summary>
        /// Fails only when both values are non-positive, e.g. (0, 2.5) passes and (0, -1) adds the
        /// error.
        /// </summary>
        protected static void Assert(List<ItemError> errors, ItemError error, double val1, double val2)
        {
            if (val1 <= 0 && val2 <= 0)
            {
                errors.Add(error);
            }
        }

        protected static void Assert(List<ItemError> errors, ItemError error, decimal val)
        {
            if (val <= 0)
            {
                errors.Add(error);
            }
        }

        protected static void Assert(List<ItemError> errors, ItemError error, string text)
        {
            if (!text.HasContent())
            {
                errors.Add(error);
            }
        }

        protected static void Assert(List<ItemError> errors, ItemError error, object obj)
        {
            if (obj == null)
            {
                errors.Add(error);
            }
        }

        protected static void Assert<T>(List<ItemError> errors, ItemError error, List<T> list)
        {
            if (list.Count == 0)
            {
                errors.Add(error);
            }
        }

        /// <summary>
        /// Requires a non-empty list, then, for each active category with subcategories, counts
        /// only the active children. More than max, e.g. 4 active children with max 3, adds an
        /// error whose message depends on whether the category has a parent. Inactive categories
        /// are not checked.
        /// </summary>
        protected static void Assert(List<ItemError> errors, List<Kategorie> list, int max)
        {
            if (list.Count == 0)
            {
                errors.Add(ItemError.Artikel.Allgemeines.AtLeastOneShopCategoryIsNeeded);
            }
            else
            {
                foreach (var current in list)
                {
                    if (current.Aktiv && current.SubCategories != null)
                    {
                        var count = current.SubCategories.Count((Kategorie kat) => kat.Aktiv);
                        if (count > max)
                        {
                            if (current.OberKategorie == null)
                            {
                                errors.Add(new ItemError(ItemError.Artikel.Allgemeines.ArticleHasToManyKats.Code,
                                    $"{current} is a root category and shop has more than {max} root categories (this is not allowed by marketplace)"));
                            }
                            else
                            {
                                errors.Add(new ItemError(ItemError.Artikel.Allgemeines.ArticleHasToManyKats.Code,
                                    $"{current} has more than {max} chilcategories"));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other overloads, this one writes a plain text message into a string list.
        /// </summary>
        protected static void Assert<K, V>(List<string> errors, string field, Dictionary<K, V> dict)
        {
            if (dict.Count == 0)
            {
                errors.Add(field + " has count 0");
            }
        }
    }
}
