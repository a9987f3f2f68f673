/*
 * Declares an empty Etsy model class with no members.
 */
using RestSharp;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Draderel.Marketplace.Etsy.Models
{
    public class SellerDetails
    {
    }
}
