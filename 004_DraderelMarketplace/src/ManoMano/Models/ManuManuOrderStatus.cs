namespace Draderel.Marketplace.ManoMano.Models
{
	/// <summary>
	/// Order status numbers of the ManoMano order service (element status).
	/// </summary>
	public enum ManuManuOrderStatus
	{
		NotSet = 0,
		Pending = 1,
		Rejected = 2,
		Preperation = 3,
		Shipped = 4,
		Refunded = 5,
		Refunding = 6
	}
}
