/*
 * Lists the marketplaces treated as logistics providers, here just Shipcloud, and tests
 * membership; each read builds a new list.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Exceptions;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
	public class Marketplace
	{
		public static List<Marketplaces> Logistican => new List<Marketplaces> { Marketplaces.Shipcloud };

		public static bool IsLogistican(Marketplaces marketplace)
		{
			return Logistican.Contains(marketplace);
		}
	}
}
