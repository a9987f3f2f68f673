using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Shops
{
    /// <summary>
    /// Options for REWE shops: API ids and the order line states.
    /// </summary>
    public class ReweShopSettings : ShopSettings
    {
        /// <summary>
        /// Held as one plain string, not through SetMapping, so any structure inside it is left to
        /// the code that reads it.
        /// </summary>
        public string AttributToReweAttributMapping
        {
            get { return GetSetting("AttributToReweAttributMapping"); }
            set { SetSetting("AttributToReweAttributMapping", value); }
        }

        public string DeliveryStatementApiId
        {
            get { return GetSetting("DeliveryStatementApiId"); }
            set { SetSetting("DeliveryStatementApiId", value); }
        }

        public bool HandleAllOrders
        {
            get { return GetBoolSetting("HandleAllOrders"); }
            set { SetSetting("HandleAllOrders", value); }
        }

        public string PricingApiId
        {
            get { return GetSetting("PricingApiId"); }
            set { SetSetting("PricingApiId", value); }
        }

        /// <summary>
        /// Also one plain string, like the attribute mapping above.
        /// </summary>
        public string RetoureToReweRetoureMapping
        {
            get { return GetSetting("RetoureToReweRetoureMapping"); }
            set { SetSetting("RetoureToReweRetoureMapping", value); }
        }

        /// <summary>
        /// One API id each for Tax0, Tax7 and Tax19. Each has its own key, and none falls back to
        /// another when unset.
        /// </summary>
        public string Tax0ApiId
        {
            get { return GetSetting("Tax0ApiId"); }
            set { SetSetting("Tax0ApiId", value); }
        }

        public string Tax7ApiId
        {
            get { return GetSetting("Tax7ApiId"); }
            set { SetSetting("Tax7ApiId", value); }
        }

        public string Tax19ApiId
        {
            get { return GetSetting("Tax19ApiId"); }
            set { SetSetting("Tax19ApiId", value); }
        }

        /// <summary>
        /// The LineItemState options hold one value per order line state, each under a key equal to
        /// its property name. None is derived from another, so a new state needs its own property
        /// and key.
        /// </summary>
        public string LineItemStateBackorder
        {
            get { return GetSetting("LineItemStateBackorder"); }
            set { SetSetting("LineItemStateBackorder", value); }
        }

        public string LineItemStateCustomerCancelled
        {
            get { return GetSetting("LineItemStateCustomerCancelled"); }
            set { SetSetting("LineItemStateCustomerCancelled", value); }
        }

        public string LineItemStateExported
        {
            get { return GetSetting("LineItemStateExported"); }
            set { SetSetting("LineItemStateExported", value); }
        }

        public string LineItemStateFailed
        {
            get { return GetSetting("LineItemStateFailed"); }
            set { SetSetting("LineItemStateFailed", value); }
        }

        public string LineItemStateInitial
        {
            get { return GetSetting("LineItemStateInitial"); }
            set { SetSetting("LineItemStateInitial", value); }
        }

        public string LineItemStateOpen
        {
            get { return GetSetting("LineItemStateOpen"); }
            set { SetSetting("LineItemStateOpen", value); }
        }

        public string LineItemStatePartnerCancelled
        {
            get { return GetSetting("LineItemStatePartnerCancelled"); }
            set { SetSetting("LineItemStatePartnerCancelled", value); }
        }

        public string LineItemStatePicked
        {
            get { return GetSetting("LineItemStatePicked"); }
            set { SetSetting("LineItemStatePicked", value); }
        }

        public string LineItemStatePicking
        {
            get { return GetSetting("LineItemStatePicking"); }
            set { SetSetting("LineItemStatePicking", value); }
        }

        public string LineItemStateReturnDenied
        {
            get { return GetSetting("LineItemStateReturnDenied"); }
            set { SetSetting("LineItemStateReturnDenied", value); }
        }

        public string LineItemStateReturnInitiated
        {
            get { return GetSetting("LineItemStateReturnInitiated"); }
            set { SetSetting("LineItemStateReturnInitiated", value); }
        }

        public string LineItemStateReturnProcessed
        {
            get { return GetSetting("LineItemStateReturnProcessed"); }
            set { SetSetting("LineItemStateReturnProcessed", value); }
        }

        public string LineItemStateShipped
        {
            get { return GetSetting("LineItemStateShipped"); }
            set { SetSetting("LineItemStateShipped", value); }
        }

        public string LineItemStateShipping
        {
            get { return GetSetting("LineItemStateShipping"); }
            set { SetSetting("LineItemStateShipping", value); }
        }

        public string LineItemStateUnknownLost
        {
            get { return GetSetting("LineItemStateUnknownLost"); }
            set { SetSetting("LineItemStateUnknownLost", value); }
        }
    }
}
