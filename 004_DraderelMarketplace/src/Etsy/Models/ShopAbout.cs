/*
 * Holds a shop's about-page content: status, story headline, leading paragraph and body, related
 * links and url. Plain fields link back to the shop and to lists of its members, images and
 * videos.
 */
using Draderel.Marketplace.Etsy.Models.Common;
using System.Collections.Generic;

namespace Draderel.Marketplace.Etsy.Models
{
    public class ShopAbout
    {
        public long shop_id { get; set; }
        public string status { get; set; }
        public string story_headline { get; set; }
        public string story_leading_paragraph { get; set; }
        public string story { get; set; }
        public string[] related_links { get; set; }
        public string url { get; set; }

        public Shop Shop;
        public IList<ShopAboutMember> Members;
        public IList<ShopAboutImages> Images;
        public IList<ShopAboutVideo> Videos;
	}
}
