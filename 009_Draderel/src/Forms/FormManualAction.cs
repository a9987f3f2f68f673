/*
 * Lets a user pick a shop and manually start a single synchronization job for it by queuing tasks
 * on the form's own TaskExecutor. The constructor builds the controls, fills the shop combo box
 * from the database, starts the executor and ties its shutdown to the form's Closed event. Each
 * task-starting click handler first calls SanityCheck. That check needs a chosen shop and then
 * disables every action button, so one opened form starts at most one action. Most handlers open a
 * short-lived DatabaseConnector with the shared login and load the shop's settings, which they
 * pass with the shop into the task objects.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Scheduler.Tasks.Tasks;

namespace Draderel.Forms
{
    using static Draderel.Data.DataModel;
    public class FormManualAction : FormPopupTemplate
    {
        #region Constructor and properties

        /// <summary>
        /// Static, so every instance of this form opens its database connections with this one
        /// login object.
        /// </summary>
        private static readonly UnicornLogin UnicornLogin = new UnicornLogin();

        /// <summary>
        /// Cached from UnicornModel in LoadSettings; the handlers instead load fresh settings from
        /// the database for each task.
        /// </summary>
        private ApplicationSettings settings;
        /// <summary>
        /// Owned by this form: started at the end of the constructor and shut down when the form
        /// closes.
        /// </summary>
        private readonly TaskExecutor executor;
        /// <summary>
        /// Set by the combo box selection; stays null until the user picks an entry, which
        /// SanityCheck rejects.
        /// </summary>
        private UShop selectedShop;

        public FormManualAction()
        {
            executor = new TaskExecutor("DevUi", 10, false);
            try
            {
                InitializeComponent();
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
                
                // Both the message and the Close call are wrapped so that a second failure here is
                // only logged at Debug level and does not escape the constructor.
                ExceptionUtils.DoCatched(() =>
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                    },
                    false,
                    Log.LogLevel.Debug);
                ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Debug);
            }

            // This still runs after a failed initialization, so it touches cbeShop even if the
            // controls were not fully built.
            LoadSettings();
            // Started only after the shops are loaded, so no task can be queued before this point.
            executor.StartUp();

            // Closing the form by any route, including btnClose, stops the executor and whatever
            // tasks it still holds.
            Closed += (s, e) => executor.Shutdown();
        }

        /// <summary>
        /// Replaces the combo box items with every UShop row the select returns; an empty result
        /// leaves the box empty, so SanityCheck can never pass.
        /// </summary>
        private void LoadSettings()
        {
            settings = UnicornModel.ApplicationSettings;

            Log.Info("Loading shops...");
            cbeShop.Properties.Items.Clear();
            using (var databaseConnector = new DatabaseConnector(UnicornLogin))
            {
                foreach (var shop in databaseConnector.Select<UShop>().Execute())
                {
                    cbeShop.Properties.Items.Add(shop);
                    Log.Verbose("Loaded shop {0}", shop);
                }
            }
            Log.Info("Shops successfully loaded...");
        }

        #endregion

        #region Events

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cbeShop_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The "as" cast yields null if the selected item is not a UShop.
            selectedShop = cbeShop.SelectedItem as UShop;
        }

        #endregion

        /// <summary>
        /// Acts as the gate for every action. It returns false with an alert when no shop with a
        /// positive Id is selected. Otherwise it shows a notice and disables the combo box and all
        /// eleven action buttons, leaving only btnClose usable.
        /// </summary>
        private bool SanityCheck()
        {
            if (selectedShop == null || selectedShop.Id <= 0)
            {
                MessageBoxUnicornWithAlert.Show(true, "Bitte wählen Sie zuerst einen Shop aus!");
                return false;
            }

            MessageBoxUnicorn.Show(true, "Die gewählte Aktion startet nun.\r\n\r\nBitte beachten Sie, dass für weitere Aktionen\r\ndie unicorn 2 Oberfläche aus technischen Gründen\r\nerst neugestartet werden muss.");
            cbeShop.Enabled = false;
            btnGetOrders.Enabled = false;
            btnSetOrdersSent.Enabled = false;
            btnOrderCheck.Enabled = false;
            btnSetRetour.Enabled = false;
            btnSyncCancellations.Enabled = false;
            btnAddArticle.Enabled = false;
            btnUpdateArticle.Enabled = false;
            btnSetProductdata.Enabled = false;
            btnDeleteArticle.Enabled = false;
            btnGetAsyncResult.Enabled = false;
            btnSyncDocuments.Enabled = false;

            // Forces a repaint now, so the disabled state shows before the calling handler does
            // its synchronous database work.
            Refresh();

            return true;
        }

        private void btnSetProductdata_Click(object sender, EventArgs e)
        {
            if (!SanityCheck()) return;

            executor.AddTask(new TaskUploadEan
            {
                ExplicitUShopId = selectedShop.Id
            });
        }

        private void btnGetAsyncResult_Click(object sender, EventArgs e)
        {
            if (!SanityCheck()) return;

            executor.AddTask(new TaskAsyncUploadResult
            {
                ExplicitUShopId = selectedShop.Id
            });
        }

        private void btnDeleteArticle_Click(object sender, EventArgs e)
        {
            if (!SanityCheck()) return;

            using (var databaseConnector = new DatabaseConnector(UnicornLogin))
            {
                var unicornApplicationSettings = SettingsConnector.LoadSettings(databaseConnector);
                var shopSettings = ShopSettings.Load(databaseConnector, selectedShop);

                // A single delete task is queued with ModuloSplit(1, 0), unlike update and add,
                // which queue several tasks.
                var task = new TaskSyncArtikel(SyncType.Delete, selectedShop,
                    shopSettings,
                    unicornApplicationSettings,
                    new ModuloSplit(1, 0));

                executor.AddTask(task);
            }
        }

        private void btnUpdateArticle_Click(object sender, EventArgs e)
        {
            if (!SanityCheck()) return;

            using (var databaseConnector = new DatabaseConnector(UnicornLogin))
            {
                var unicornApplicationSettings = SettingsConnector.LoadSettings(databaseConnector);
                var shopSettings = ShopSettings.Load(databaseConnector, selectedShop);

                // Queues ten Update tasks with ModuloSplit(10, 0) through ModuloSplit(10, 9), then
                // the loop below queues ten Manual tasks with the same splits. That makes twenty
                // tasks, all sharing one shopSettings and one settings instance.
                for (var i = 0; i < 10; i++)
                {
                    var task = new TaskSyncArtikel(SyncType.Update, selectedShop,
                        shopSettings,
                        unicornApplicationSettings,
                        new ModuloSplit(10, i));
                    executor.AddTask(task);
                }

                for (var i = 0; i < 10; i++)
                {
                    var task = new TaskSyncArtikel(SyncType.Manual, selectedShop,
                        shopSettings,
                        unicornApplicationSettings,
                        new ModuloSplit(10, i));
                    executor.AddTask(task);
                }
            }
        }

        private void btnAddArticle_Click(object sender, EventArgs e)
        {
            if (!SanityCheck()) return;

            using (var databaseConnector = new DatabaseConnector(UnicornLogin))
            {
                // Loads application settings through ApplicationSettings.Load, whereas the update
                // and delete handlers use SettingsConnector.LoadSettings.
                var unicornApplicationSettings = ApplicationSettings.Load(databaseConnector);
                var shopSettings = ShopSettings.Load(databaseConnector, selectedShop);

                // Queues twenty Add tasks, each with ModuloSplit(20, i) for i from 0 to 19.
                for (var i = 0; i < 20; i++)
                {
                    var task = new TaskSyncArtikel(SyncType.Add, selectedShop,
                        shopSettings, unicornApplicationSettings,
                        new ModuloSplit(20, i));
                    executor.AddTask(task);
                }
            }
        }

        private void btnGetOrders_Click(object sender, EventArgs e)
        {
            if (!SanityCheck()) return;

            using (var databaseConnector = new DatabaseConnector(UnicornLogin))
            {
                var shopSettings = ShopSettings.Load(databaseConnector, selectedShop);
                executor.AddTask(new TaskSyncBestellungGet(selectedShop, shopSettings));
            }
        }

        private void btnSetOrdersSent_Click(object sender, EventArgs e)
        {
            if (!SanityCheck()) return;

            using (var databaseConnector = new DatabaseConnector(UnicornLogin))
            {
                var shopSettings = ShopSettings.Load(databaseConnector, selectedShop);

                executor.AddTask(new TaskSyncBestellungSent(selectedShop, shopSettings));
            }
        }

        private void btnSetRetour_Click(object sender, EventArgs e)
        {
            if (!SanityCheck()) return;

            using (var databaseConnector = new DatabaseConnector(UnicornLogin))
            {
                var shopSettings = ShopSettings.Load(databaseConnector, selectedShop);

                // TaskSyncBestellungRest serves both this handler and btnSyncCancellations_Click;
                // only the flag set here differs.
                executor.AddTask(new TaskSyncBestellungRest(selectedShop, shopSettings) { OnlyRetour = true });
            }
        }

        private void btnSyncCancellations_Click(object sender, EventArgs e)
        {
            if (!SanityCheck()) return;

            using (var databaseConnector = new DatabaseConnector(UnicornLogin))
            {
                var shopSettings = ShopSettings.Load(databaseConnector, selectedShop);

                executor.AddTask(new TaskSyncBestellungRest(selectedShop, shopSettings) { OnlyCancellations = true });
            }
        }

        private void ts(object s, EventArgs e)
        {
            executor.Shutdown();
        }

        private void btnOrderCheck_Click(object sender, EventArgs e)
        {
            if (!SanityCheck()) return;

            // Copied into a local so that the shop stays fixed for the whole method, including the
            // second save after the pause.
            var shop = selectedShop;

            // A using declaration keeps this connection open until the method returns, which
            // covers both saves.
            using var databaseConnector = new DatabaseConnector(UnicornLogin);

            var shopSettings = ShopSettings.Load(databaseConnector, shop);

            var originalState = shopSettings.CheckBestellungen;

            // The suffix shows the flag's stored value before the override, for example " AUS"
            // when CheckBestellungen was false. It is appended only once, because SanityCheck
            // disables the button.
            btnOrderCheck.Text += originalState ? " AN" : " AUS";
            
            // The flag is forced to true and saved before the task is queued, so the stored
            // settings read true while the check is starting.
            shopSettings.CheckBestellungen = true;
            ShopSettings.Save(databaseConnector, shop, shopSettings, "FormManualAction.CheckBestellungen.True", true);

            executor.AddTask(new TaskSyncBestellungCheck(shop, shopSettings.JtlAccess, null));

            // Blocks the calling UI thread for five seconds before the original value is written
            // back.
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(5));

            // Restores the value read at the start; if it was already true, both saves write true.
            shopSettings.CheckBestellungen = originalState;

            ShopSettings.Save(databaseConnector, shop, shopSettings, "FormManualAction.CheckBestellungen.Original", true);
        }

        private void btnSyncDocuments_Click(object sender, EventArgs e)
        {
            if (!SanityCheck()) return;

            using var databaseConnector = new DatabaseConnector(UnicornLogin);

            var shopSettings = ShopSettings.Load(databaseConnector, selectedShop);
            // Like the other order handlers, this queues one task built from the selected shop and
            // its freshly loaded settings.
            executor.AddTask(new TaskSyncBestellungFiles(selectedShop, shopSettings));
        }

        #region WindowsDesigner

        private IContainer components;
        private SimpleButton btnClose;
        private Label lblShop;
        private ComboBoxEdit cbeShop;
        private GroupBox grpOrders;
        private SimpleButton btnSetOrdersSent;
        private SimpleButton btnGetOrders;
        private SimpleButton btnSyncCancellations;
        private SimpleButton btnSetRetour;
        private GroupBox grpArticle;
        private SimpleButton btnGetAsyncResult;
        private SimpleButton btnSetProductdata;
        private SimpleButton btnDeleteArticle;
        private SimpleButton btnUpdateArticle;
        private SimpleButton btnAddArticle;
        private SimpleButton btnOrderCheck;
        private SimpleButton btnSyncDocuments;

        /// <summary>
        /// Disposes the designer component container, if one exists, before the base form cleanup
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, wires each button's Click to its handler and lays out the two
        /// group boxes; the action buttons only work once a shop is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormManualAction));
            btnClose = new SimpleButton();
            lblShop = new Label();
            cbeShop = new ComboBoxEdit();
            grpOrders = new GroupBox();
            btnOrderCheck = new SimpleButton();
            btnSetRetour = new SimpleButton();
            btnSyncCancellations = new SimpleButton();
            btnSetOrdersSent = new SimpleButton();
            btnGetOrders = new SimpleButton();
            grpArticle = new GroupBox();
            btnGetAsyncResult = new SimpleButton();
            btnSetProductdata = new SimpleButton();
            btnDeleteArticle = new SimpleButton();
            btnUpdateArticle = new SimpleButton();
            btnAddArticle = new SimpleButton();
            btnSyncDocuments = new SimpleButton();
            ((ISupportInitialize)cbeShop.Properties).BeginInit();
            grpOrders.SuspendLayout();
            grpArticle.SuspendLayout();
            SuspendLayout();
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Location = new Point(259, 366);
            btnClose.LookAndFeel.SkinName = "Visual Studio 2013 Light";
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(96, 23);
            btnClose.TabIndex = 7;
            btnClose.Text = "Schließen";
            btnClose.Click += btnCancel_Click;
            // 
            // lblShop
            // 
            lblShop.AutoSize = true;
            lblShop.Location = new Point(12, 18);
            lblShop.Name = "lblShop";
            lblShop.Size = new Size(35, 13);
            lblShop.TabIndex = 8;
            lblShop.Text = "Shop:";
            // 
            // cbeShop
            // 
            cbeShop.Location = new Point(53, 15);
            cbeShop.Name = "cbeShop";
            cbeShop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbeShop.Properties.NullValuePrompt = "bitte auswählen";
            cbeShop.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cbeShop.Size = new Size(300, 20);
            cbeShop.TabIndex = 16;
            cbeShop.SelectedIndexChanged += cbeShop_SelectedIndexChanged;
            // 
            // grpOrders
            // 
            grpOrders.Controls.Add(btnSyncDocuments);
            grpOrders.Controls.Add(btnOrderCheck);
            grpOrders.Controls.Add(btnSetRetour);
            grpOrders.Controls.Add(btnSyncCancellations);
            grpOrders.Controls.Add(btnSetOrdersSent);
            grpOrders.Controls.Add(btnGetOrders);
            grpOrders.Location = new Point(15, 57);
            grpOrders.Name = "grpOrders";
            grpOrders.Size = new Size(338, 136);
            grpOrders.TabIndex = 17;
            grpOrders.TabStop = false;
            grpOrders.Text = "Bestellungen";
            // 
            // btnOrderCheck
            // 
            btnOrderCheck.Location = new Point(16, 98);
            btnOrderCheck.Name = "btnOrderCheck";
            btnOrderCheck.Size = new Size(144, 23);
            btnOrderCheck.TabIndex = 24;
            btnOrderCheck.Text = "Bestellpos prüfen";
            btnOrderCheck.Click += btnOrderCheck_Click;
            // 
            // btnSetRetour
            // 
            btnSetRetour.Location = new Point(16, 58);
            btnSetRetour.Name = "btnSetRetour";
            btnSetRetour.Size = new Size(144, 23);
            btnSetRetour.TabIndex = 23;
            btnSetRetour.Text = "Retouren abgleichen";
            btnSetRetour.Click += btnSetRetour_Click;
            // 
            // btnSyncCancellations
            // 
            btnSyncCancellations.Location = new Point(177, 58);
            btnSyncCancellations.Name = "btnSyncCancellations";
            btnSyncCancellations.Size = new Size(144, 23);
            btnSyncCancellations.TabIndex = 22;
            btnSyncCancellations.Text = "Stornos abgleichen";
            btnSyncCancellations.Click += btnSyncCancellations_Click;
            // 
            // btnSetOrdersSent
            // 
            btnSetOrdersSent.Location = new Point(177, 20);
            btnSetOrdersSent.Name = "btnSetOrdersSent";
            btnSetOrdersSent.Size = new Size(144, 23);
            btnSetOrdersSent.TabIndex = 21;
            btnSetOrdersSent.Text = "Versand abgleichen";
            btnSetOrdersSent.Click += btnSetOrdersSent_Click;
            // 
            // btnGetOrders
            // 
            btnGetOrders.Location = new Point(16, 20);
            btnGetOrders.Name = "btnGetOrders";
            btnGetOrders.Size = new Size(144, 23);
            btnGetOrders.TabIndex = 20;
            btnGetOrders.Text = "Bestellungen abholen";
            btnGetOrders.Click += btnGetOrders_Click;
            // 
            // grpArticle
            // 
            grpArticle.Controls.Add(btnGetAsyncResult);
            grpArticle.Controls.Add(btnSetProductdata);
            grpArticle.Controls.Add(btnDeleteArticle);
            grpArticle.Controls.Add(btnUpdateArticle);
            grpArticle.Controls.Add(btnAddArticle);
            grpArticle.Location = new Point(17, 228);
            grpArticle.Name = "grpArticle";
            grpArticle.Size = new Size(338, 132);
            grpArticle.TabIndex = 18;
            grpArticle.TabStop = false;
            grpArticle.Text = "Artikel";
            // 
            // btnGetAsyncResult
            // 
            btnGetAsyncResult.Location = new Point(15, 94);
            btnGetAsyncResult.Name = "btnGetAsyncResult";
            btnGetAsyncResult.Size = new Size(144, 23);
            btnGetAsyncResult.TabIndex = 24;
            btnGetAsyncResult.Text = "Status abfragen";
            btnGetAsyncResult.Click += btnGetAsyncResult_Click;
            // 
            // btnSetProductdata
            // 
            btnSetProductdata.Location = new Point(16, 58);
            btnSetProductdata.Name = "btnSetProductdata";
            btnSetProductdata.Size = new Size(144, 23);
            btnSetProductdata.TabIndex = 23;
            btnSetProductdata.Text = "Produktdaten hochladen";
            btnSetProductdata.Click += btnSetProductdata_Click;
            // 
            // btnDeleteArticle
            // 
            btnDeleteArticle.Location = new Point(177, 58);
            btnDeleteArticle.Name = "btnDeleteArticle";
            btnDeleteArticle.Size = new Size(144, 23);
            btnDeleteArticle.TabIndex = 22;
            btnDeleteArticle.Text = "Artikel löschen";
            btnDeleteArticle.Click += btnDeleteArticle_Click;
            // 
            // btnUpdateArticle
            // 
            btnUpdateArticle.Location = new Point(177, 20);
            btnUpdateArticle.Name = "btnUpdateArticle";
            btnUpdateArticle.Size = new Size(144, 23);
            btnUpdateArticle.TabIndex = 21;
            btnUpdateArticle.Text = "Artikel updaten";
            btnUpdateArticle.Click += btnUpdateArticle_Click;
            // 
            // btnAddArticle
            // 
            btnAddArticle.Location = new Point(16, 20);
            btnAddArticle.Name = "btnAddArticle";
            btnAddArticle.Size = new Size(144, 23);
            btnAddArticle.TabIndex = 20;
            btnAddArticle.Text = "Artikel hinzufügen";
            btnAddArticle.Click += btnAddArticle_Click;
            // 
            // btnSyncDocuments
            // 
            btnSyncDocuments.Location = new Point(177, 98);
            btnSyncDocuments.Name = "btnSyncDocuments";
            btnSyncDocuments.Size = new Size(144, 23);
            btnSyncDocuments.TabIndex = 25;
            btnSyncDocuments.Text = "Dokumente abgleichen";
            btnSyncDocuments.Click += btnSyncDocuments_Click;
            // 
            // FormManualAction
            // 
            Appearance.BackColor = SystemColors.Window;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(367, 401);
            Controls.Add(grpArticle);
            Controls.Add(grpOrders);
            Controls.Add(cbeShop);
            Controls.Add(lblShop);
            Controls.Add(btnClose);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            Name = "FormManualAction";
            Text = "Aktion manuell auslösen";
            ((ISupportInitialize)cbeShop.Properties).EndInit();
            grpOrders.ResumeLayout(false);
            grpArticle.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
