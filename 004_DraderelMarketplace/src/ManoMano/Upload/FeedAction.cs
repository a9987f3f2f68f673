/*
 * Feed operations; each name, lowercased, becomes the host's endpoint.
 */
namespace Draderel.Marketplace.ManoMano.Upload
{
	public enum FeedAction
	{
		Create,
		Purge,
		SetHeader,
		Add,
		Delete
	}
}
