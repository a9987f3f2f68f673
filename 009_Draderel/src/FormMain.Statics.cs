/*
 * Static members of the main ribbon form, shared by all its instances: a lock object, a
 * support-user flag, a repeating timer, the cached FormWait type and an enum of the screens the
 * form can show.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraNavBar;
using DevExpress.XtraWizard;
using RestSharp;
using Draderel.Addon;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Exceptions;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Draderel
{
    public partial class FormMain : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        public static readonly object categoryLocker = new object();

        public static bool IsSupportUser = false;

        /// <summary>
        /// AutoReset true makes the timer raise Elapsed after every interval, not just once; the
        /// interval is AutoCloseTimespan, in milliseconds.
        /// </summary>
        private static readonly System.Timers.Timer AutoCloseTimer = new System.Timers.Timer(AutoCloseTimespan)
        {
            AutoReset = true
        };

        private static readonly Type TypeFormWait = typeof (FormWait);

        private enum View
        {
            /// <summary>
            /// Close is listed first, so it is the enum's zero and default value.
            /// </summary>
            Close,
            DashboardRSS,
            ShopSettings,
            ShopAdvancedSettings,
            ShopWawiAccess,
            ShopMarketAccess,
            ShopMarketSettings,
            ShopOrders,
            ShopArticles,
            ShopCategories
        }
    }
}
