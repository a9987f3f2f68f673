/*
 * Fetches Etsy country records through an EtsyConnector and turns the JSON into Country objects.
 * Each method builds a callback that parses the response body and takes the "results" array. The
 * callback assigns a local, and the method returns that local after RequestWithAuth.
 * FindAllCountry and FindByIsoCode log a warning and return null on a non-OK status. GetCountry
 * instead returns the error text in the tuple's first item. Only GetCountry reads and fills the
 * static cache, which is shared by all callers.
 */
using RestSharp;
using System.Collections.Generic;
using System.Net;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Draderel.Marketplace.Etsy.Models
{
    public class Country
    {
        public long              country_id { get; set; }
        public string            iso_country_code { get; set; }
        public string            world_bank_country_code { get; set; }
        public string            name { get; set; }
        public string            slug { get; set; }
        public float?            lat { get; set; }
        public float?            lon { get; set; }

        /// <summary>
        /// Keyed by country_id. Each entry pairs the date it was stored (DateTime.Today, with no
        /// time part) with the country. Because it is static, one cache serves the whole process.
        /// </summary>
        private static readonly Dictionary<long, Tuple<DateTime, Country>> cache = new Dictionary<long, Tuple<DateTime, Country>>();

        public static List<Country> FindAllCountry( EtsyConnector connector )
        {
            // Stays null unless the callback below sees a 200 response and assigns it.
            var result = (List<Country>)null;
            System.Action<IRestResponse> action = delegate ( IRestResponse response )
            {
                if ( response.StatusCode == HttpStatusCode.OK )
                {
                    var p = JObject.Parse( response.Content );
                    result =  JsonConvert.DeserializeObject<List<Country>>( p[ "results" ].ToString() );
                }
                else
                    Log.Warning( "FindAllCountry failed: " + ( response.Content.HasContent()
                        ? response.Content
                        : response.StatusDescription ), Marketplaces.Etsy ); };

            connector.RequestWithAuth( "countries", Method.GET, null, action, null );

            return result;
        }

        public static Tuple<string, Country> GetCountry( EtsyConnector connector, long countryId )
        {
            // Freshness check: an entry stored on day D is served on D, D+1 and D+2. On D+3, Today
            // minus 3 equals D, so the strict comparison fails and the country is fetched again.
            if ( cache.ContainsKey( countryId ) )
                if ( cache[ countryId ].Item1 > DateTime.Today.AddDays( -3 ) )
                    return new Tuple<string, Country>( null, cache[ countryId ].Item2 ); // Country was refreshed within three days

            var result = (Tuple<string,Country>)null;
            System.Action<IRestResponse> action = delegate ( IRestResponse response )
            {
                if ( response.StatusCode == HttpStatusCode.OK )
                {
                    var p = JObject.Parse( response.Content );
                    result =  new Tuple<string, Country>( null, JsonConvert.DeserializeObject<Country>( p[ "results" ][ 0 ].ToString() ) );
                    // A successful fetch overwrites any stale entry for this id. A failure leaves
                    // the cache as it was, so an expired entry is retried on the next call.
                    cache[countryId] = new Tuple<DateTime, Country>(DateTime.Today, result.Item2);
                }
                else
                {
                    var msg = "GetCountry failed: " + ( response.Content.HasContent()
                        ? response.Content
                        : response.StatusDescription );
                    // Failure is reported through Item1 with Item2 null, and nothing is logged, so
                    // callers must check Item1.
                    result =  new Tuple<string, Country>( msg, null );
                } };

            connector.RequestWithAuth( "countries/" + countryId, Method.GET, null, action, null );

            return result;
        }

        public static Country FindByIsoCode( EtsyConnector connector, string isoCode )
        {
            var result = (Country)null;
            System.Action<IRestResponse> action = delegate ( IRestResponse response )
            {
                if ( response.StatusCode == HttpStatusCode.OK )
                {
                    var p = JObject.Parse( response.Content );
                    // Only the first element of results is used, and this lookup is never cached.
                    result =  JsonConvert.DeserializeObject<Country>( p[ "results" ][ 0 ].ToString() );
                }
                else
                    Log.Warning( "FindByIsoCode failed: " + ( response.Content.HasContent()
                        ? response.Content
                        : response.StatusDescription ), Marketplaces.Etsy ); };

            connector.RequestWithAuth( "countries/iso/" + isoCode, Method.GET, null, action, null );

            return result;
        }
    }
}
