/*
 * Picks an ISupportFeatures connector for a shop. Logistics markets get a logistics connector.
 * Other markets get a marketplace connector, unless that lookup yields the dummy one, in which
 * case a logistics connector is tried instead. If nothing is found, the result is a
 * DummyConnector, so the method does not return null.
 */
using System.Management.Instrumentation;
using Draderel.Common;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Data;
using Draderel.Marketplace;
using Draderel.Marketplace.Dummy;

namespace Draderel
{
    public static class SupportFeaturesFactory
    {
        public static ISupportFeatures Create(Shop shop)
        {
            var market = shop.Market.MarketplaceName;
            var connectorFields = shop.UnicornShop;
            var marketplace = shop.UnicornShop.Marketplace;

            ISupportFeatures localConnector = null;

            if(market.IsLogistican())
            {
                try
                {
                    localConnector = LogisticanConnectors.Create(connectorFields);
                }
                catch(InstanceNotFoundException)
                {
                    // A missing connector is only logged here; localConnector stays null and the
                    // fallback below takes over.
                    Log.Error("Could not locate connector for {0}", market, connectorFields);
                }
            }
            else
            {
                var mpConnector = MarketplaceConnectors.Create(connectorFields);
                // This is an exact type check, so a subclass of DummyConnector would count as a
                // real connector.
                if(mpConnector.GetType() != typeof (DummyConnector))
                    localConnector = mpConnector;
                else
                {
                    try
                    {
                        localConnector = LogisticanConnectors.Create(connectorFields);
                    }
                    catch(InstanceNotFoundException)
                    {
                        Log.Error("Could not locate connector for {0}", market, connectorFields);
                    }
                }
            }

            // Reached when a logistics lookup threw InstanceNotFoundException or returned null.
            if(null == localConnector)
            {
                localConnector = new DummyConnector(connectorFields);
                Log.Error("Could not locate connector for {0}, falling back to Dummy", market, connectorFields);
            }

            return localConnector;
        }
    }
}
