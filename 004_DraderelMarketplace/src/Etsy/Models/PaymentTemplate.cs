namespace Draderel.Marketplace.Etsy.Models
{
    /// <summary>
    /// Deprecated post-6/1/2014 / removed 5/5/2016
    /// </summary>
    public class PaymentTemplate
    {
    }
}
