using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Draderel.Marketplace.Etsy.Models.Common
{
	/// <summary>
	/// The paging block Etsy v2 adds to list replies.
	/// </summary>
	public class Pagination
	{
		public int? effective_limit { get; set; }
		public int? effective_offset { get; set; }
		public int? effective_page { get; set; }
		public int? next_offset { get; set; }
		public int? next_page { get; set; }

		public static Pagination From(JObject json) => json["pagination"]?.ToObject<Pagination>();
	}
}
