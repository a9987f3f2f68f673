using Draderel.Common.Database.Unicorn;

namespace DeletionService
{
    /// <summary>
    /// An object id of a shop, as the deletion runs queue them.
    /// </summary>
    public class ShopId
    {
        public UShop Shop { get; set; }
        public long Id { get; set; }
    }
}
