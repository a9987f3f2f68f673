/*
 * Models Etsy user, profile and address data, with one call that loads a user. GetUser issues an
 * authenticated request and builds the result tuple inside the callback: an error text with a null
 * user, or null with the user. The profile and address classes are plain deserialization targets.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Draderel.Marketplace.Etsy.Models
{
	public class User
	{
		public long user_id { get; set; }
		public string login_name { get; set; }
		public string primary_email { get; set; }
		public double? creation_tsz { get; set; }
		public long? referred_by_user_id { get; set; }
		public FeedbackInfo feedback_info { get; set; }
		public int? awaiting_feedback_count { get; set; }
		public bool? use_new_inventory_endpoints { get; set; }

		/// <summary>
		/// The user the access token belongs to; Item1 holds the error text, null on success.
		/// </summary>
		public static Tuple<string, User> GetUser(EtsyConnector connector, string userId = "__SELF__")
		{
			// Stays null if the callback has not run by the time the method returns.
			Tuple<string, User> result = null;
			connector.RequestWithAuth($"users/{userId}", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					// Takes the first entry of "results"; an empty array makes the indexer throw.
					result = new Tuple<string, User>(null, JsonConvert.DeserializeObject<User>(json["results"][0].ToString()));
				}
				else
				{
					// The error text holds the response body when present, otherwise the status
					// description.
					result = new Tuple<string, User>("GetUser failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription), null);
				}
			});
			return result;
		}
	}

	/// <summary>
	/// A plain deserialization target with no behaviour of its own.
	/// </summary>
	public class UserProfile
	{
		public long user_profile_id { get; set; }
		public long user_id { get; set; }
		public string login_name { get; set; }
		public string bio { get; set; }
		public string gender { get; set; }
		public string birth_month { get; set; }
		public string birth_day { get; set; }
		public string birth_year { get; set; }
		public double? join_tsz { get; set; }
		public string materials { get; set; }
		public long? country_id { get; set; }
		public string region { get; set; }
		public string city { get; set; }
		public string location { get; set; }
		public long? avatar_id { get; set; }
		public double? lat { get; set; }
		public double? lon { get; set; }
		public int? transaction_buy_count { get; set; }
		public int? transaction_sold_count { get; set; }
		public bool? is_seller { get; set; }
		public string image_url_75x75 { get; set; }
		public string first_name { get; set; }
		public string last_name { get; set; }
	}

	public class UserAdress
	{
		public long user_address_id { get; set; }
		public long user_id { get; set; }
		public string name { get; set; }
		public string first_line { get; set; }
		public string second_line { get; set; }
		public string city { get; set; }
		public string state { get; set; }
		public string zip { get; set; }
		public long country_id { get; set; }
		public string country_name { get; set; }
		public bool? is_default_shipping { get; set; }
	}
}
