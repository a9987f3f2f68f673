/*
 * Defines what a logistics connector offers, a factory that picks the implementation from the
 * shop's marketplace, and the Shipcloud implementation. Shipcloud reads its API key from the
 * shop's stored access settings on first use and caches it; OnCreate forces that load. The
 * credential check and the carrier query both call the carriers endpoint. The names it returns
 * select, from every concrete ILogistiker type in that interface's assembly, those that claim one
 * of them.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Management.Instrumentation;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Exchange.Logistiker;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;

namespace Draderel
{
	// A connector of a logistics service (shipping carriers) for a shop whose market IsLogistican.
	public abstract class LogisticanConnector : ISupportFeatures
	{
		protected LogisticanConnector(UShop shop)
		{
			Shop = shop;
		}

		public UShop Shop { get; }

		public virtual void OnCreate()
		{
		}

		public virtual bool Supports(Features feature) => false;

		public abstract bool CheckCredentials(string apiKey);

		// The carriers the service offers to this account, as the program's known carriers.
		public abstract void GetCarriers(Action<List<ILogistiker>> success, Action<List<ItemError>> error);
	}

	public static class LogisticanConnectors
	{
		public static LogisticanConnector Create(UShop shop)
		{
			switch (shop.Marketplace)
			{
				case Marketplaces.Shipcloud: return new ShipcloudConnector(shop);
				// Only Shipcloud has a connector; every other marketplace throws.
				default: throw new InstanceNotFoundException("No logistics connector for " + shop.Marketplace);
			}
		}
	}

	// The Shipcloud API (v1/carriers with the API key as basic-auth user); the setting ShipcloudBaseUrl points it elsewhere.
	public class ShipcloudConnector : LogisticanConnector
	{
		/// <summary>
		/// It is read once per process, so a changed setting only takes effect after a restart.
		/// </summary>
		private static readonly Uri BaseUrl = new Uri(ConfigurationManager.AppSettings["ShipcloudBaseUrl"] ?? "https://api.shipcloud.io");

		private string _apiKey;

		public ShipcloudConnector(UShop shop) : base(shop)
		{
		}

		private string ApiKey => _apiKey ?? (_apiKey = DatabaseConnector.DoWithUnicorn(unicorn => ShopSettings.Load(unicorn, Shop)).Access.To<ShipcloudAccess>().ApiKey);

		/// <summary>
		/// An empty key fails here at creation rather than on the first request.
		/// </summary>
		public override void OnCreate() => _apiKey = ApiKey.HasContent() ? ApiKey : throw new InvalidOperationException("Shipcloud: no API key");

		public override bool CheckCredentials(string apiKey)
		{
			try
			{
				// This uses the key passed in, not the stored one. Any failure, network errors
				// included, counts as invalid.
				Carriers(apiKey);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public override void GetCarriers(Action<List<ILogistiker>> success, Action<List<ItemError>> error)
		{
			List<string> names;
			try
			{
				names = Carriers(ApiKey);
			}
			catch (Exception e)
			{
				// A failure reaches the error callback as a single item, and success is then not
				// called.
				error(new ItemError(e.Message, true).ToList());
				return;
			}
			// Every concrete ILogistiker with a parameterless constructor is created anew on each
			// call.
			var known = typeof(ILogistiker).Assembly.GetTypes()
				.Where(t => typeof(ILogistiker).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && t.GetConstructor(Type.EmptyTypes) != null)
				.Select(t => (ILogistiker)Activator.CreateInstance(t));
			// A known carrier is kept when its IsLogistiker accepts at least one of the returned
			// names; the result follows the order of the types.
			success(known.Where(l => names.Any(l.IsLogistiker)).ToList());
		}

		private static List<string> Carriers(string apiKey)
		{
			var client = new RestClient(BaseUrl) { Authenticator = new HttpBasicAuthenticator(apiKey ?? string.Empty, string.Empty) };
			var response = client.Execute(new RestRequest("v1/carriers", Method.GET));
			if (!response.IsSuccessful)
				throw new InvalidOperationException($"Shipcloud: {(int)response.StatusCode} {response.ErrorMessage ?? response.Content}");
			// The response must be a JSON array whose entries carry a name field.
			return JArray.Parse(response.Content).Select(c => (string)c["name"]).ToList();
		}
	}
}
