/*
 * Describes one person listed on a shop about page: name, role, bio, rank, an owner flag, two
 * avatar urls and a stale-translation flag.
 */
namespace Draderel.Marketplace.Etsy.Models
{
    public class ShopAboutMember
    {
        public long shop_about_member_id { get; set; }
        public long shop_id { get; set; }
        public string name { get; set; }
        public string role { get; set; }
        public string bio { get; set; }
        public int rank { get; set; }
        public bool is_owner { get; set; }
        public string url_90x90 { get; set; }
        public string url_190x190 { get; set; }
        public bool has_stale_translations { get; set; }
    }
}
