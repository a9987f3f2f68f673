/*
 * Holds a feedback count and a score that may be null.
 */
namespace Draderel.Marketplace.Etsy.Models
{
    public class FeedbackInfo
    {
        public int count { get; set; }
        public int? score { get; set; }
    }
}
