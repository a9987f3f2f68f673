namespace Draderel.Marketplace.Etsy.Models
{
	/// <summary>
	/// A chosen variation of a listing or transaction.
	/// </summary>
	public class Variations_Property
	{
		public long property_id { get; set; }
		public long? value_id { get; set; }
		public string formatted_name { get; set; }
		public string formatted_value { get; set; }
	}
}
