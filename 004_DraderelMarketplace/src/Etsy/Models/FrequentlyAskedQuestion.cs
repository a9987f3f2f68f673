/*
 * Empty type with no members, so it carries no data.
 */
namespace Draderel.Marketplace.Etsy.Models
{
    public class FrequentlyAskedQuestion
    {
    }
}
