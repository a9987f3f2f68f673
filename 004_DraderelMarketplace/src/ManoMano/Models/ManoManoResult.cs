/*
 * XML shapes for marketplace responses. ManoManoResult<T> is the envelope holding a code, a
 * message and an array of T. The order type describes one order and nests two address elements, a
 * products list and an optional relay. Dates, prices and quantities stay as raw strings here;
 * ToBestellung in orderExtensions parses them later. The numeric status is mapped onto an enum.
 */
using System.Xml.Serialization;

namespace Draderel.Marketplace.ManoMano.Models
{
    /// <summary>
    /// The root element is "content". Code and Message sit beside the "datas" array that carries
    /// the payload items.
    /// </summary>
    [XmlRoot(ElementName = "content")]
    public class ManoManoResult<T>
    {
        [XmlElement(ElementName = "code")]
        public int Code { get; set; }

        [XmlElement(ElementName = "message")]
        public string Message { get; set; }

        /// <summary>
        /// No item element name is given, so each entry uses the element name of T's type, for
        /// example "order" when T is order. Because IsNullable is true, entries marked nil come
        /// through as null elements in the array.
        /// </summary>
        [XmlArray("datas")]
        [XmlArrayItem(IsNullable = true)]
        public T[] Data { get; set; }
    }

    /// <summary>
    /// A single order. Status is the only value turned into a typed form here; times and money
    /// values are kept as text.
    /// </summary>
    [XmlRoot(ElementName = "order")]
    public class order
    {
        [XmlElement(ElementName = "order_ref")]
        public string OrderRef { get; set; }

        /// <summary>
        /// XML reads and writes the plain integer, and the value is stored in StatusEnum. The cast
        /// does no checking, so a number with no named member still becomes an enum value.
        /// ToBestellung throws for any value it does not list.
        /// </summary>
        [XmlElement(ElementName = "status")]
        public int Status
        {
            get => (int) StatusEnum;
            set => StatusEnum = (ManuManuOrderStatus) value;
        }

        /// <summary>
        /// Excluded from XML so the status appears in the document only as its integer form.
        /// </summary>
        [XmlIgnore] public ManuManuOrderStatus StatusEnum { get; set; }

        [XmlElement(ElementName = "order_time")]
        public string OrderTime { get; set; }

        [XmlElement(ElementName = "update_time")]
        public string UpdateTime { get; set; }

        [XmlElement(ElementName = "total_price")]
        public string TotalPrice { get; set; }

        [XmlElement(ElementName = "total_voucher")]
        public string TotalVoucher { get; set; }

        [XmlElement(ElementName = "seller_voucher")]
        public string SellerVoucher { get; set; }

        [XmlElement(ElementName = "payment_solution")]
        public string PaymentSolution { get; set; }

        /// <summary>
        /// Unlike the other money fields this is typed as int, so the element must hold an integer
        /// for deserialization to succeed.
        /// </summary>
        [XmlElement(ElementName = "payment_solution_value")]
        public int PaymentSolutionValue { get; set; }

        [XmlElement(ElementName = "products_price")]
        public string ProductsPrice { get; set; }

        [XmlElement(ElementName = "shipping_price")]
        public string ShippingPrice { get; set; }

        [XmlElement(ElementName = "firstname")]
        public string Firstname { get; set; }

        [XmlElement(ElementName = "lastname")]
        public string Lastname { get; set; }

        [XmlElement(ElementName = "fiscalnb")]
        public string Fiscalnb { get; set; }

        /// <summary>
        /// Billing and shipping use the same address type but separate elements; ToBestellung reads
        /// billing for the customer and shipping for the delivery address.
        /// </summary>
        [XmlElement(ElementName = "billing_address")]
        public address BillingAddress { get; set; }

        [XmlElement(ElementName = "shipping_address")]
        public address ShippingAddress { get; set; }

        /// <summary>
        /// Items are "product" elements inside a "products" wrapper. IsNullable is false, so null
        /// entries are not written as nil elements.
        /// </summary>
        [XmlArray("products")]
        [XmlArrayItem(typeof(product), ElementName = "product", IsNullable = false)]
        public product[] Products { get; set; }

        /// <summary>
        /// The relay is optional and stays null when the element is absent. When present,
        /// ToBestellung lets its filled fields override the shipping address.
        /// </summary>
        [XmlElement(ElementName = "relay")] 
        public relay Relay { get; set; }
    }

    /// <summary>
    /// This type has no XmlRoot; it only ever appears nested under the element names that order
    /// assigns to it.
    /// </summary>
    public class address
    {
        [XmlElement(ElementName = "lastname")]
        public string Lastname { get; set; }

        [XmlElement(ElementName = "firstname")]
        public string Firstname { get; set; }

        [XmlElement(ElementName = "company")]
        public string Company { get; set; }

        /// <summary>
        /// Kept as text exactly as received; nothing here interprets it as a boolean.
        /// </summary>
        [XmlElement(ElementName = "is_professional")]
        public string IsProfessional { get; set; }

        /// <summary>
        /// The street may be split across these three lines. ToBestellung joins Address1 with
        /// Address2 or Address3 when Address1 alone yields no house number.
        /// </summary>
        [XmlElement(ElementName = "address_1")]
        public string Address1 { get; set; }

        [XmlElement(ElementName = "address_2")]
        public string Address2 { get; set; }

        [XmlElement(ElementName = "address_3")]
        public string Address3 { get; set; }

        [XmlElement(ElementName = "zipcode")]
        public string Zipcode { get; set; }

        [XmlElement(ElementName = "city")]
        public string City { get; set; }

        [XmlElement(ElementName = "region_1")]
        public string Region1 { get; set; }

        [XmlElement(ElementName = "region_2")]
        public string Region2 { get; set; }

        [XmlElement(ElementName = "region_3")]
        public string Region3 { get; set; }

        [XmlElement(ElementName = "country")]
        public string Country { get; set; }

        [XmlElement(ElementName = "country_iso")]
        public string CountryIso { get; set; }

        [XmlElement(ElementName = "phone")] public string Phone { get; set; }

        [XmlElement(ElementName = "email")]
        public string Email { get; set; }
    }

    /// <summary>
    /// Quantity, Price and VatRate are strings. ToBestellung parses them as Int64 and decimal, so
    /// they must hold numbers.
    /// </summary>
    [XmlRoot(ElementName = "product")]
    public class product
    {
        [XmlElement(ElementName = "sku")]
        public string Sku { get; set; }

        [XmlElement(ElementName = "quantity")]
        public string Quantity { get; set; }

        [XmlElement(ElementName = "price")]
        public string Price { get; set; }

        [XmlElement(ElementName = "vat_rate")]
        public string VatRate { get; set; }

        [XmlElement(ElementName = "shipping_vat_rate")]
        public string ShippingVatRate { get; set; }

        [XmlElement(ElementName = "carrier")]
        public string Carrier { get; set; }

        [XmlElement(ElementName = "title")]
        public string Title { get; set; }
    }

    /// <summary>
    /// Pickup-point data. Id, Name and Address are each a single string, unlike the split lines of
    /// address.
    /// </summary>
    [XmlRoot(ElementName = "relay")]
    public class relay {
        [XmlElement(ElementName = "id")]
        public string Id { get; set; }
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "address")]
        public string Address { get; set; }
        [XmlElement(ElementName = "zipcode")]
        public string Zipcode { get; set; }
        [XmlElement(ElementName = "city")]
        public string City { get; set; }
        [XmlElement(ElementName = "country")]
        public string Country { get; set; }
        [XmlElement(ElementName = "country_iso")]
        public string CountryIso { get; set; }
    }
}
