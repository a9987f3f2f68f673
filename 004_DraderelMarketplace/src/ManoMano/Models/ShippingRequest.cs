/*
 * Collects shipment lines, one per SKU with optional dates and invoice. It then writes them into a
 * flat request dictionary as indexed "products[n][field]" keys.
 */
using System.Collections.Generic;

namespace Draderel.Marketplace.ManoMano.Models
{
    public class ShippingRequest
    {
        readonly IList<ShippingRequestItem> _items = new List<ShippingRequestItem>();

        public void AddItem(string sku, string quantity, string shippingDate = null, string estimatedDeliveryDate = null, string invoice = null)
            => _items.Add(new ShippingRequestItem() {Sku = sku, Quantity = quantity, ShippingDate = shippingDate, EstimatedDeliveryDate = estimatedDeliveryDate, Invoice = invoice});

        /// <summary>
        /// Indexes are 1-based: the first item writes products[1][sku] and products[1][quantity].
        /// Sku and quantity are always written, with null becoming an empty string. The optional
        /// fields are added only when they are non-null. Keys already in the dictionary are
        /// overwritten.
        /// </summary>
        public void AddParams(IDictionary<string, object> request)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                request[$"products[{i + 1}][sku]"] = _items[i].Sku ?? "";
                request[$"products[{i + 1}][quantity]"] = _items[i].Quantity ?? "";
                if (_items[i].ShippingDate != null)
                {
                    request[$"products[{i + 1}][shipping_date]"] = _items[i].ShippingDate ?? "";
                }
                if (_items[i].EstimatedDeliveryDate != null)
                {
                    request[$"products[{i + 1}][estimated_delivery_date]"] = _items[i].EstimatedDeliveryDate ?? "";
                }
                if (_items[i].Invoice != null)
                {
                    request[$"products[{i + 1}][invoice]"] = _items[i].Invoice ?? "";
                }
            }
        }

        /// <summary>
        /// Nested and private, so items can only be added through AddItem.
        /// </summary>
        class ShippingRequestItem
        {
            public string Sku { get; set; }
            public string Quantity { get; set; }
            public string ShippingDate { get; set; }
            public string EstimatedDeliveryDate { get; set; }
            public string Invoice { get; set; }
        }
    }
}
