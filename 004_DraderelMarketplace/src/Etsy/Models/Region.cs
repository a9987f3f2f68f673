using System.Collections.Generic;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using RestSharp;
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net;

namespace Draderel.Marketplace.Etsy.Models
{
    /// <summary>
    /// Region resource. Unlike the other models, these methods return the value directly and report
    /// failures only by returning null and writing a log or console line.
    /// </summary>
    public class Region
    {
        /// <summary>
        /// long (int64) Unique numeric identifier for this region resource.
        /// </summary>
        public long region_id {
            get; set;
        }

        /// <summary>
        /// string Capitalized name designated for this region, perhaps multiple words.
        /// </summary>
        public string region_name {
            get; set;
        }

        /// <summary>
        /// bool True if the region has been deleted from Etsy's system, false otherwise. This is useful for paging through region results using the min_id parameter.
        /// </summary>
        public bool is_dead {
            get; set;
        }

        /// <summary>
        /// Request all Regions.
        /// GET /regions
        /// </summary>
        public static IList<Region> FindAllRegion(EtsyConnector connector)
        {
            // Stays null on failure, while a successful empty response gives an empty list.
            IList<Region> result = null;
            connector.RequestWithAuth("regions",
                                     Method.GET, null,
                                     (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject jsonResult = JObject.Parse(response.Content);
                        result = JsonConvert.DeserializeObject<IList<Models.Region>>(jsonResult["results"].ToString());
                    }
                    else
                    {
                        // Only this method logs through Log, tagged with the marketplace. The
                        // other two write to the console.
                        Log.Warning($"FindAllRegion failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}", Draderel.Common.Interface.Marketplaces.Etsy);
                    }
                }
            );
            return result;
        }

        /// <summary>
        /// Request a single Region.
        /// GET /regions/{region_id}
        /// </summary>
        public static Region GetRegion(EtsyConnector connector, long regionId)
        {
            Region result = null;
            connector.RequestWithAuth(String.Format("regions/{0}", regionId),
                                     Method.GET, null,
                                     (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject jsonResult = JObject.Parse(response.Content);
                        // Only the first element of "results" is used. An empty array throws.
                        result = JsonConvert.DeserializeObject<Models.Region>(jsonResult["results"][0].ToString());
                    }
                    else
                    {
                        Console.WriteLine($"GetRegion failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}");
                    }
                }
            );
            return result;
        }

        /// <summary>
        /// Request all regions in which a valid shipping profile can be constructed.
        /// GET /regions/eligible
        /// </summary>
        public static IList<Region> FindEligibleRegions(EtsyConnector connector)
        {
            IList<Region> result = null;
            connector.RequestWithAuth("regions/eligible",
                                     Method.GET, null,
                                     (response) =>
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        JObject jsonResult = JObject.Parse(response.Content);
                        result = JsonConvert.DeserializeObject<IList<Models.Region>>(jsonResult["results"].ToString());
                    }
                    else
                    {
                        Console.WriteLine($"FindEligibleRegions failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}");
                    }
                }
            );
            return result;
        }
    }
}
