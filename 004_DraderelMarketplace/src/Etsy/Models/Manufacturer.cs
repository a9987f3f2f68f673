/*
 * Holds a manufacturer's name, description entries and location, linked to its Shop, with no
 * request logic.
 */
namespace Draderel.Marketplace.Etsy.Models
{
    public class Manufacturer
    {
        public Shop Shop;
        public string name { get; set; } // maxLength=120
        public string[] description { get; set; } //maxLength=1000 minProperties=1
        public string location { get; set; } // maxLength=120
    }
}
