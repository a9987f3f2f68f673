namespace Draderel.Forms
{
    partial class FormFallbackVersandart
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFallbackVersandart));
            this.lblFallback = new System.Windows.Forms.Label();
            this.grpDeutschland = new DevExpress.XtraEditors.GroupControl();
            this.cbxDe5 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtDe5 = new DevExpress.XtraEditors.TextEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.cbxDe4 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtDe4 = new DevExpress.XtraEditors.TextEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.cbxDe3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtDe3 = new DevExpress.XtraEditors.TextEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.cbxDe2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtDe2 = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxDe1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtDe1 = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.lblShippingMethod1 = new System.Windows.Forms.Label();
            this.lblWeight1 = new System.Windows.Forms.Label();
            this.grpÖsterreich = new DevExpress.XtraEditors.GroupControl();
            this.cbxAu5 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtAu5 = new DevExpress.XtraEditors.TextEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.cbxAu4 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtAu4 = new DevExpress.XtraEditors.TextEdit();
            this.label7 = new System.Windows.Forms.Label();
            this.cbxAu3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtAu3 = new DevExpress.XtraEditors.TextEdit();
            this.label8 = new System.Windows.Forms.Label();
            this.cbxAu2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtAu2 = new DevExpress.XtraEditors.TextEdit();
            this.label9 = new System.Windows.Forms.Label();
            this.cbxAu1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtAu1 = new DevExpress.XtraEditors.TextEdit();
            this.label10 = new System.Windows.Forms.Label();
            this.lblShippingMethod2 = new System.Windows.Forms.Label();
            this.lblWeight2 = new System.Windows.Forms.Label();
            this.grpSchweiz = new DevExpress.XtraEditors.GroupControl();
            this.cbxCh5 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtCh5 = new DevExpress.XtraEditors.TextEdit();
            this.label13 = new System.Windows.Forms.Label();
            this.cbxCh4 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtCh4 = new DevExpress.XtraEditors.TextEdit();
            this.label14 = new System.Windows.Forms.Label();
            this.cbxCh3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtCh3 = new DevExpress.XtraEditors.TextEdit();
            this.label15 = new System.Windows.Forms.Label();
            this.cbxCh2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtCh2 = new DevExpress.XtraEditors.TextEdit();
            this.label16 = new System.Windows.Forms.Label();
            this.cbxCh1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtCh1 = new DevExpress.XtraEditors.TextEdit();
            this.label17 = new System.Windows.Forms.Label();
            this.lblShippingMethod3 = new System.Windows.Forms.Label();
            this.lblWeight3 = new System.Windows.Forms.Label();
            this.grpEuropa = new DevExpress.XtraEditors.GroupControl();
            this.cbxEu5 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtEu5 = new DevExpress.XtraEditors.TextEdit();
            this.label20 = new System.Windows.Forms.Label();
            this.cbxEu4 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtEu4 = new DevExpress.XtraEditors.TextEdit();
            this.label21 = new System.Windows.Forms.Label();
            this.cbxEu3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtEu3 = new DevExpress.XtraEditors.TextEdit();
            this.label22 = new System.Windows.Forms.Label();
            this.cbxEu2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtEu2 = new DevExpress.XtraEditors.TextEdit();
            this.label23 = new System.Windows.Forms.Label();
            this.cbxEu1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtEu1 = new DevExpress.XtraEditors.TextEdit();
            this.label24 = new System.Windows.Forms.Label();
            this.lblShippingMethod4 = new System.Windows.Forms.Label();
            this.lblWeight4 = new System.Windows.Forms.Label();
            this.grpWelt = new DevExpress.XtraEditors.GroupControl();
            this.cbxWo5 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtWo5 = new DevExpress.XtraEditors.TextEdit();
            this.label27 = new System.Windows.Forms.Label();
            this.cbxWo4 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtWo4 = new DevExpress.XtraEditors.TextEdit();
            this.label28 = new System.Windows.Forms.Label();
            this.cbxWo3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtWo3 = new DevExpress.XtraEditors.TextEdit();
            this.label29 = new System.Windows.Forms.Label();
            this.cbxWo2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtWo2 = new DevExpress.XtraEditors.TextEdit();
            this.label30 = new System.Windows.Forms.Label();
            this.cbxWo1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtWo1 = new DevExpress.XtraEditors.TextEdit();
            this.label31 = new System.Windows.Forms.Label();
            this.lblShippingMethod5 = new System.Windows.Forms.Label();
            this.lblWeight5 = new System.Windows.Forms.Label();
            this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.label11 = new System.Windows.Forms.Label();
            this.radioGewicht = new System.Windows.Forms.RadioButton();
            this.radioKosten = new System.Windows.Forms.RadioButton();
            this.grpFulfillment = new DevExpress.XtraEditors.GroupControl();
            this.cbxFul5 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtFul5 = new DevExpress.XtraEditors.TextEdit();
            this.label12 = new System.Windows.Forms.Label();
            this.cbxFul4 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtFul4 = new DevExpress.XtraEditors.TextEdit();
            this.label18 = new System.Windows.Forms.Label();
            this.cbxFul3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtFul3 = new DevExpress.XtraEditors.TextEdit();
            this.label19 = new System.Windows.Forms.Label();
            this.cbxFul2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtFul2 = new DevExpress.XtraEditors.TextEdit();
            this.label25 = new System.Windows.Forms.Label();
            this.cbxFul1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txeGewichtFul1 = new DevExpress.XtraEditors.TextEdit();
            this.label26 = new System.Windows.Forms.Label();
            this.lblShippingMethod6 = new System.Windows.Forms.Label();
            this.lblWeight6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grpDeutschland)).BeginInit();
            this.grpDeutschland.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDe5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtDe5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDe4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtDe4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDe3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtDe3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDe2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtDe2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDe1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtDe1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpÖsterreich)).BeginInit();
            this.grpÖsterreich.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAu5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtAu5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAu4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtAu4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAu3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtAu3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAu2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtAu2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAu1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtAu1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSchweiz)).BeginInit();
            this.grpSchweiz.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCh5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtCh5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCh4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtCh4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCh3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtCh3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCh2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtCh2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCh1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtCh1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpEuropa)).BeginInit();
            this.grpEuropa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxEu5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtEu5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxEu4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtEu4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxEu3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtEu3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxEu2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtEu2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxEu1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtEu1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpWelt)).BeginInit();
            this.grpWelt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxWo5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtWo5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxWo4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtWo4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxWo3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtWo3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxWo2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtWo2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxWo1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtWo1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFulfillment)).BeginInit();
            this.grpFulfillment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFul5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtFul5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFul4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtFul4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFul3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtFul3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFul2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtFul2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFul1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtFul1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFallback
            // 
            this.lblFallback.AutoSize = true;
            this.lblFallback.Location = new System.Drawing.Point(14, 18);
            this.lblFallback.Name = "lblFallback";
            this.lblFallback.Size = new System.Drawing.Size(361, 13);
            this.lblFallback.TabIndex = 0;
            this.lblFallback.Text = "Welche Versandart soll unicorn 2 beim Abholen von Bestellungen nehmen?";
            // 
            // grpDeutschland
            // 
            this.grpDeutschland.Controls.Add(this.cbxDe5);
            this.grpDeutschland.Controls.Add(this.txeGewichtDe5);
            this.grpDeutschland.Controls.Add(this.label5);
            this.grpDeutschland.Controls.Add(this.cbxDe4);
            this.grpDeutschland.Controls.Add(this.txeGewichtDe4);
            this.grpDeutschland.Controls.Add(this.label4);
            this.grpDeutschland.Controls.Add(this.cbxDe3);
            this.grpDeutschland.Controls.Add(this.txeGewichtDe3);
            this.grpDeutschland.Controls.Add(this.label3);
            this.grpDeutschland.Controls.Add(this.cbxDe2);
            this.grpDeutschland.Controls.Add(this.txeGewichtDe2);
            this.grpDeutschland.Controls.Add(this.label2);
            this.grpDeutschland.Controls.Add(this.cbxDe1);
            this.grpDeutschland.Controls.Add(this.txeGewichtDe1);
            this.grpDeutschland.Controls.Add(this.label1);
            this.grpDeutschland.Controls.Add(this.lblShippingMethod1);
            this.grpDeutschland.Controls.Add(this.lblWeight1);
            this.grpDeutschland.Location = new System.Drawing.Point(16, 91);
            this.grpDeutschland.Name = "grpDeutschland";
            this.grpDeutschland.Size = new System.Drawing.Size(255, 194);
            this.grpDeutschland.TabIndex = 1;
            this.grpDeutschland.Text = "Lieferland: Deutschland";
            // 
            // cbxDe5
            // 
            this.cbxDe5.Location = new System.Drawing.Point(116, 166);
            this.cbxDe5.Name = "cbxDe5";
            this.cbxDe5.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxDe5.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxDe5.Size = new System.Drawing.Size(130, 20);
            this.cbxDe5.TabIndex = 32;
            // 
            // txeGewichtDe5
            // 
            this.txeGewichtDe5.EditValue = "9999";
            this.txeGewichtDe5.Location = new System.Drawing.Point(10, 166);
            this.txeGewichtDe5.Name = "txeGewichtDe5";
            this.txeGewichtDe5.Properties.Mask.EditMask = "n3";
            this.txeGewichtDe5.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtDe5.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtDe5.TabIndex = 31;
            this.txeGewichtDe5.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(73, 169);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(18, 13);
            this.label5.TabIndex = 30;
            this.label5.Text = "kg";
            // 
            // cbxDe4
            // 
            this.cbxDe4.Location = new System.Drawing.Point(116, 140);
            this.cbxDe4.Name = "cbxDe4";
            this.cbxDe4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxDe4.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxDe4.Size = new System.Drawing.Size(130, 20);
            this.cbxDe4.TabIndex = 29;
            // 
            // txeGewichtDe4
            // 
            this.txeGewichtDe4.EditValue = "9,75";
            this.txeGewichtDe4.Location = new System.Drawing.Point(10, 140);
            this.txeGewichtDe4.Name = "txeGewichtDe4";
            this.txeGewichtDe4.Properties.Mask.EditMask = "n3";
            this.txeGewichtDe4.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtDe4.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtDe4.TabIndex = 28;
            this.txeGewichtDe4.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(73, 143);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(18, 13);
            this.label4.TabIndex = 27;
            this.label4.Text = "kg";
            // 
            // cbxDe3
            // 
            this.cbxDe3.Location = new System.Drawing.Point(116, 114);
            this.cbxDe3.Name = "cbxDe3";
            this.cbxDe3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxDe3.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxDe3.Size = new System.Drawing.Size(130, 20);
            this.cbxDe3.TabIndex = 26;
            // 
            // txeGewichtDe3
            // 
            this.txeGewichtDe3.EditValue = "4,75";
            this.txeGewichtDe3.Location = new System.Drawing.Point(10, 114);
            this.txeGewichtDe3.Name = "txeGewichtDe3";
            this.txeGewichtDe3.Properties.Mask.EditMask = "n3";
            this.txeGewichtDe3.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtDe3.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtDe3.TabIndex = 25;
            this.txeGewichtDe3.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(73, 117);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(18, 13);
            this.label3.TabIndex = 24;
            this.label3.Text = "kg";
            // 
            // cbxDe2
            // 
            this.cbxDe2.Location = new System.Drawing.Point(116, 88);
            this.cbxDe2.Name = "cbxDe2";
            this.cbxDe2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxDe2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxDe2.Size = new System.Drawing.Size(130, 20);
            this.cbxDe2.TabIndex = 23;
            // 
            // txeGewichtDe2
            // 
            this.txeGewichtDe2.EditValue = "1,75";
            this.txeGewichtDe2.Location = new System.Drawing.Point(10, 88);
            this.txeGewichtDe2.Name = "txeGewichtDe2";
            this.txeGewichtDe2.Properties.Mask.EditMask = "n3";
            this.txeGewichtDe2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtDe2.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtDe2.TabIndex = 22;
            this.txeGewichtDe2.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(73, 91);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(18, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "kg";
            // 
            // cbxDe1
            // 
            this.cbxDe1.Location = new System.Drawing.Point(116, 62);
            this.cbxDe1.Name = "cbxDe1";
            this.cbxDe1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxDe1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxDe1.Size = new System.Drawing.Size(130, 20);
            this.cbxDe1.TabIndex = 20;
            // 
            // txeGewichtDe1
            // 
            this.txeGewichtDe1.EditValue = "0,75";
            this.txeGewichtDe1.Location = new System.Drawing.Point(10, 62);
            this.txeGewichtDe1.Name = "txeGewichtDe1";
            this.txeGewichtDe1.Properties.Mask.EditMask = "n3";
            this.txeGewichtDe1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtDe1.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtDe1.TabIndex = 19;
            this.txeGewichtDe1.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(73, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "kg";
            // 
            // lblShippingMethod1
            // 
            this.lblShippingMethod1.AutoSize = true;
            this.lblShippingMethod1.Location = new System.Drawing.Point(113, 35);
            this.lblShippingMethod1.Name = "lblShippingMethod1";
            this.lblShippingMethod1.Size = new System.Drawing.Size(60, 13);
            this.lblShippingMethod1.TabIndex = 1;
            this.lblShippingMethod1.Text = "Versandart";
            // 
            // lblWeight1
            // 
            this.lblWeight1.AutoSize = true;
            this.lblWeight1.Location = new System.Drawing.Point(6, 35);
            this.lblWeight1.Name = "lblWeight1";
            this.lblWeight1.Size = new System.Drawing.Size(61, 13);
            this.lblWeight1.TabIndex = 0;
            this.lblWeight1.Text = "Gewicht bis";
            // 
            // grpÖsterreich
            // 
            this.grpÖsterreich.Controls.Add(this.cbxAu5);
            this.grpÖsterreich.Controls.Add(this.txeGewichtAu5);
            this.grpÖsterreich.Controls.Add(this.label6);
            this.grpÖsterreich.Controls.Add(this.cbxAu4);
            this.grpÖsterreich.Controls.Add(this.txeGewichtAu4);
            this.grpÖsterreich.Controls.Add(this.label7);
            this.grpÖsterreich.Controls.Add(this.cbxAu3);
            this.grpÖsterreich.Controls.Add(this.txeGewichtAu3);
            this.grpÖsterreich.Controls.Add(this.label8);
            this.grpÖsterreich.Controls.Add(this.cbxAu2);
            this.grpÖsterreich.Controls.Add(this.txeGewichtAu2);
            this.grpÖsterreich.Controls.Add(this.label9);
            this.grpÖsterreich.Controls.Add(this.cbxAu1);
            this.grpÖsterreich.Controls.Add(this.txeGewichtAu1);
            this.grpÖsterreich.Controls.Add(this.label10);
            this.grpÖsterreich.Controls.Add(this.lblShippingMethod2);
            this.grpÖsterreich.Controls.Add(this.lblWeight2);
            this.grpÖsterreich.Location = new System.Drawing.Point(277, 91);
            this.grpÖsterreich.Name = "grpÖsterreich";
            this.grpÖsterreich.Size = new System.Drawing.Size(255, 194);
            this.grpÖsterreich.TabIndex = 33;
            this.grpÖsterreich.Text = "Lieferland: Österreich";
            // 
            // cbxAu5
            // 
            this.cbxAu5.Location = new System.Drawing.Point(116, 166);
            this.cbxAu5.Name = "cbxAu5";
            this.cbxAu5.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxAu5.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxAu5.Size = new System.Drawing.Size(130, 20);
            this.cbxAu5.TabIndex = 32;
            // 
            // txeGewichtAu5
            // 
            this.txeGewichtAu5.EditValue = "9999";
            this.txeGewichtAu5.Location = new System.Drawing.Point(10, 166);
            this.txeGewichtAu5.Name = "txeGewichtAu5";
            this.txeGewichtAu5.Properties.Mask.EditMask = "n3";
            this.txeGewichtAu5.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtAu5.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtAu5.TabIndex = 31;
            this.txeGewichtAu5.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(73, 169);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(18, 13);
            this.label6.TabIndex = 30;
            this.label6.Text = "kg";
            // 
            // cbxAu4
            // 
            this.cbxAu4.Location = new System.Drawing.Point(116, 140);
            this.cbxAu4.Name = "cbxAu4";
            this.cbxAu4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxAu4.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxAu4.Size = new System.Drawing.Size(130, 20);
            this.cbxAu4.TabIndex = 29;
            // 
            // txeGewichtAu4
            // 
            this.txeGewichtAu4.EditValue = "9,75";
            this.txeGewichtAu4.Location = new System.Drawing.Point(10, 140);
            this.txeGewichtAu4.Name = "txeGewichtAu4";
            this.txeGewichtAu4.Properties.Mask.EditMask = "n3";
            this.txeGewichtAu4.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtAu4.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtAu4.TabIndex = 28;
            this.txeGewichtAu4.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(73, 143);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(18, 13);
            this.label7.TabIndex = 27;
            this.label7.Text = "kg";
            // 
            // cbxAu3
            // 
            this.cbxAu3.Location = new System.Drawing.Point(116, 114);
            this.cbxAu3.Name = "cbxAu3";
            this.cbxAu3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxAu3.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxAu3.Size = new System.Drawing.Size(130, 20);
            this.cbxAu3.TabIndex = 26;
            // 
            // txeGewichtAu3
            // 
            this.txeGewichtAu3.EditValue = "4,75";
            this.txeGewichtAu3.Location = new System.Drawing.Point(10, 114);
            this.txeGewichtAu3.Name = "txeGewichtAu3";
            this.txeGewichtAu3.Properties.Mask.EditMask = "n3";
            this.txeGewichtAu3.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtAu3.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtAu3.TabIndex = 25;
            this.txeGewichtAu3.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(73, 117);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(18, 13);
            this.label8.TabIndex = 24;
            this.label8.Text = "kg";
            // 
            // cbxAu2
            // 
            this.cbxAu2.Location = new System.Drawing.Point(116, 88);
            this.cbxAu2.Name = "cbxAu2";
            this.cbxAu2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxAu2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxAu2.Size = new System.Drawing.Size(130, 20);
            this.cbxAu2.TabIndex = 23;
            // 
            // txeGewichtAu2
            // 
            this.txeGewichtAu2.EditValue = "1,75";
            this.txeGewichtAu2.Location = new System.Drawing.Point(10, 88);
            this.txeGewichtAu2.Name = "txeGewichtAu2";
            this.txeGewichtAu2.Properties.Mask.EditMask = "n3";
            this.txeGewichtAu2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtAu2.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtAu2.TabIndex = 22;
            this.txeGewichtAu2.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(73, 91);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(18, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "kg";
            // 
            // cbxAu1
            // 
            this.cbxAu1.Location = new System.Drawing.Point(116, 62);
            this.cbxAu1.Name = "cbxAu1";
            this.cbxAu1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxAu1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxAu1.Size = new System.Drawing.Size(130, 20);
            this.cbxAu1.TabIndex = 20;
            // 
            // txeGewichtAu1
            // 
            this.txeGewichtAu1.EditValue = "0,75";
            this.txeGewichtAu1.Location = new System.Drawing.Point(10, 62);
            this.txeGewichtAu1.Name = "txeGewichtAu1";
            this.txeGewichtAu1.Properties.Mask.EditMask = "n3";
            this.txeGewichtAu1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtAu1.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtAu1.TabIndex = 19;
            this.txeGewichtAu1.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(73, 65);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(18, 13);
            this.label10.TabIndex = 6;
            this.label10.Text = "kg";
            // 
            // lblShippingMethod2
            // 
            this.lblShippingMethod2.AutoSize = true;
            this.lblShippingMethod2.Location = new System.Drawing.Point(113, 35);
            this.lblShippingMethod2.Name = "lblShippingMethod2";
            this.lblShippingMethod2.Size = new System.Drawing.Size(60, 13);
            this.lblShippingMethod2.TabIndex = 1;
            this.lblShippingMethod2.Text = "Versandart";
            // 
            // lblWeight2
            // 
            this.lblWeight2.AutoSize = true;
            this.lblWeight2.Location = new System.Drawing.Point(6, 35);
            this.lblWeight2.Name = "lblWeight2";
            this.lblWeight2.Size = new System.Drawing.Size(61, 13);
            this.lblWeight2.TabIndex = 0;
            this.lblWeight2.Text = "Gewicht bis";
            // 
            // grpSchweiz
            // 
            this.grpSchweiz.Controls.Add(this.cbxCh5);
            this.grpSchweiz.Controls.Add(this.txeGewichtCh5);
            this.grpSchweiz.Controls.Add(this.label13);
            this.grpSchweiz.Controls.Add(this.cbxCh4);
            this.grpSchweiz.Controls.Add(this.txeGewichtCh4);
            this.grpSchweiz.Controls.Add(this.label14);
            this.grpSchweiz.Controls.Add(this.cbxCh3);
            this.grpSchweiz.Controls.Add(this.txeGewichtCh3);
            this.grpSchweiz.Controls.Add(this.label15);
            this.grpSchweiz.Controls.Add(this.cbxCh2);
            this.grpSchweiz.Controls.Add(this.txeGewichtCh2);
            this.grpSchweiz.Controls.Add(this.label16);
            this.grpSchweiz.Controls.Add(this.cbxCh1);
            this.grpSchweiz.Controls.Add(this.txeGewichtCh1);
            this.grpSchweiz.Controls.Add(this.label17);
            this.grpSchweiz.Controls.Add(this.lblShippingMethod3);
            this.grpSchweiz.Controls.Add(this.lblWeight3);
            this.grpSchweiz.Location = new System.Drawing.Point(538, 91);
            this.grpSchweiz.Name = "grpSchweiz";
            this.grpSchweiz.Size = new System.Drawing.Size(255, 194);
            this.grpSchweiz.TabIndex = 33;
            this.grpSchweiz.Text = "Lieferland: Schweiz";
            // 
            // cbxCh5
            // 
            this.cbxCh5.Location = new System.Drawing.Point(116, 166);
            this.cbxCh5.Name = "cbxCh5";
            this.cbxCh5.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxCh5.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxCh5.Size = new System.Drawing.Size(130, 20);
            this.cbxCh5.TabIndex = 32;
            // 
            // txeGewichtCh5
            // 
            this.txeGewichtCh5.EditValue = "9999";
            this.txeGewichtCh5.Location = new System.Drawing.Point(10, 166);
            this.txeGewichtCh5.Name = "txeGewichtCh5";
            this.txeGewichtCh5.Properties.Mask.EditMask = "n3";
            this.txeGewichtCh5.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtCh5.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtCh5.TabIndex = 31;
            this.txeGewichtCh5.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(73, 169);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(18, 13);
            this.label13.TabIndex = 30;
            this.label13.Text = "kg";
            // 
            // cbxCh4
            // 
            this.cbxCh4.Location = new System.Drawing.Point(116, 140);
            this.cbxCh4.Name = "cbxCh4";
            this.cbxCh4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxCh4.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxCh4.Size = new System.Drawing.Size(130, 20);
            this.cbxCh4.TabIndex = 29;
            // 
            // txeGewichtCh4
            // 
            this.txeGewichtCh4.EditValue = "9,75";
            this.txeGewichtCh4.Location = new System.Drawing.Point(10, 140);
            this.txeGewichtCh4.Name = "txeGewichtCh4";
            this.txeGewichtCh4.Properties.Mask.EditMask = "n3";
            this.txeGewichtCh4.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtCh4.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtCh4.TabIndex = 28;
            this.txeGewichtCh4.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(73, 143);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(18, 13);
            this.label14.TabIndex = 27;
            this.label14.Text = "kg";
            // 
            // cbxCh3
            // 
            this.cbxCh3.Location = new System.Drawing.Point(116, 114);
            this.cbxCh3.Name = "cbxCh3";
            this.cbxCh3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxCh3.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxCh3.Size = new System.Drawing.Size(130, 20);
            this.cbxCh3.TabIndex = 26;
            // 
            // txeGewichtCh3
            // 
            this.txeGewichtCh3.EditValue = "4,75";
            this.txeGewichtCh3.Location = new System.Drawing.Point(10, 114);
            this.txeGewichtCh3.Name = "txeGewichtCh3";
            this.txeGewichtCh3.Properties.Mask.EditMask = "n3";
            this.txeGewichtCh3.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtCh3.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtCh3.TabIndex = 25;
            this.txeGewichtCh3.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(73, 117);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(18, 13);
            this.label15.TabIndex = 24;
            this.label15.Text = "kg";
            // 
            // cbxCh2
            // 
            this.cbxCh2.Location = new System.Drawing.Point(116, 88);
            this.cbxCh2.Name = "cbxCh2";
            this.cbxCh2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxCh2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxCh2.Size = new System.Drawing.Size(130, 20);
            this.cbxCh2.TabIndex = 23;
            // 
            // txeGewichtCh2
            // 
            this.txeGewichtCh2.EditValue = "1,75";
            this.txeGewichtCh2.Location = new System.Drawing.Point(10, 88);
            this.txeGewichtCh2.Name = "txeGewichtCh2";
            this.txeGewichtCh2.Properties.Mask.EditMask = "n3";
            this.txeGewichtCh2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtCh2.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtCh2.TabIndex = 22;
            this.txeGewichtCh2.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(73, 91);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(18, 13);
            this.label16.TabIndex = 21;
            this.label16.Text = "kg";
            // 
            // cbxCh1
            // 
            this.cbxCh1.Location = new System.Drawing.Point(116, 62);
            this.cbxCh1.Name = "cbxCh1";
            this.cbxCh1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxCh1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxCh1.Size = new System.Drawing.Size(130, 20);
            this.cbxCh1.TabIndex = 20;
            // 
            // txeGewichtCh1
            // 
            this.txeGewichtCh1.EditValue = "0,75";
            this.txeGewichtCh1.Location = new System.Drawing.Point(10, 62);
            this.txeGewichtCh1.Name = "txeGewichtCh1";
            this.txeGewichtCh1.Properties.Mask.EditMask = "n3";
            this.txeGewichtCh1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtCh1.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtCh1.TabIndex = 19;
            this.txeGewichtCh1.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(73, 65);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(18, 13);
            this.label17.TabIndex = 6;
            this.label17.Text = "kg";
            // 
            // lblShippingMethod3
            // 
            this.lblShippingMethod3.AutoSize = true;
            this.lblShippingMethod3.Location = new System.Drawing.Point(113, 35);
            this.lblShippingMethod3.Name = "lblShippingMethod3";
            this.lblShippingMethod3.Size = new System.Drawing.Size(60, 13);
            this.lblShippingMethod3.TabIndex = 1;
            this.lblShippingMethod3.Text = "Versandart";
            // 
            // lblWeight3
            // 
            this.lblWeight3.AutoSize = true;
            this.lblWeight3.Location = new System.Drawing.Point(6, 35);
            this.lblWeight3.Name = "lblWeight3";
            this.lblWeight3.Size = new System.Drawing.Size(61, 13);
            this.lblWeight3.TabIndex = 0;
            this.lblWeight3.Text = "Gewicht bis";
            // 
            // grpEuropa
            // 
            this.grpEuropa.Controls.Add(this.cbxEu5);
            this.grpEuropa.Controls.Add(this.txeGewichtEu5);
            this.grpEuropa.Controls.Add(this.label20);
            this.grpEuropa.Controls.Add(this.cbxEu4);
            this.grpEuropa.Controls.Add(this.txeGewichtEu4);
            this.grpEuropa.Controls.Add(this.label21);
            this.grpEuropa.Controls.Add(this.cbxEu3);
            this.grpEuropa.Controls.Add(this.txeGewichtEu3);
            this.grpEuropa.Controls.Add(this.label22);
            this.grpEuropa.Controls.Add(this.cbxEu2);
            this.grpEuropa.Controls.Add(this.txeGewichtEu2);
            this.grpEuropa.Controls.Add(this.label23);
            this.grpEuropa.Controls.Add(this.cbxEu1);
            this.grpEuropa.Controls.Add(this.txeGewichtEu1);
            this.grpEuropa.Controls.Add(this.label24);
            this.grpEuropa.Controls.Add(this.lblShippingMethod4);
            this.grpEuropa.Controls.Add(this.lblWeight4);
            this.grpEuropa.Location = new System.Drawing.Point(16, 291);
            this.grpEuropa.Name = "grpEuropa";
            this.grpEuropa.Size = new System.Drawing.Size(255, 194);
            this.grpEuropa.TabIndex = 33;
            this.grpEuropa.Text = "Lieferland: Europa";
            // 
            // cbxEu5
            // 
            this.cbxEu5.Location = new System.Drawing.Point(116, 166);
            this.cbxEu5.Name = "cbxEu5";
            this.cbxEu5.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxEu5.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxEu5.Size = new System.Drawing.Size(130, 20);
            this.cbxEu5.TabIndex = 32;
            // 
            // txeGewichtEu5
            // 
            this.txeGewichtEu5.EditValue = "9999";
            this.txeGewichtEu5.Location = new System.Drawing.Point(10, 166);
            this.txeGewichtEu5.Name = "txeGewichtEu5";
            this.txeGewichtEu5.Properties.Mask.EditMask = "n3";
            this.txeGewichtEu5.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtEu5.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtEu5.TabIndex = 31;
            this.txeGewichtEu5.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(73, 169);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(18, 13);
            this.label20.TabIndex = 30;
            this.label20.Text = "kg";
            // 
            // cbxEu4
            // 
            this.cbxEu4.Location = new System.Drawing.Point(116, 140);
            this.cbxEu4.Name = "cbxEu4";
            this.cbxEu4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxEu4.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxEu4.Size = new System.Drawing.Size(130, 20);
            this.cbxEu4.TabIndex = 29;
            // 
            // txeGewichtEu4
            // 
            this.txeGewichtEu4.EditValue = "9,75";
            this.txeGewichtEu4.Location = new System.Drawing.Point(10, 140);
            this.txeGewichtEu4.Name = "txeGewichtEu4";
            this.txeGewichtEu4.Properties.Mask.EditMask = "n3";
            this.txeGewichtEu4.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtEu4.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtEu4.TabIndex = 28;
            this.txeGewichtEu4.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(73, 143);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(18, 13);
            this.label21.TabIndex = 27;
            this.label21.Text = "kg";
            // 
            // cbxEu3
            // 
            this.cbxEu3.Location = new System.Drawing.Point(116, 114);
            this.cbxEu3.Name = "cbxEu3";
            this.cbxEu3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxEu3.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxEu3.Size = new System.Drawing.Size(130, 20);
            this.cbxEu3.TabIndex = 26;
            // 
            // txeGewichtEu3
            // 
            this.txeGewichtEu3.EditValue = "4,75";
            this.txeGewichtEu3.Location = new System.Drawing.Point(10, 114);
            this.txeGewichtEu3.Name = "txeGewichtEu3";
            this.txeGewichtEu3.Properties.Mask.EditMask = "n3";
            this.txeGewichtEu3.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtEu3.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtEu3.TabIndex = 25;
            this.txeGewichtEu3.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(73, 117);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(18, 13);
            this.label22.TabIndex = 24;
            this.label22.Text = "kg";
            // 
            // cbxEu2
            // 
            this.cbxEu2.Location = new System.Drawing.Point(116, 88);
            this.cbxEu2.Name = "cbxEu2";
            this.cbxEu2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxEu2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxEu2.Size = new System.Drawing.Size(130, 20);
            this.cbxEu2.TabIndex = 23;
            // 
            // txeGewichtEu2
            // 
            this.txeGewichtEu2.EditValue = "1,75";
            this.txeGewichtEu2.Location = new System.Drawing.Point(10, 88);
            this.txeGewichtEu2.Name = "txeGewichtEu2";
            this.txeGewichtEu2.Properties.Mask.EditMask = "n3";
            this.txeGewichtEu2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtEu2.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtEu2.TabIndex = 22;
            this.txeGewichtEu2.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(73, 91);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(18, 13);
            this.label23.TabIndex = 21;
            this.label23.Text = "kg";
            // 
            // cbxEu1
            // 
            this.cbxEu1.Location = new System.Drawing.Point(116, 62);
            this.cbxEu1.Name = "cbxEu1";
            this.cbxEu1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxEu1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxEu1.Size = new System.Drawing.Size(130, 20);
            this.cbxEu1.TabIndex = 20;
            // 
            // txeGewichtEu1
            // 
            this.txeGewichtEu1.EditValue = "0,75";
            this.txeGewichtEu1.Location = new System.Drawing.Point(10, 62);
            this.txeGewichtEu1.Name = "txeGewichtEu1";
            this.txeGewichtEu1.Properties.Mask.EditMask = "n3";
            this.txeGewichtEu1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtEu1.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtEu1.TabIndex = 19;
            this.txeGewichtEu1.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(73, 65);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(18, 13);
            this.label24.TabIndex = 6;
            this.label24.Text = "kg";
            // 
            // lblShippingMethod4
            // 
            this.lblShippingMethod4.AutoSize = true;
            this.lblShippingMethod4.Location = new System.Drawing.Point(113, 35);
            this.lblShippingMethod4.Name = "lblShippingMethod4";
            this.lblShippingMethod4.Size = new System.Drawing.Size(60, 13);
            this.lblShippingMethod4.TabIndex = 1;
            this.lblShippingMethod4.Text = "Versandart";
            // 
            // lblWeight4
            // 
            this.lblWeight4.AutoSize = true;
            this.lblWeight4.Location = new System.Drawing.Point(6, 35);
            this.lblWeight4.Name = "lblWeight4";
            this.lblWeight4.Size = new System.Drawing.Size(61, 13);
            this.lblWeight4.TabIndex = 0;
            this.lblWeight4.Text = "Gewicht bis";
            // 
            // grpWelt
            // 
            this.grpWelt.Controls.Add(this.cbxWo5);
            this.grpWelt.Controls.Add(this.txeGewichtWo5);
            this.grpWelt.Controls.Add(this.label27);
            this.grpWelt.Controls.Add(this.cbxWo4);
            this.grpWelt.Controls.Add(this.txeGewichtWo4);
            this.grpWelt.Controls.Add(this.label28);
            this.grpWelt.Controls.Add(this.cbxWo3);
            this.grpWelt.Controls.Add(this.txeGewichtWo3);
            this.grpWelt.Controls.Add(this.label29);
            this.grpWelt.Controls.Add(this.cbxWo2);
            this.grpWelt.Controls.Add(this.txeGewichtWo2);
            this.grpWelt.Controls.Add(this.label30);
            this.grpWelt.Controls.Add(this.cbxWo1);
            this.grpWelt.Controls.Add(this.txeGewichtWo1);
            this.grpWelt.Controls.Add(this.label31);
            this.grpWelt.Controls.Add(this.lblShippingMethod5);
            this.grpWelt.Controls.Add(this.lblWeight5);
            this.grpWelt.Location = new System.Drawing.Point(277, 291);
            this.grpWelt.Name = "grpWelt";
            this.grpWelt.Size = new System.Drawing.Size(255, 194);
            this.grpWelt.TabIndex = 33;
            this.grpWelt.Text = "Lieferland: Welt";
            // 
            // cbxWo5
            // 
            this.cbxWo5.Location = new System.Drawing.Point(116, 166);
            this.cbxWo5.Name = "cbxWo5";
            this.cbxWo5.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxWo5.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxWo5.Size = new System.Drawing.Size(130, 20);
            this.cbxWo5.TabIndex = 32;
            // 
            // txeGewichtWo5
            // 
            this.txeGewichtWo5.EditValue = "9999";
            this.txeGewichtWo5.Location = new System.Drawing.Point(10, 166);
            this.txeGewichtWo5.Name = "txeGewichtWo5";
            this.txeGewichtWo5.Properties.Mask.EditMask = "n3";
            this.txeGewichtWo5.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtWo5.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtWo5.TabIndex = 31;
            this.txeGewichtWo5.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(73, 169);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(18, 13);
            this.label27.TabIndex = 30;
            this.label27.Text = "kg";
            // 
            // cbxWo4
            // 
            this.cbxWo4.Location = new System.Drawing.Point(116, 140);
            this.cbxWo4.Name = "cbxWo4";
            this.cbxWo4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxWo4.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxWo4.Size = new System.Drawing.Size(130, 20);
            this.cbxWo4.TabIndex = 29;
            // 
            // txeGewichtWo4
            // 
            this.txeGewichtWo4.EditValue = "9,75";
            this.txeGewichtWo4.Location = new System.Drawing.Point(10, 140);
            this.txeGewichtWo4.Name = "txeGewichtWo4";
            this.txeGewichtWo4.Properties.Mask.EditMask = "n3";
            this.txeGewichtWo4.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtWo4.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtWo4.TabIndex = 28;
            this.txeGewichtWo4.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(73, 143);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(18, 13);
            this.label28.TabIndex = 27;
            this.label28.Text = "kg";
            // 
            // cbxWo3
            // 
            this.cbxWo3.Location = new System.Drawing.Point(116, 114);
            this.cbxWo3.Name = "cbxWo3";
            this.cbxWo3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxWo3.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxWo3.Size = new System.Drawing.Size(130, 20);
            this.cbxWo3.TabIndex = 26;
            // 
            // txeGewichtWo3
            // 
            this.txeGewichtWo3.EditValue = "4,75";
            this.txeGewichtWo3.Location = new System.Drawing.Point(10, 114);
            this.txeGewichtWo3.Name = "txeGewichtWo3";
            this.txeGewichtWo3.Properties.Mask.EditMask = "n3";
            this.txeGewichtWo3.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtWo3.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtWo3.TabIndex = 25;
            this.txeGewichtWo3.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(73, 117);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(18, 13);
            this.label29.TabIndex = 24;
            this.label29.Text = "kg";
            // 
            // cbxWo2
            // 
            this.cbxWo2.Location = new System.Drawing.Point(116, 88);
            this.cbxWo2.Name = "cbxWo2";
            this.cbxWo2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxWo2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxWo2.Size = new System.Drawing.Size(130, 20);
            this.cbxWo2.TabIndex = 23;
            // 
            // txeGewichtWo2
            // 
            this.txeGewichtWo2.EditValue = "1,75";
            this.txeGewichtWo2.Location = new System.Drawing.Point(10, 88);
            this.txeGewichtWo2.Name = "txeGewichtWo2";
            this.txeGewichtWo2.Properties.Mask.EditMask = "n3";
            this.txeGewichtWo2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtWo2.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtWo2.TabIndex = 22;
            this.txeGewichtWo2.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(73, 91);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(18, 13);
            this.label30.TabIndex = 21;
            this.label30.Text = "kg";
            // 
            // cbxWo1
            // 
            this.cbxWo1.Location = new System.Drawing.Point(116, 62);
            this.cbxWo1.Name = "cbxWo1";
            this.cbxWo1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxWo1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxWo1.Size = new System.Drawing.Size(130, 20);
            this.cbxWo1.TabIndex = 20;
            // 
            // txeGewichtWo1
            // 
            this.txeGewichtWo1.EditValue = "0,75";
            this.txeGewichtWo1.Location = new System.Drawing.Point(10, 62);
            this.txeGewichtWo1.Name = "txeGewichtWo1";
            this.txeGewichtWo1.Properties.Mask.EditMask = "n3";
            this.txeGewichtWo1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtWo1.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtWo1.TabIndex = 19;
            this.txeGewichtWo1.Validating += new System.ComponentModel.CancelEventHandler(this.txeGewicht_Validating);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(73, 66);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(18, 13);
            this.label31.TabIndex = 6;
            this.label31.Text = "kg";
            // 
            // lblShippingMethod5
            // 
            this.lblShippingMethod5.AutoSize = true;
            this.lblShippingMethod5.Location = new System.Drawing.Point(113, 35);
            this.lblShippingMethod5.Name = "lblShippingMethod5";
            this.lblShippingMethod5.Size = new System.Drawing.Size(60, 13);
            this.lblShippingMethod5.TabIndex = 1;
            this.lblShippingMethod5.Text = "Versandart";
            // 
            // lblWeight5
            // 
            this.lblWeight5.AutoSize = true;
            this.lblWeight5.Location = new System.Drawing.Point(6, 35);
            this.lblWeight5.Name = "lblWeight5";
            this.lblWeight5.Size = new System.Drawing.Size(61, 13);
            this.lblWeight5.TabIndex = 0;
            this.lblWeight5.Text = "Gewicht bis";
            // 
            // btnSafe
            // 
            this.btnSafe.Location = new System.Drawing.Point(614, 510);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new System.Drawing.Size(75, 23);
            this.btnSafe.TabIndex = 34;
            this.btnSafe.Text = "Speichern";
            this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(709, 510);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 35;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(14, 56);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(157, 13);
            this.label11.TabIndex = 36;
            this.label11.Text = "Versandart bestimmen anhand:";
            // 
            // radioGewicht
            // 
            this.radioGewicht.AutoSize = true;
            this.radioGewicht.Location = new System.Drawing.Point(187, 54);
            this.radioGewicht.Name = "radioGewicht";
            this.radioGewicht.Size = new System.Drawing.Size(101, 17);
            this.radioGewicht.TabIndex = 37;
            this.radioGewicht.TabStop = true;
            this.radioGewicht.Text = "Versandgewicht";
            this.radioGewicht.UseVisualStyleBackColor = true;
            this.radioGewicht.CheckedChanged += new System.EventHandler(this.radioGewicht_CheckedChanged);
            // 
            // radioKosten
            // 
            this.radioKosten.AutoSize = true;
            this.radioKosten.Location = new System.Drawing.Point(317, 54);
            this.radioKosten.Name = "radioKosten";
            this.radioKosten.Size = new System.Drawing.Size(96, 17);
            this.radioKosten.TabIndex = 38;
            this.radioKosten.TabStop = true;
            this.radioKosten.Text = "Versandkosten";
            this.radioKosten.UseVisualStyleBackColor = true;
            this.radioKosten.CheckedChanged += new System.EventHandler(this.radioKosten_CheckedChanged);
            // 
            // grpFulfillment
            // 
            this.grpFulfillment.Controls.Add(this.cbxFul5);
            this.grpFulfillment.Controls.Add(this.txeGewichtFul5);
            this.grpFulfillment.Controls.Add(this.label12);
            this.grpFulfillment.Controls.Add(this.cbxFul4);
            this.grpFulfillment.Controls.Add(this.txeGewichtFul4);
            this.grpFulfillment.Controls.Add(this.label18);
            this.grpFulfillment.Controls.Add(this.cbxFul3);
            this.grpFulfillment.Controls.Add(this.txeGewichtFul3);
            this.grpFulfillment.Controls.Add(this.label19);
            this.grpFulfillment.Controls.Add(this.cbxFul2);
            this.grpFulfillment.Controls.Add(this.txeGewichtFul2);
            this.grpFulfillment.Controls.Add(this.label25);
            this.grpFulfillment.Controls.Add(this.cbxFul1);
            this.grpFulfillment.Controls.Add(this.txeGewichtFul1);
            this.grpFulfillment.Controls.Add(this.label26);
            this.grpFulfillment.Controls.Add(this.lblShippingMethod6);
            this.grpFulfillment.Controls.Add(this.lblWeight6);
            this.grpFulfillment.Location = new System.Drawing.Point(538, 291);
            this.grpFulfillment.Name = "grpFulfillment";
            this.grpFulfillment.Size = new System.Drawing.Size(255, 194);
            this.grpFulfillment.TabIndex = 39;
            this.grpFulfillment.Text = "Fulfillment by Marketplace";
            // 
            // cbxFul5
            // 
            this.cbxFul5.Location = new System.Drawing.Point(116, 166);
            this.cbxFul5.Name = "cbxFul5";
            this.cbxFul5.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxFul5.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxFul5.Size = new System.Drawing.Size(130, 20);
            this.cbxFul5.TabIndex = 32;
            // 
            // txeGewichtFul5
            // 
            this.txeGewichtFul5.EditValue = "9999";
            this.txeGewichtFul5.Location = new System.Drawing.Point(10, 166);
            this.txeGewichtFul5.Name = "txeGewichtFul5";
            this.txeGewichtFul5.Properties.Mask.EditMask = "n3";
            this.txeGewichtFul5.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtFul5.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtFul5.TabIndex = 31;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(73, 169);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(18, 13);
            this.label12.TabIndex = 30;
            this.label12.Text = "kg";
            // 
            // cbxFul4
            // 
            this.cbxFul4.Location = new System.Drawing.Point(116, 140);
            this.cbxFul4.Name = "cbxFul4";
            this.cbxFul4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxFul4.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxFul4.Size = new System.Drawing.Size(130, 20);
            this.cbxFul4.TabIndex = 29;
            // 
            // txeGewichtFul4
            // 
            this.txeGewichtFul4.EditValue = "9,75";
            this.txeGewichtFul4.Location = new System.Drawing.Point(10, 140);
            this.txeGewichtFul4.Name = "txeGewichtFul4";
            this.txeGewichtFul4.Properties.Mask.EditMask = "n3";
            this.txeGewichtFul4.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtFul4.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtFul4.TabIndex = 28;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(73, 143);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(18, 13);
            this.label18.TabIndex = 27;
            this.label18.Text = "kg";
            // 
            // cbxFul3
            // 
            this.cbxFul3.Location = new System.Drawing.Point(116, 114);
            this.cbxFul3.Name = "cbxFul3";
            this.cbxFul3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxFul3.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxFul3.Size = new System.Drawing.Size(130, 20);
            this.cbxFul3.TabIndex = 26;
            // 
            // txeGewichtFul3
            // 
            this.txeGewichtFul3.EditValue = "4,75";
            this.txeGewichtFul3.Location = new System.Drawing.Point(10, 114);
            this.txeGewichtFul3.Name = "txeGewichtFul3";
            this.txeGewichtFul3.Properties.Mask.EditMask = "n3";
            this.txeGewichtFul3.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtFul3.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtFul3.TabIndex = 25;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(73, 117);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(18, 13);
            this.label19.TabIndex = 24;
            this.label19.Text = "kg";
            // 
            // cbxFul2
            // 
            this.cbxFul2.Location = new System.Drawing.Point(116, 88);
            this.cbxFul2.Name = "cbxFul2";
            this.cbxFul2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxFul2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxFul2.Size = new System.Drawing.Size(130, 20);
            this.cbxFul2.TabIndex = 23;
            // 
            // txeGewichtFul2
            // 
            this.txeGewichtFul2.EditValue = "1,75";
            this.txeGewichtFul2.Location = new System.Drawing.Point(10, 88);
            this.txeGewichtFul2.Name = "txeGewichtFul2";
            this.txeGewichtFul2.Properties.Mask.EditMask = "n3";
            this.txeGewichtFul2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtFul2.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtFul2.TabIndex = 22;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(73, 91);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(18, 13);
            this.label25.TabIndex = 21;
            this.label25.Text = "kg";
            // 
            // cbxFul1
            // 
            this.cbxFul1.Location = new System.Drawing.Point(116, 62);
            this.cbxFul1.Name = "cbxFul1";
            this.cbxFul1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbxFul1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbxFul1.Size = new System.Drawing.Size(130, 20);
            this.cbxFul1.TabIndex = 20;
            // 
            // txeGewichtFul1
            // 
            this.txeGewichtFul1.EditValue = "0,75";
            this.txeGewichtFul1.Location = new System.Drawing.Point(10, 62);
            this.txeGewichtFul1.Name = "txeGewichtFul1";
            this.txeGewichtFul1.Properties.Mask.EditMask = "n3";
            this.txeGewichtFul1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeGewichtFul1.Size = new System.Drawing.Size(57, 20);
            this.txeGewichtFul1.TabIndex = 19;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(73, 65);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(18, 13);
            this.label26.TabIndex = 6;
            this.label26.Text = "kg";
            // 
            // lblShippingMethod6
            // 
            this.lblShippingMethod6.AutoSize = true;
            this.lblShippingMethod6.Location = new System.Drawing.Point(113, 35);
            this.lblShippingMethod6.Name = "lblShippingMethod6";
            this.lblShippingMethod6.Size = new System.Drawing.Size(60, 13);
            this.lblShippingMethod6.TabIndex = 1;
            this.lblShippingMethod6.Text = "Versandart";
            // 
            // lblWeight6
            // 
            this.lblWeight6.AutoSize = true;
            this.lblWeight6.Location = new System.Drawing.Point(6, 35);
            this.lblWeight6.Name = "lblWeight6";
            this.lblWeight6.Size = new System.Drawing.Size(61, 13);
            this.lblWeight6.TabIndex = 0;
            this.lblWeight6.Text = "Gewicht bis";
            // 
            // FormFallbackVersandart
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(813, 544);
            this.Controls.Add(this.grpFulfillment);
            this.Controls.Add(this.radioKosten);
            this.Controls.Add(this.radioGewicht);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSafe);
            this.Controls.Add(this.grpWelt);
            this.Controls.Add(this.grpEuropa);
            this.Controls.Add(this.grpSchweiz);
            this.Controls.Add(this.grpÖsterreich);
            this.Controls.Add(this.grpDeutschland);
            this.Controls.Add(this.lblFallback);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "FormFallbackVersandart";
            this.Text = "Versandart";
            ((System.ComponentModel.ISupportInitialize)(this.grpDeutschland)).EndInit();
            this.grpDeutschland.ResumeLayout(false);
            this.grpDeutschland.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDe5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtDe5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDe4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtDe4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDe3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtDe3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDe2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtDe2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDe1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtDe1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpÖsterreich)).EndInit();
            this.grpÖsterreich.ResumeLayout(false);
            this.grpÖsterreich.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAu5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtAu5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAu4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtAu4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAu3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtAu3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAu2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtAu2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxAu1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtAu1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSchweiz)).EndInit();
            this.grpSchweiz.ResumeLayout(false);
            this.grpSchweiz.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCh5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtCh5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCh4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtCh4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCh3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtCh3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCh2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtCh2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCh1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtCh1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpEuropa)).EndInit();
            this.grpEuropa.ResumeLayout(false);
            this.grpEuropa.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxEu5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtEu5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxEu4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtEu4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxEu3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtEu3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxEu2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtEu2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxEu1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtEu1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpWelt)).EndInit();
            this.grpWelt.ResumeLayout(false);
            this.grpWelt.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxWo5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtWo5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxWo4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtWo4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxWo3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtWo3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxWo2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtWo2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxWo1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtWo1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFulfillment)).EndInit();
            this.grpFulfillment.ResumeLayout(false);
            this.grpFulfillment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFul5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtFul5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFul4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtFul4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFul3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtFul3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFul2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtFul2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFul1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeGewichtFul1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFallback;
        private DevExpress.XtraEditors.GroupControl grpDeutschland;
        private System.Windows.Forms.Label lblWeight1;
        private DevExpress.XtraEditors.ComboBoxEdit cbxDe5;
        private DevExpress.XtraEditors.TextEdit txeGewichtDe5;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.ComboBoxEdit cbxDe4;
        private DevExpress.XtraEditors.TextEdit txeGewichtDe4;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.ComboBoxEdit cbxDe3;
        private DevExpress.XtraEditors.TextEdit txeGewichtDe3;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.ComboBoxEdit cbxDe2;
        private DevExpress.XtraEditors.TextEdit txeGewichtDe2;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.ComboBoxEdit cbxDe1;
        private DevExpress.XtraEditors.TextEdit txeGewichtDe1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblShippingMethod1;
        private DevExpress.XtraEditors.GroupControl grpÖsterreich;
        private DevExpress.XtraEditors.ComboBoxEdit cbxAu5;
        private DevExpress.XtraEditors.TextEdit txeGewichtAu5;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.ComboBoxEdit cbxAu4;
        private DevExpress.XtraEditors.TextEdit txeGewichtAu4;
        private System.Windows.Forms.Label label7;
        private DevExpress.XtraEditors.ComboBoxEdit cbxAu3;
        private DevExpress.XtraEditors.TextEdit txeGewichtAu3;
        private System.Windows.Forms.Label label8;
        private DevExpress.XtraEditors.ComboBoxEdit cbxAu2;
        private DevExpress.XtraEditors.TextEdit txeGewichtAu2;
        private System.Windows.Forms.Label label9;
        private DevExpress.XtraEditors.ComboBoxEdit cbxAu1;
        private DevExpress.XtraEditors.TextEdit txeGewichtAu1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblShippingMethod2;
        private System.Windows.Forms.Label lblWeight2;
        private DevExpress.XtraEditors.GroupControl grpSchweiz;
        private DevExpress.XtraEditors.ComboBoxEdit cbxCh5;
        private DevExpress.XtraEditors.TextEdit txeGewichtCh5;
        private System.Windows.Forms.Label label13;
        private DevExpress.XtraEditors.ComboBoxEdit cbxCh4;
        private DevExpress.XtraEditors.TextEdit txeGewichtCh4;
        private System.Windows.Forms.Label label14;
        private DevExpress.XtraEditors.ComboBoxEdit cbxCh3;
        private DevExpress.XtraEditors.TextEdit txeGewichtCh3;
        private System.Windows.Forms.Label label15;
        private DevExpress.XtraEditors.ComboBoxEdit cbxCh2;
        private DevExpress.XtraEditors.TextEdit txeGewichtCh2;
        private System.Windows.Forms.Label label16;
        private DevExpress.XtraEditors.ComboBoxEdit cbxCh1;
        private DevExpress.XtraEditors.TextEdit txeGewichtCh1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lblShippingMethod3;
        private System.Windows.Forms.Label lblWeight3;
        private DevExpress.XtraEditors.GroupControl grpEuropa;
        private DevExpress.XtraEditors.ComboBoxEdit cbxEu5;
        private DevExpress.XtraEditors.TextEdit txeGewichtEu5;
        private System.Windows.Forms.Label label20;
        private DevExpress.XtraEditors.ComboBoxEdit cbxEu4;
        private DevExpress.XtraEditors.TextEdit txeGewichtEu4;
        private System.Windows.Forms.Label label21;
        private DevExpress.XtraEditors.ComboBoxEdit cbxEu3;
        private DevExpress.XtraEditors.TextEdit txeGewichtEu3;
        private System.Windows.Forms.Label label22;
        private DevExpress.XtraEditors.ComboBoxEdit cbxEu2;
        private DevExpress.XtraEditors.TextEdit txeGewichtEu2;
        private System.Windows.Forms.Label label23;
        private DevExpress.XtraEditors.ComboBoxEdit cbxEu1;
        private DevExpress.XtraEditors.TextEdit txeGewichtEu1;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label lblShippingMethod4;
        private System.Windows.Forms.Label lblWeight4;
        private DevExpress.XtraEditors.GroupControl grpWelt;
        private DevExpress.XtraEditors.ComboBoxEdit cbxWo5;
        private DevExpress.XtraEditors.TextEdit txeGewichtWo5;
        private System.Windows.Forms.Label label27;
        private DevExpress.XtraEditors.ComboBoxEdit cbxWo4;
        private DevExpress.XtraEditors.TextEdit txeGewichtWo4;
        private System.Windows.Forms.Label label28;
        private DevExpress.XtraEditors.ComboBoxEdit cbxWo3;
        private DevExpress.XtraEditors.TextEdit txeGewichtWo3;
        private System.Windows.Forms.Label label29;
        private DevExpress.XtraEditors.ComboBoxEdit cbxWo2;
        private DevExpress.XtraEditors.TextEdit txeGewichtWo2;
        private System.Windows.Forms.Label label30;
        private DevExpress.XtraEditors.ComboBoxEdit cbxWo1;
        private DevExpress.XtraEditors.TextEdit txeGewichtWo1;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label lblShippingMethod5;
        private System.Windows.Forms.Label lblWeight5;
        private DevExpress.XtraEditors.SimpleButton btnSafe;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton radioGewicht;
        private System.Windows.Forms.RadioButton radioKosten;
        private DevExpress.XtraEditors.GroupControl grpFulfillment;
        private DevExpress.XtraEditors.ComboBoxEdit cbxFul5;
        private DevExpress.XtraEditors.TextEdit txeGewichtFul5;
        private System.Windows.Forms.Label label12;
        private DevExpress.XtraEditors.ComboBoxEdit cbxFul4;
        private DevExpress.XtraEditors.TextEdit txeGewichtFul4;
        private System.Windows.Forms.Label label18;
        private DevExpress.XtraEditors.ComboBoxEdit cbxFul3;
        private DevExpress.XtraEditors.TextEdit txeGewichtFul3;
        private System.Windows.Forms.Label label19;
        private DevExpress.XtraEditors.ComboBoxEdit cbxFul2;
        private DevExpress.XtraEditors.TextEdit txeGewichtFul2;
        private System.Windows.Forms.Label label25;
        private DevExpress.XtraEditors.ComboBoxEdit cbxFul1;
        private DevExpress.XtraEditors.TextEdit txeGewichtFul1;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label lblShippingMethod6;
        private System.Windows.Forms.Label lblWeight6;
    }
}
