/*
 * Has no members; it serves as the element type of ShopAbout.Videos.
 */
namespace Draderel.Marketplace.Etsy.Models
{
    public class ShopAboutVideo
    {
    }
}
