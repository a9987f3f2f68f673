/*
 * Models an Etsy guest user and loads one by id through an EtsyConnector. GetGuestUser registers a
 * callback with RequestWithAuth that parses the JSON body and assigns a (message, user) tuple. On
 * success Item1 is null and Item2 holds the single result. Otherwise Item1 carries the error text
 * and Item2 is null.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using System.Net;
using Draderel.Common.Logging;
using Draderel.Common.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Draderel.Marketplace.Etsy.Models
{
    public class GuestUser
    {
        public long user_id { get; set; }
        public string login_name { get; set; }
        public string primary_email { get; set; }
        public double creation_tsz { get; set; }
        /// <summary>
        /// Declared dynamic so the key can be held in whatever JSON shape it arrives, without a
        /// fixed type.
        /// </summary>
        public dynamic user_pub_key { get; set; }
        public long? referred_by_user_id { get; set; }
        public FeedbackInfo feedback_info { get; set; }
        public int awaiting_feedback_count { get; set; }
        public bool use_new_inventory_endpoints { get; set; }

        public IList<Shop> Shops;
        public UserProfile Profile;
        public IList<Receipt> BuyerReceipts;
        public IList<Transaction> BuyerTransactions;
        public IList<UserAdress> Addresses;

        //------------------------------
        // GetGuestUser
        //------------------------------
        public static Tuple<string, GuestUser> GetGuestUser( EtsyConnector connector, long userId )
        {
            var result = (Tuple<string, GuestUser>)null;
            Action<IRestResponse> action = delegate ( IRestResponse response ) {
                if ( response.StatusCode == HttpStatusCode.OK )
                {
                    var p = JObject.Parse( response.Content );
                    int cnt = int.Parse( p[ "count" ].ToString() );
                    // Exactly one record is accepted. A count of 0 or 2 produces "GetGuestUser
                    // unexpected result count: 0" (or 2) instead of a user.
                    if ( cnt == 1 )
                    {
                        result = new Tuple<string, GuestUser>(null,  JsonConvert.DeserializeObject<GuestUser>( p[ "results" ][ 0 ].ToString() ) );
                    }
                    else
                    {
                        var msg = $"{nameof( GetGuestUser )} unexpected result count: {cnt}";
                        result = new Tuple<string, GuestUser>( msg, null );
                    }
                }
                else
                {
                    var msg = "GetGuestUser failed: " + ( response.Content.HasContent()
                        ? response.Content
                        : response.StatusDescription );
                    result =  new Tuple<string, GuestUser>( msg, null );
                }};
            connector.RequestWithAuth( $"guestusers/{userId}", Method.GET, null, action, null );
            // Null if the callback never assigned result before RequestWithAuth returned.
            return result;
        }
    }
}
