/*
 * Settings panel for the DeepL market that holds no credentials: loading and saving read neither
 * the shop nor any control and always report success, and the only visible state is the success
 * picture shown once construction finishes.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;

namespace Draderel.Controls.MarketAccess
{
    public partial class DeepLAccessPanel : MarketSpecificAccessPanel
    {
        public override Marketplaces Market { get; } = Marketplaces.DeepL;
        public bool success = true;

        public DeepLAccessPanel()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                ExceptionUtils.DoCatched(() => { MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")); }, false, Log.LogLevel.Warning);
                Application.Exit();
            }

            picSuccess.Visible = true;
        }

        public override void LoadSettings(Shop shop)
        {
            // The shop argument is not read; the call only runs the save path, which returns true.
            SaveSettings(false);
        }

        public override bool SaveSettings()
        {
            return SaveSettings(false);
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless override above, not to this
        /// overload, because C# prefers the candidate that needs no default value filled in.
        /// </summary>
        public bool SaveSettings(bool showWaitScreen = false)
        {
            // showWaitScreen is ignored, so both save entry points give true.
            return true;
        }
    }
}
