namespace Draderel.Controls.MarketSettings
{
    partial class ShipcloudSettingsPanel
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPaketverwaltung = new DevExpress.XtraEditors.SimpleButton();
            this.cheWorkspace = new DevExpress.XtraEditors.CheckEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cheFallbackWeight = new DevExpress.XtraEditors.CheckEdit();
            this.cheDontShowWeight = new DevExpress.XtraEditors.CheckEdit();
            this.cheClearWeight = new DevExpress.XtraEditors.CheckEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.chePickupMonday = new DevExpress.XtraEditors.CheckEdit();
            this.chePickupTuesday = new DevExpress.XtraEditors.CheckEdit();
            this.chePickupWednesday = new DevExpress.XtraEditors.CheckEdit();
            this.chePickupThursday = new DevExpress.XtraEditors.CheckEdit();
            this.chePickupFriday = new DevExpress.XtraEditors.CheckEdit();
            this.chePickupSaturday = new DevExpress.XtraEditors.CheckEdit();
            this.grpPickup = new System.Windows.Forms.GroupBox();
            this.chePickupSpecific = new DevExpress.XtraEditors.CheckEdit();
            this.chePickupNextButOneDay = new DevExpress.XtraEditors.CheckEdit();
            this.chePickupNextDay = new DevExpress.XtraEditors.CheckEdit();
            this.chePickupToday = new DevExpress.XtraEditors.CheckEdit();
            this.chePickupNone = new DevExpress.XtraEditors.CheckEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.cheDHL = new DevExpress.XtraEditors.CheckEdit();
            this.cheUPS = new DevExpress.XtraEditors.CheckEdit();
            this.cheHermes = new DevExpress.XtraEditors.CheckEdit();
            this.cheGLS = new DevExpress.XtraEditors.CheckEdit();
            this.cheDPD = new DevExpress.XtraEditors.CheckEdit();
            this.cheIloxx = new DevExpress.XtraEditors.CheckEdit();
            this.cheFedEx = new DevExpress.XtraEditors.CheckEdit();
            this.cheLiefery = new DevExpress.XtraEditors.CheckEdit();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.UserControl);
            this.grpNN = new System.Windows.Forms.GroupBox();
            this.lblBic = new System.Windows.Forms.Label();
            this.lblIban = new System.Windows.Forms.Label();
            this.lblBank = new System.Windows.Forms.Label();
            this.lblInhaber = new System.Windows.Forms.Label();
            this.txeBic = new DevExpress.XtraEditors.TextEdit();
            this.txeIban = new DevExpress.XtraEditors.TextEdit();
            this.txeBank = new DevExpress.XtraEditors.TextEdit();
            this.txeInhaber = new DevExpress.XtraEditors.TextEdit();
            this.cheDP = new DevExpress.XtraEditors.CheckEdit();
            this.cheParcelOne = new DevExpress.XtraEditors.CheckEdit();
            this.chePacketa = new DevExpress.XtraEditors.CheckEdit();
            this.cheCargoInternational = new DevExpress.XtraEditors.CheckEdit();
            this.btnTriggerVersandarten = new DevExpress.XtraEditors.SimpleButton();
            this.cheTnt = new DevExpress.XtraEditors.CheckEdit();
            this.cheDhlExpress = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cheWorkspace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFallbackWeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDontShowWeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheClearWeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupMonday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupTuesday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupWednesday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupThursday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupFriday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupSaturday.Properties)).BeginInit();
            this.grpPickup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupSpecific.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupNextButOneDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupNextDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupToday.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupNone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDHL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheUPS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheHermes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheGLS.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDPD.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheIloxx.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFedEx.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheLiefery.Properties)).BeginInit();
            this.grpNN.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txeBic.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeIban.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeBank.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeInhaber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheParcelOne.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePacketa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheCargoInternational.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheTnt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDhlExpress.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnPaketverwaltung
            // 
            this.btnPaketverwaltung.Location = new System.Drawing.Point(3, 188);
            this.btnPaketverwaltung.Name = "btnPaketverwaltung";
            this.btnPaketverwaltung.Size = new System.Drawing.Size(117, 23);
            this.btnPaketverwaltung.TabIndex = 0;
            this.btnPaketverwaltung.Text = "Paketverwaltung";
            this.btnPaketverwaltung.Click += new System.EventHandler(this.btnPaketverwaltung_Click);
            // 
            // cheWorkspace
            // 
            this.cheWorkspace.Location = new System.Drawing.Point(4, 230);
            this.cheWorkspace.Name = "cheWorkspace";
            this.cheWorkspace.Properties.Caption = "Arbeitsplatz beachten";
            this.cheWorkspace.Size = new System.Drawing.Size(433, 19);
            this.cheWorkspace.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 249);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(334, 26);
            this.label1.TabIndex = 2;
            this.label1.Text = "(Versandlabels können nur an dem Arbeitsplatz erzeugt werden, \r\nan dem auch der V" +
    "ersand in Wawi / WMS / WRAPPP erstellt wurde)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 315);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(353, 26);
            this.label2.TabIndex = 4;
            this.label2.Text = "(Wiegt eine Sendung weniger, als vom Connector unterstützt (z.B. 100 gr)\r\nkann uni" +
    "corn 2 automatisch das minimal zulässige Gewicht übertragen)";
            // 
            // cheFallbackWeight
            // 
            this.cheFallbackWeight.Location = new System.Drawing.Point(4, 296);
            this.cheFallbackWeight.Name = "cheFallbackWeight";
            this.cheFallbackWeight.Properties.Caption = "Automatischer Fallback auf minimal zulässiges Gewicht";
            this.cheFallbackWeight.Size = new System.Drawing.Size(433, 19);
            this.cheFallbackWeight.TabIndex = 5;
            // 
            // cheDontShowWeight
            // 
            this.cheDontShowWeight.Location = new System.Drawing.Point(3, 360);
            this.cheDontShowWeight.Name = "cheDontShowWeight";
            this.cheDontShowWeight.Properties.Caption = "Errechnetes Gewicht automatisch übernehmen";
            this.cheDontShowWeight.Size = new System.Drawing.Size(433, 19);
            this.cheDontShowWeight.TabIndex = 6;
            // 
            // cheClearWeight
            // 
            this.cheClearWeight.Location = new System.Drawing.Point(3, 398);
            this.cheClearWeight.Name = "cheClearWeight";
            this.cheClearWeight.Properties.Caption = "Kein Gewicht berechnen und Focus automatisch in Gewichtsfeld setzen";
            this.cheClearWeight.Size = new System.Drawing.Size(433, 19);
            this.cheClearWeight.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 417);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(313, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "(Erleichtert das Arbeiten mit einer angeschlossenen Paketwaage)";
            // 
            // chePickupMonday
            // 
            this.chePickupMonday.Location = new System.Drawing.Point(18, 94);
            this.chePickupMonday.Name = "chePickupMonday";
            this.chePickupMonday.Properties.Caption = "Montag";
            this.chePickupMonday.Size = new System.Drawing.Size(60, 19);
            this.chePickupMonday.TabIndex = 5;
            // 
            // chePickupTuesday
            // 
            this.chePickupTuesday.Location = new System.Drawing.Point(84, 94);
            this.chePickupTuesday.Name = "chePickupTuesday";
            this.chePickupTuesday.Properties.Caption = "Dienstag";
            this.chePickupTuesday.Size = new System.Drawing.Size(67, 19);
            this.chePickupTuesday.TabIndex = 6;
            // 
            // chePickupWednesday
            // 
            this.chePickupWednesday.Location = new System.Drawing.Point(157, 94);
            this.chePickupWednesday.Name = "chePickupWednesday";
            this.chePickupWednesday.Properties.Caption = "Mittwoch";
            this.chePickupWednesday.Size = new System.Drawing.Size(69, 19);
            this.chePickupWednesday.TabIndex = 7;
            // 
            // chePickupThursday
            // 
            this.chePickupThursday.Location = new System.Drawing.Point(232, 94);
            this.chePickupThursday.Name = "chePickupThursday";
            this.chePickupThursday.Properties.Caption = "Donnerstag";
            this.chePickupThursday.Size = new System.Drawing.Size(79, 19);
            this.chePickupThursday.TabIndex = 8;
            // 
            // chePickupFriday
            // 
            this.chePickupFriday.Location = new System.Drawing.Point(317, 94);
            this.chePickupFriday.Name = "chePickupFriday";
            this.chePickupFriday.Properties.Caption = "Freitag";
            this.chePickupFriday.Size = new System.Drawing.Size(58, 19);
            this.chePickupFriday.TabIndex = 9;
            // 
            // chePickupSaturday
            // 
            this.chePickupSaturday.Location = new System.Drawing.Point(381, 94);
            this.chePickupSaturday.Name = "chePickupSaturday";
            this.chePickupSaturday.Properties.Caption = "Samstag";
            this.chePickupSaturday.Size = new System.Drawing.Size(67, 19);
            this.chePickupSaturday.TabIndex = 10;
            // 
            // grpPickup
            // 
            this.grpPickup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPickup.Controls.Add(this.chePickupSaturday);
            this.grpPickup.Controls.Add(this.chePickupFriday);
            this.grpPickup.Controls.Add(this.chePickupThursday);
            this.grpPickup.Controls.Add(this.chePickupWednesday);
            this.grpPickup.Controls.Add(this.chePickupTuesday);
            this.grpPickup.Controls.Add(this.chePickupMonday);
            this.grpPickup.Controls.Add(this.chePickupSpecific);
            this.grpPickup.Controls.Add(this.chePickupNextButOneDay);
            this.grpPickup.Controls.Add(this.chePickupNextDay);
            this.grpPickup.Controls.Add(this.chePickupToday);
            this.grpPickup.Controls.Add(this.chePickupNone);
            this.grpPickup.Location = new System.Drawing.Point(3, 446);
            this.grpPickup.Name = "grpPickup";
            this.grpPickup.Size = new System.Drawing.Size(455, 125);
            this.grpPickup.TabIndex = 9;
            this.grpPickup.TabStop = false;
            this.grpPickup.Text = "Abholtermin";
            // 
            // chePickupSpecific
            // 
            this.chePickupSpecific.Location = new System.Drawing.Point(18, 69);
            this.chePickupSpecific.Name = "chePickupSpecific";
            this.chePickupSpecific.Properties.Caption = "Am nächsten der folgenden Tage:";
            this.chePickupSpecific.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this.chePickupSpecific.Size = new System.Drawing.Size(190, 19);
            this.chePickupSpecific.TabIndex = 4;
            // 
            // chePickupNextButOneDay
            // 
            this.chePickupNextButOneDay.Location = new System.Drawing.Point(296, 44);
            this.chePickupNextButOneDay.Name = "chePickupNextButOneDay";
            this.chePickupNextButOneDay.Properties.Caption = "Am übernächsten Tag";
            this.chePickupNextButOneDay.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this.chePickupNextButOneDay.Size = new System.Drawing.Size(128, 19);
            this.chePickupNextButOneDay.TabIndex = 3;
            // 
            // chePickupNextDay
            // 
            this.chePickupNextDay.Location = new System.Drawing.Point(157, 44);
            this.chePickupNextDay.Name = "chePickupNextDay";
            this.chePickupNextDay.Properties.Caption = "Am nächsten Tag";
            this.chePickupNextDay.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this.chePickupNextDay.Size = new System.Drawing.Size(111, 19);
            this.chePickupNextDay.TabIndex = 2;
            // 
            // chePickupToday
            // 
            this.chePickupToday.Location = new System.Drawing.Point(18, 44);
            this.chePickupToday.Name = "chePickupToday";
            this.chePickupToday.Properties.Caption = "Am gleichen Tag";
            this.chePickupToday.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this.chePickupToday.Size = new System.Drawing.Size(98, 19);
            this.chePickupToday.TabIndex = 1;
            // 
            // chePickupNone
            // 
            this.chePickupNone.Location = new System.Drawing.Point(18, 19);
            this.chePickupNone.Name = "chePickupNone";
            this.chePickupNone.Properties.Caption = "Keine Abholung";
            this.chePickupNone.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            this.chePickupNone.Size = new System.Drawing.Size(98, 19);
            this.chePickupNone.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(125, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Angebundene Logistiker:";
            // 
            // cheDHL
            // 
            this.cheDHL.Location = new System.Drawing.Point(5, 27);
            this.cheDHL.Name = "cheDHL";
            this.cheDHL.Properties.Caption = "DHL";
            this.cheDHL.Size = new System.Drawing.Size(75, 19);
            this.cheDHL.TabIndex = 11;
            // 
            // cheUPS
            // 
            this.cheUPS.Location = new System.Drawing.Point(86, 27);
            this.cheUPS.Name = "cheUPS";
            this.cheUPS.Properties.Caption = "UPS";
            this.cheUPS.Size = new System.Drawing.Size(75, 19);
            this.cheUPS.TabIndex = 12;
            // 
            // cheHermes
            // 
            this.cheHermes.Location = new System.Drawing.Point(167, 27);
            this.cheHermes.Name = "cheHermes";
            this.cheHermes.Properties.Caption = "Hermes";
            this.cheHermes.Size = new System.Drawing.Size(75, 19);
            this.cheHermes.TabIndex = 13;
            // 
            // cheGLS
            // 
            this.cheGLS.Location = new System.Drawing.Point(248, 27);
            this.cheGLS.Name = "cheGLS";
            this.cheGLS.Properties.Caption = "GLS";
            this.cheGLS.Size = new System.Drawing.Size(75, 19);
            this.cheGLS.TabIndex = 14;
            // 
            // cheDPD
            // 
            this.cheDPD.Location = new System.Drawing.Point(5, 52);
            this.cheDPD.Name = "cheDPD";
            this.cheDPD.Properties.Caption = "DPD";
            this.cheDPD.Size = new System.Drawing.Size(75, 19);
            this.cheDPD.TabIndex = 15;
            // 
            // cheIloxx
            // 
            this.cheIloxx.Location = new System.Drawing.Point(86, 52);
            this.cheIloxx.Name = "cheIloxx";
            this.cheIloxx.Properties.Caption = "iloxx";
            this.cheIloxx.Size = new System.Drawing.Size(75, 19);
            this.cheIloxx.TabIndex = 16;
            // 
            // cheFedEx
            // 
            this.cheFedEx.Location = new System.Drawing.Point(167, 52);
            this.cheFedEx.Name = "cheFedEx";
            this.cheFedEx.Properties.Caption = "FedEx";
            this.cheFedEx.Size = new System.Drawing.Size(75, 19);
            this.cheFedEx.TabIndex = 17;
            // 
            // cheLiefery
            // 
            this.cheLiefery.Location = new System.Drawing.Point(248, 52);
            this.cheLiefery.Name = "cheLiefery";
            this.cheLiefery.Properties.Caption = "Liefery";
            this.cheLiefery.Size = new System.Drawing.Size(75, 19);
            this.cheLiefery.TabIndex = 18;
            // 
            // grpNN
            // 
            this.grpNN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpNN.Controls.Add(this.lblBic);
            this.grpNN.Controls.Add(this.lblIban);
            this.grpNN.Controls.Add(this.lblBank);
            this.grpNN.Controls.Add(this.lblInhaber);
            this.grpNN.Controls.Add(this.txeBic);
            this.grpNN.Controls.Add(this.txeIban);
            this.grpNN.Controls.Add(this.txeBank);
            this.grpNN.Controls.Add(this.txeInhaber);
            this.grpNN.Location = new System.Drawing.Point(4, 577);
            this.grpNN.Name = "grpNN";
            this.grpNN.Size = new System.Drawing.Size(455, 100);
            this.grpNN.TabIndex = 19;
            this.grpNN.TabStop = false;
            this.grpNN.Text = "Nachnahme - Bankdaten";
            // 
            // lblBic
            // 
            this.lblBic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBic.AutoSize = true;
            this.lblBic.Location = new System.Drawing.Point(321, 74);
            this.lblBic.Name = "lblBic";
            this.lblBic.Size = new System.Drawing.Size(27, 13);
            this.lblBic.TabIndex = 7;
            this.lblBic.Text = "BIC:";
            // 
            // lblIban
            // 
            this.lblIban.AutoSize = true;
            this.lblIban.Location = new System.Drawing.Point(6, 74);
            this.lblIban.Name = "lblIban";
            this.lblIban.Size = new System.Drawing.Size(35, 13);
            this.lblIban.TabIndex = 6;
            this.lblIban.Text = "IBAN:";
            // 
            // lblBank
            // 
            this.lblBank.AutoSize = true;
            this.lblBank.Location = new System.Drawing.Point(6, 48);
            this.lblBank.Name = "lblBank";
            this.lblBank.Size = new System.Drawing.Size(35, 13);
            this.lblBank.TabIndex = 5;
            this.lblBank.Text = "Bank:";
            // 
            // lblInhaber
            // 
            this.lblInhaber.AutoSize = true;
            this.lblInhaber.Location = new System.Drawing.Point(6, 22);
            this.lblInhaber.Name = "lblInhaber";
            this.lblInhaber.Size = new System.Drawing.Size(46, 13);
            this.lblInhaber.TabIndex = 4;
            this.lblInhaber.Text = "Inhaber:";
            // 
            // txeBic
            // 
            this.txeBic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txeBic.EditValue = "";
            this.txeBic.Location = new System.Drawing.Point(354, 71);
            this.txeBic.Name = "txeBic";
            this.txeBic.Properties.MaxLength = 11;
            this.txeBic.Size = new System.Drawing.Size(93, 20);
            this.txeBic.TabIndex = 3;
            // 
            // txeIban
            // 
            this.txeIban.EditValue = "";
            this.txeIban.Location = new System.Drawing.Point(58, 71);
            this.txeIban.Name = "txeIban";
            this.txeIban.Properties.MaxLength = 44;
            this.txeIban.Size = new System.Drawing.Size(241, 20);
            this.txeIban.TabIndex = 2;
            this.txeIban.Validating += new System.ComponentModel.CancelEventHandler(this.txeIban_Validating);
            // 
            // txeBank
            // 
            this.txeBank.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txeBank.Location = new System.Drawing.Point(58, 45);
            this.txeBank.Name = "txeBank";
            this.txeBank.Size = new System.Drawing.Size(389, 20);
            this.txeBank.TabIndex = 1;
            // 
            // txeInhaber
            // 
            this.txeInhaber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txeInhaber.Location = new System.Drawing.Point(58, 19);
            this.txeInhaber.Name = "txeInhaber";
            this.txeInhaber.Size = new System.Drawing.Size(389, 20);
            this.txeInhaber.TabIndex = 0;
            // 
            // cheDP
            // 
            this.cheDP.Location = new System.Drawing.Point(329, 27);
            this.cheDP.Name = "cheDP";
            this.cheDP.Properties.Caption = "Deutsche Post";
            this.cheDP.Size = new System.Drawing.Size(100, 19);
            this.cheDP.TabIndex = 20;
            // 
            // cheParcelOne
            // 
            this.cheParcelOne.Location = new System.Drawing.Point(328, 52);
            this.cheParcelOne.Name = "cheParcelOne";
            this.cheParcelOne.Properties.Caption = "PARCEL.ONE";
            this.cheParcelOne.Size = new System.Drawing.Size(100, 19);
            this.cheParcelOne.TabIndex = 21;
            // 
            // chePacketa
            // 
            this.chePacketa.Location = new System.Drawing.Point(6, 77);
            this.chePacketa.Name = "chePacketa";
            this.chePacketa.Properties.Caption = "Packeta";
            this.chePacketa.Size = new System.Drawing.Size(75, 19);
            this.chePacketa.TabIndex = 22;
            // 
            // cheCargoInternational
            // 
            this.cheCargoInternational.Location = new System.Drawing.Point(86, 77);
            this.cheCargoInternational.Name = "cheCargoInternational";
            this.cheCargoInternational.Properties.Caption = "CargoInternational";
            this.cheCargoInternational.Size = new System.Drawing.Size(156, 19);
            this.cheCargoInternational.TabIndex = 23;
            // 
            // btnTriggerVersandarten
            // 
            this.btnTriggerVersandarten.Location = new System.Drawing.Point(3, 142);
            this.btnTriggerVersandarten.Name = "btnTriggerVersandarten";
            this.btnTriggerVersandarten.Size = new System.Drawing.Size(299, 23);
            this.btnTriggerVersandarten.TabIndex = 24;
            this.btnTriggerVersandarten.Text = "Zu überwachende Versandarten auswählen";
            this.btnTriggerVersandarten.Click += new System.EventHandler(this.btnTriggerVersandarten_Click);
            // 
            // cheTnt
            // 
            this.cheTnt.Location = new System.Drawing.Point(248, 77);
            this.cheTnt.Name = "cheTnt";
            this.cheTnt.Properties.Caption = "TNT";
            this.cheTnt.Size = new System.Drawing.Size(75, 19);
            this.cheTnt.TabIndex = 25;
            // 
            // cheDhlExpress
            // 
            this.cheDhlExpress.Location = new System.Drawing.Point(327, 77);
            this.cheDhlExpress.Name = "cheDhlExpress";
            this.cheDhlExpress.Properties.Caption = "DHL Express";
            this.cheDhlExpress.Size = new System.Drawing.Size(100, 19);
            this.cheDhlExpress.TabIndex = 26;
            // 
            // ShipcloudSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.cheDhlExpress);
            this.Controls.Add(this.cheTnt);
            this.Controls.Add(this.btnTriggerVersandarten);
            this.Controls.Add(this.cheCargoInternational);
            this.Controls.Add(this.chePacketa);
            this.Controls.Add(this.cheParcelOne);
            this.Controls.Add(this.cheDP);
            this.Controls.Add(this.grpNN);
            this.Controls.Add(this.cheLiefery);
            this.Controls.Add(this.cheFedEx);
            this.Controls.Add(this.cheIloxx);
            this.Controls.Add(this.cheDPD);
            this.Controls.Add(this.cheGLS);
            this.Controls.Add(this.cheHermes);
            this.Controls.Add(this.cheUPS);
            this.Controls.Add(this.cheDHL);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.grpPickup);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cheClearWeight);
            this.Controls.Add(this.cheDontShowWeight);
            this.Controls.Add(this.cheFallbackWeight);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cheWorkspace);
            this.Controls.Add(this.btnPaketverwaltung);
            this.Name = "ShipcloudSettingsPanel";
            this.Size = new System.Drawing.Size(464, 683);
            ((System.ComponentModel.ISupportInitialize)(this.cheWorkspace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFallbackWeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDontShowWeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheClearWeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupMonday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupTuesday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupWednesday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupThursday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupFriday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupSaturday.Properties)).EndInit();
            this.grpPickup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chePickupSpecific.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupNextButOneDay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupNextDay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupToday.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePickupNone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDHL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheUPS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheHermes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheGLS.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDPD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheIloxx.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFedEx.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheLiefery.Properties)).EndInit();
            this.grpNN.ResumeLayout(false);
            this.grpNN.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txeBic.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeIban.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeBank.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeInhaber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheParcelOne.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePacketa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheCargoInternational.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheTnt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheDhlExpress.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnPaketverwaltung;
        private DevExpress.XtraEditors.CheckEdit cheWorkspace;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.CheckEdit cheFallbackWeight;
        private DevExpress.XtraEditors.CheckEdit cheDontShowWeight;
        private DevExpress.XtraEditors.CheckEdit cheClearWeight;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.CheckEdit chePickupMonday;
        private DevExpress.XtraEditors.CheckEdit chePickupTuesday;
        private DevExpress.XtraEditors.CheckEdit chePickupWednesday;
        private DevExpress.XtraEditors.CheckEdit chePickupThursday;
        private DevExpress.XtraEditors.CheckEdit chePickupFriday;
        private DevExpress.XtraEditors.CheckEdit chePickupSaturday;
        private System.Windows.Forms.GroupBox grpPickup;
        private DevExpress.XtraEditors.CheckEdit chePickupSpecific;
        private DevExpress.XtraEditors.CheckEdit chePickupNextButOneDay;
        private DevExpress.XtraEditors.CheckEdit chePickupNextDay;
        private DevExpress.XtraEditors.CheckEdit chePickupToday;
        private DevExpress.XtraEditors.CheckEdit chePickupNone;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.CheckEdit cheDHL;
        private DevExpress.XtraEditors.CheckEdit cheUPS;
        private DevExpress.XtraEditors.CheckEdit cheHermes;
        private DevExpress.XtraEditors.CheckEdit cheGLS;
        private DevExpress.XtraEditors.CheckEdit cheDPD;
        private DevExpress.XtraEditors.CheckEdit cheIloxx;
        private DevExpress.XtraEditors.CheckEdit cheFedEx;
        private DevExpress.XtraEditors.CheckEdit cheLiefery;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private System.Windows.Forms.GroupBox grpNN;
        private System.Windows.Forms.Label lblBic;
        private System.Windows.Forms.Label lblIban;
        private System.Windows.Forms.Label lblBank;
        private System.Windows.Forms.Label lblInhaber;
        private DevExpress.XtraEditors.TextEdit txeBic;
        private DevExpress.XtraEditors.TextEdit txeIban;
        private DevExpress.XtraEditors.TextEdit txeBank;
        private DevExpress.XtraEditors.TextEdit txeInhaber;
        private DevExpress.XtraEditors.CheckEdit cheDP;
        private DevExpress.XtraEditors.CheckEdit cheParcelOne;
        private DevExpress.XtraEditors.CheckEdit chePacketa;
        private DevExpress.XtraEditors.CheckEdit cheCargoInternational;
        private DevExpress.XtraEditors.SimpleButton btnTriggerVersandarten;
        private DevExpress.XtraEditors.CheckEdit cheTnt;
        private DevExpress.XtraEditors.CheckEdit cheDhlExpress;
    }
}
