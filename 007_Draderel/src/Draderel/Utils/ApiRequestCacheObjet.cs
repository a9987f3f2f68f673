/*
 * Plain data holder pairing an ApiRequest.ApiResponse with a Hash string and a LifeTime timestamp.
 */
using System;

namespace Draderel.Utils
{
    public class ApiRequestCacheObjet
    {
        public DateTime LifeTime { get; set; }
        public string Hash { get; set; }
        public ApiRequest.ApiResponse ApiResponse { get; set; }
    }
}
