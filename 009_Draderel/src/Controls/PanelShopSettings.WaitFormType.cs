/*
 * Holds the FormWait type once as a shared static value for PanelShopSettings.
 */
using System;
using System.Windows.Forms;
using Draderel.Forms;

namespace Draderel.Controls
{
    public partial class PanelShopSettings : UserControl
    {
        private static readonly Type TypeFormWait = typeof(FormWait);
    }
}
