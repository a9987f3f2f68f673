/*
 * Fills the Wawi access panel with the current shop's JtlAccess settings, passing the shop along.
 */
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Data;
using DevExpress.Utils;
using Draderel.Forms.Templates;

namespace Draderel.Forms.Wizard
{
    public partial class WizardNewShopLogistican : FormPopupTemplate
    {
        private void LoadWawiAccessSettings()
        {
            _panelWawiAccess.LoadSettings(_shop.Settings.JtlAccess, _shop);
        }

    }
}
