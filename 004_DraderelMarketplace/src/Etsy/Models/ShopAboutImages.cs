/*
 * Describes one image on a shop about page: its caption, rank, and urls at several fixed sizes,
 * keyed by shop id and image id.
 */
namespace Draderel.Marketplace.Etsy.Models
{
    public class ShopAboutImages
    {
        public long shop_id { get; set; }
        public long image_id { get; set; }
        public string caption { get; set; }
        public int rank { get; set; }
        public string url_178x178 { get; set; }
        public string url_545xN { get; set; }
        public string url_760xN { get; set; }
        public string url_fullxfull { get; set; } 
    }
}
