namespace Draderel.Controls.MarketSettings
{
    using System.ComponentModel;
    using System.Windows.Forms;

    partial class ReweSettingsPanel
    {
        private System.Windows.Forms.Button btnReset;
        private IContainer components;
        private TextBox txtDeliveryStatementApiId;
        private Label lblDeliveryStatementApiId;
        private Label lblPricingApiId;
        private TextBox txtPricingApiId;
        private TextBox txtLineItemStateInitial;
        private TextBox txtLineItemStateExported;
        private TextBox txtLineItemStateOpen;
        private Label lblLineItemStateInitial;
        private Label lblLineItemStateExported;
        private Label lblLineItemStateOpen;
        private Label lblLineItemStateShipping;
        private Label lblLineItemStateReturnProcessed;
        private TextBox txtLineItemStateShipping;
        private TextBox txtLineItemStateReturnProcessed;
        private ToolTip toolTip1;
        private TextBox txtLineItemStatePicking;
        private Label lblLineItemStatePicking;
        private TextBox txtLineItemStatePicked;
        private Label lblLineItemStatePicked;
        private TextBox txtLineItemStateShipped;
        private Label lblLineItemStateShipped;
        private TextBox txtLineItemStateBackorder;
        private Label lblLineItemStateBackorder;
        private TextBox txtLineItemStatePartnerCancelled;
        private Label lblLineItemStatePartnerCancelled;
        private TextBox txtLineItemStateCustomerCancelled;
        private Label lblLineItemStateCustomerCancelled;
        private TextBox txtLineItemStateFailed;
        private Label lblLineItemStateFailed;
        private TextBox txtLineItemStateReturnDenied;
        private Label lblLineItemStateReturnDenied;
        private TextBox txtLineItemStateUnknownLost;
        private Label lblLineItemStateUnknownLost;
        private TextBox txtLineItemStateReturnInitiated;
        private Label lblLineItemStateReturnInitiated;
        private Label lblAttributToReweAttributMapping;
        private TextBox txbWawiAttribut;
        private Label lblWawiAttribut;
        private Label lblReweAttribut;
        private TextBox txbReweAttribut;
        private TextBox txbAttributToReweMapping;
        private Button btnAddAttributeMapping;
        private TabControl tabControl1;
        private TabPage tabPageAttribute;
        private TabPage tabPageRetoure;
        private TabPage tabPageApiIds;
        private Label lblRetourenGruende;
        private Button btnAddRetoureMapping;
        private TextBox txbWawiRetoure;
        private Label lblReweRetoure;
        private Label lblWawiRetoure;
        private ComboBox cbxReweRetoure;
        private TextBox txbRetoureToReweMapping;
        private TabPage tabPageAllgemein;
        private Label lblFullOrders;
        private Button btnFullOrder;
        private TextBox txtTax19ApiId;
        private Label lblTax19ApiId;
        private TextBox txtTax7ApiId;
        private Label lblTax7ApiId;
        private TextBox txtTax0ApiId;
        private Label lblTax0ApiId;
        private CheckBox cheDisallowWawiInvoiceCreation;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReweSettingsPanel));
            this.btnReset = new System.Windows.Forms.Button();
            this.txtDeliveryStatementApiId = new System.Windows.Forms.TextBox();
            this.lblDeliveryStatementApiId = new System.Windows.Forms.Label();
            this.lblPricingApiId = new System.Windows.Forms.Label();
            this.txtPricingApiId = new System.Windows.Forms.TextBox();
            this.txtLineItemStateInitial = new System.Windows.Forms.TextBox();
            this.txtLineItemStateExported = new System.Windows.Forms.TextBox();
            this.txtLineItemStateOpen = new System.Windows.Forms.TextBox();
            this.lblLineItemStateInitial = new System.Windows.Forms.Label();
            this.lblLineItemStateExported = new System.Windows.Forms.Label();
            this.lblLineItemStateOpen = new System.Windows.Forms.Label();
            this.lblLineItemStateShipping = new System.Windows.Forms.Label();
            this.lblLineItemStateReturnProcessed = new System.Windows.Forms.Label();
            this.txtLineItemStateShipping = new System.Windows.Forms.TextBox();
            this.txtLineItemStateReturnProcessed = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblAttributToReweAttributMapping = new System.Windows.Forms.Label();
            this.lblRetourenGruende = new System.Windows.Forms.Label();
            this.lblFullOrders = new System.Windows.Forms.Label();
            this.txtLineItemStatePicking = new System.Windows.Forms.TextBox();
            this.lblLineItemStatePicking = new System.Windows.Forms.Label();
            this.txtLineItemStatePicked = new System.Windows.Forms.TextBox();
            this.lblLineItemStatePicked = new System.Windows.Forms.Label();
            this.txtLineItemStateShipped = new System.Windows.Forms.TextBox();
            this.lblLineItemStateShipped = new System.Windows.Forms.Label();
            this.txtLineItemStateBackorder = new System.Windows.Forms.TextBox();
            this.lblLineItemStateBackorder = new System.Windows.Forms.Label();
            this.txtLineItemStatePartnerCancelled = new System.Windows.Forms.TextBox();
            this.lblLineItemStatePartnerCancelled = new System.Windows.Forms.Label();
            this.txtLineItemStateCustomerCancelled = new System.Windows.Forms.TextBox();
            this.lblLineItemStateCustomerCancelled = new System.Windows.Forms.Label();
            this.txtLineItemStateFailed = new System.Windows.Forms.TextBox();
            this.lblLineItemStateFailed = new System.Windows.Forms.Label();
            this.txtLineItemStateReturnDenied = new System.Windows.Forms.TextBox();
            this.lblLineItemStateReturnDenied = new System.Windows.Forms.Label();
            this.txtLineItemStateUnknownLost = new System.Windows.Forms.TextBox();
            this.lblLineItemStateUnknownLost = new System.Windows.Forms.Label();
            this.txtLineItemStateReturnInitiated = new System.Windows.Forms.TextBox();
            this.lblLineItemStateReturnInitiated = new System.Windows.Forms.Label();
            this.txbWawiAttribut = new System.Windows.Forms.TextBox();
            this.lblWawiAttribut = new System.Windows.Forms.Label();
            this.lblReweAttribut = new System.Windows.Forms.Label();
            this.txbReweAttribut = new System.Windows.Forms.TextBox();
            this.txbAttributToReweMapping = new System.Windows.Forms.TextBox();
            this.btnAddAttributeMapping = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageAllgemein = new System.Windows.Forms.TabPage();
            this.btnFullOrder = new System.Windows.Forms.Button();
            this.tabPageAttribute = new System.Windows.Forms.TabPage();
            this.tabPageRetoure = new System.Windows.Forms.TabPage();
            this.txbRetoureToReweMapping = new System.Windows.Forms.TextBox();
            this.cbxReweRetoure = new System.Windows.Forms.ComboBox();
            this.txbWawiRetoure = new System.Windows.Forms.TextBox();
            this.lblReweRetoure = new System.Windows.Forms.Label();
            this.lblWawiRetoure = new System.Windows.Forms.Label();
            this.btnAddRetoureMapping = new System.Windows.Forms.Button();
            this.tabPageApiIds = new System.Windows.Forms.TabPage();
            this.txtTax19ApiId = new System.Windows.Forms.TextBox();
            this.lblTax19ApiId = new System.Windows.Forms.Label();
            this.txtTax7ApiId = new System.Windows.Forms.TextBox();
            this.lblTax7ApiId = new System.Windows.Forms.Label();
            this.txtTax0ApiId = new System.Windows.Forms.TextBox();
            this.lblTax0ApiId = new System.Windows.Forms.Label();
            this.cheDisallowWawiInvoiceCreation = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabPageAllgemein.SuspendLayout();
            this.tabPageAttribute.SuspendLayout();
            this.tabPageRetoure.SuspendLayout();
            this.tabPageApiIds.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(6, 6);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(140, 23);
            this.btnReset.TabIndex = 0;
            this.btnReset.Text = "Api Werte zurücksetzen";
            this.toolTip1.SetToolTip(this.btnReset, "Hiermit werden die Werte zurückgesetzt, und beim nächsten mal von der Rewe-Api e" +
                    "rneut geladen.");
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // txtDeliveryStatementApiId
            // 
            this.txtDeliveryStatementApiId.BackColor = System.Drawing.SystemColors.Info;
            this.txtDeliveryStatementApiId.Location = new System.Drawing.Point(188, 34);
            this.txtDeliveryStatementApiId.Name = "txtDeliveryStatementApiId";
            this.txtDeliveryStatementApiId.ReadOnly = true;
            this.txtDeliveryStatementApiId.Size = new System.Drawing.Size(212, 20);
            this.txtDeliveryStatementApiId.TabIndex = 1;
            // 
            // lblDeliveryStatementApiId
            // 
            this.lblDeliveryStatementApiId.AutoSize = true;
            this.lblDeliveryStatementApiId.Location = new System.Drawing.Point(11, 37);
            this.lblDeliveryStatementApiId.Name = "lblDeliveryStatementApiId";
            this.lblDeliveryStatementApiId.Size = new System.Drawing.Size(117, 13);
            this.lblDeliveryStatementApiId.TabIndex = 2;
            this.lblDeliveryStatementApiId.Text = "DeliveryStatementApiId";
            // 
            // lblPricingApiId
            // 
            this.lblPricingApiId.AutoSize = true;
            this.lblPricingApiId.Location = new System.Drawing.Point(11, 63);
            this.lblPricingApiId.Name = "lblPricingApiId";
            this.lblPricingApiId.Size = new System.Drawing.Size(63, 13);
            this.lblPricingApiId.TabIndex = 3;
            this.lblPricingApiId.Text = "PricingApiId";
            // 
            // txtPricingApiId
            // 
            this.txtPricingApiId.BackColor = System.Drawing.SystemColors.Info;
            this.txtPricingApiId.Location = new System.Drawing.Point(188, 60);
            this.txtPricingApiId.Name = "txtPricingApiId";
            this.txtPricingApiId.ReadOnly = true;
            this.txtPricingApiId.Size = new System.Drawing.Size(212, 20);
            this.txtPricingApiId.TabIndex = 4;
            // 
            // txtLineItemStateInitial
            // 
            this.txtLineItemStateInitial.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStateInitial.Location = new System.Drawing.Point(188, 86);
            this.txtLineItemStateInitial.Name = "txtLineItemStateInitial";
            this.txtLineItemStateInitial.ReadOnly = true;
            this.txtLineItemStateInitial.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStateInitial.TabIndex = 5;
            // 
            // txtLineItemStateExported
            // 
            this.txtLineItemStateExported.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStateExported.Location = new System.Drawing.Point(188, 112);
            this.txtLineItemStateExported.Name = "txtLineItemStateExported";
            this.txtLineItemStateExported.ReadOnly = true;
            this.txtLineItemStateExported.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStateExported.TabIndex = 6;
            // 
            // txtLineItemStateOpen
            // 
            this.txtLineItemStateOpen.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStateOpen.Location = new System.Drawing.Point(188, 138);
            this.txtLineItemStateOpen.Name = "txtLineItemStateOpen";
            this.txtLineItemStateOpen.ReadOnly = true;
            this.txtLineItemStateOpen.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStateOpen.TabIndex = 7;
            // 
            // lblLineItemStateInitial
            // 
            this.lblLineItemStateInitial.AutoSize = true;
            this.lblLineItemStateInitial.Location = new System.Drawing.Point(11, 89);
            this.lblLineItemStateInitial.Name = "lblLineItemStateInitial";
            this.lblLineItemStateInitial.Size = new System.Drawing.Size(96, 13);
            this.lblLineItemStateInitial.TabIndex = 8;
            this.lblLineItemStateInitial.Text = "LineItemStateInitial";
            // 
            // lblLineItemStateExported
            // 
            this.lblLineItemStateExported.AutoSize = true;
            this.lblLineItemStateExported.Location = new System.Drawing.Point(11, 115);
            this.lblLineItemStateExported.Name = "lblLineItemStateExported";
            this.lblLineItemStateExported.Size = new System.Drawing.Size(114, 13);
            this.lblLineItemStateExported.TabIndex = 9;
            this.lblLineItemStateExported.Text = "LineItemStateExported";
            // 
            // lblLineItemStateOpen
            // 
            this.lblLineItemStateOpen.AutoSize = true;
            this.lblLineItemStateOpen.Location = new System.Drawing.Point(11, 141);
            this.lblLineItemStateOpen.Name = "lblLineItemStateOpen";
            this.lblLineItemStateOpen.Size = new System.Drawing.Size(98, 13);
            this.lblLineItemStateOpen.TabIndex = 10;
            this.lblLineItemStateOpen.Text = "LineItemStateOpen";
            // 
            // lblLineItemStateShipping
            // 
            this.lblLineItemStateShipping.AutoSize = true;
            this.lblLineItemStateShipping.Location = new System.Drawing.Point(11, 167);
            this.lblLineItemStateShipping.Name = "lblLineItemStateShipping";
            this.lblLineItemStateShipping.Size = new System.Drawing.Size(113, 13);
            this.lblLineItemStateShipping.TabIndex = 11;
            this.lblLineItemStateShipping.Text = "LineItemStateShipping";
            // 
            // lblLineItemStateReturnProcessed
            // 
            this.lblLineItemStateReturnProcessed.AutoSize = true;
            this.lblLineItemStateReturnProcessed.Location = new System.Drawing.Point(11, 193);
            this.lblLineItemStateReturnProcessed.Name = "lblLineItemStateReturnProcessed";
            this.lblLineItemStateReturnProcessed.Size = new System.Drawing.Size(154, 13);
            this.lblLineItemStateReturnProcessed.TabIndex = 12;
            this.lblLineItemStateReturnProcessed.Text = "LineItemStateReturnProcessed";
            // 
            // txtLineItemStateShipping
            // 
            this.txtLineItemStateShipping.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStateShipping.Location = new System.Drawing.Point(188, 164);
            this.txtLineItemStateShipping.Name = "txtLineItemStateShipping";
            this.txtLineItemStateShipping.ReadOnly = true;
            this.txtLineItemStateShipping.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStateShipping.TabIndex = 14;
            // 
            // txtLineItemStateReturnProcessed
            // 
            this.txtLineItemStateReturnProcessed.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStateReturnProcessed.Location = new System.Drawing.Point(188, 190);
            this.txtLineItemStateReturnProcessed.Name = "txtLineItemStateReturnProcessed";
            this.txtLineItemStateReturnProcessed.ReadOnly = true;
            this.txtLineItemStateReturnProcessed.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStateReturnProcessed.TabIndex = 15;
            // 
            // lblAttributToReweAttributMapping
            // 
            this.lblAttributToReweAttributMapping.AutoSize = true;
            this.lblAttributToReweAttributMapping.Location = new System.Drawing.Point(6, 11);
            this.lblAttributToReweAttributMapping.Name = "lblAttributToReweAttributMapping";
            this.lblAttributToReweAttributMapping.Size = new System.Drawing.Size(211, 13);
            this.lblAttributToReweAttributMapping.TabIndex = 36;
            this.lblAttributToReweAttributMapping.Text = "Wawi-Attribute zu Rewe-Attributen Mappen";
            this.toolTip1.SetToolTip(this.lblAttributToReweAttributMapping, "Hier können Sie in der Wawi abweichende Bezeichner der Attribute für Rewe individ" +
                    "uell anpassen.\r\nDabei muss das Attribut auch für diesen Shop freigeschaltet sei" +
                    "n.\r\n");
            // 
            // lblRetourenGruende
            // 
            this.lblRetourenGruende.AutoSize = true;
            this.lblRetourenGruende.Location = new System.Drawing.Point(6, 11);
            this.lblRetourenGruende.Name = "lblRetourenGruende";
            this.lblRetourenGruende.Size = new System.Drawing.Size(206, 13);
            this.lblRetourenGruende.TabIndex = 37;
            this.lblRetourenGruende.Text = "Wawi-Retouren-Gründe zu Rewe Mappen\r\n";
            this.toolTip1.SetToolTip(this.lblRetourenGruende, "Hier können Sie in der Wawi abweichende Bezeichner der Retourengründe für Rewe i" +
                    "ndividuell anpassen.\r\n");
            // 
            // lblFullOrders
            // 
            this.lblFullOrders.AutoSize = true;
            this.lblFullOrders.Location = new System.Drawing.Point(16, 20);
            this.lblFullOrders.Name = "lblFullOrders";
            this.lblFullOrders.Size = new System.Drawing.Size(162, 13);
            this.lblFullOrders.TabIndex = 1;
            this.lblFullOrders.Text = "Alle Bestellungen erneut abholen";
            this.toolTip1.SetToolTip(this.lblFullOrders, resources.GetString("lblFullOrders.ToolTip"));
            // 
            // txtLineItemStatePicking
            // 
            this.txtLineItemStatePicking.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStatePicking.Location = new System.Drawing.Point(188, 216);
            this.txtLineItemStatePicking.Name = "txtLineItemStatePicking";
            this.txtLineItemStatePicking.ReadOnly = true;
            this.txtLineItemStatePicking.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStatePicking.TabIndex = 17;
            // 
            // lblLineItemStatePicking
            // 
            this.lblLineItemStatePicking.AutoSize = true;
            this.lblLineItemStatePicking.Location = new System.Drawing.Point(11, 219);
            this.lblLineItemStatePicking.Name = "lblLineItemStatePicking";
            this.lblLineItemStatePicking.Size = new System.Drawing.Size(107, 13);
            this.lblLineItemStatePicking.TabIndex = 16;
            this.lblLineItemStatePicking.Text = "LineItemStatePicking";
            // 
            // txtLineItemStatePicked
            // 
            this.txtLineItemStatePicked.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStatePicked.Location = new System.Drawing.Point(188, 242);
            this.txtLineItemStatePicked.Name = "txtLineItemStatePicked";
            this.txtLineItemStatePicked.ReadOnly = true;
            this.txtLineItemStatePicked.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStatePicked.TabIndex = 19;
            // 
            // lblLineItemStatePicked
            // 
            this.lblLineItemStatePicked.AutoSize = true;
            this.lblLineItemStatePicked.Location = new System.Drawing.Point(11, 245);
            this.lblLineItemStatePicked.Name = "lblLineItemStatePicked";
            this.lblLineItemStatePicked.Size = new System.Drawing.Size(105, 13);
            this.lblLineItemStatePicked.TabIndex = 18;
            this.lblLineItemStatePicked.Text = "LineItemStatePicked";
            // 
            // txtLineItemStateShipped
            // 
            this.txtLineItemStateShipped.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStateShipped.Location = new System.Drawing.Point(188, 268);
            this.txtLineItemStateShipped.Name = "txtLineItemStateShipped";
            this.txtLineItemStateShipped.ReadOnly = true;
            this.txtLineItemStateShipped.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStateShipped.TabIndex = 21;
            // 
            // lblLineItemStateShipped
            // 
            this.lblLineItemStateShipped.AutoSize = true;
            this.lblLineItemStateShipped.Location = new System.Drawing.Point(11, 271);
            this.lblLineItemStateShipped.Name = "lblLineItemStateShipped";
            this.lblLineItemStateShipped.Size = new System.Drawing.Size(111, 13);
            this.lblLineItemStateShipped.TabIndex = 20;
            this.lblLineItemStateShipped.Text = "LineItemStateShipped";
            // 
            // txtLineItemStateBackorder
            // 
            this.txtLineItemStateBackorder.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStateBackorder.Location = new System.Drawing.Point(188, 294);
            this.txtLineItemStateBackorder.Name = "txtLineItemStateBackorder";
            this.txtLineItemStateBackorder.ReadOnly = true;
            this.txtLineItemStateBackorder.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStateBackorder.TabIndex = 23;
            // 
            // lblLineItemStateBackorder
            // 
            this.lblLineItemStateBackorder.AutoSize = true;
            this.lblLineItemStateBackorder.Location = new System.Drawing.Point(11, 297);
            this.lblLineItemStateBackorder.Name = "lblLineItemStateBackorder";
            this.lblLineItemStateBackorder.Size = new System.Drawing.Size(121, 13);
            this.lblLineItemStateBackorder.TabIndex = 22;
            this.lblLineItemStateBackorder.Text = "LineItemStateBackorder";
            // 
            // txtLineItemStatePartnerCancelled
            // 
            this.txtLineItemStatePartnerCancelled.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStatePartnerCancelled.Location = new System.Drawing.Point(188, 320);
            this.txtLineItemStatePartnerCancelled.Name = "txtLineItemStatePartnerCancelled";
            this.txtLineItemStatePartnerCancelled.ReadOnly = true;
            this.txtLineItemStatePartnerCancelled.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStatePartnerCancelled.TabIndex = 25;
            // 
            // lblLineItemStatePartnerCancelled
            // 
            this.lblLineItemStatePartnerCancelled.AutoSize = true;
            this.lblLineItemStatePartnerCancelled.Location = new System.Drawing.Point(11, 323);
            this.lblLineItemStatePartnerCancelled.Name = "lblLineItemStatePartnerCancelled";
            this.lblLineItemStatePartnerCancelled.Size = new System.Drawing.Size(153, 13);
            this.lblLineItemStatePartnerCancelled.TabIndex = 24;
            this.lblLineItemStatePartnerCancelled.Text = "LineItemStatePartnerCancelled";
            // 
            // txtLineItemStateCustomerCancelled
            // 
            this.txtLineItemStateCustomerCancelled.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStateCustomerCancelled.Location = new System.Drawing.Point(188, 346);
            this.txtLineItemStateCustomerCancelled.Name = "txtLineItemStateCustomerCancelled";
            this.txtLineItemStateCustomerCancelled.ReadOnly = true;
            this.txtLineItemStateCustomerCancelled.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStateCustomerCancelled.TabIndex = 27;
            // 
            // lblLineItemStateCustomerCancelled
            // 
            this.lblLineItemStateCustomerCancelled.AutoSize = true;
            this.lblLineItemStateCustomerCancelled.Location = new System.Drawing.Point(11, 349);
            this.lblLineItemStateCustomerCancelled.Name = "lblLineItemStateCustomerCancelled";
            this.lblLineItemStateCustomerCancelled.Size = new System.Drawing.Size(163, 13);
            this.lblLineItemStateCustomerCancelled.TabIndex = 26;
            this.lblLineItemStateCustomerCancelled.Text = "LineItemStateCustomerCancelled";
            // 
            // txtLineItemStateFailed
            // 
            this.txtLineItemStateFailed.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStateFailed.Location = new System.Drawing.Point(188, 372);
            this.txtLineItemStateFailed.Name = "txtLineItemStateFailed";
            this.txtLineItemStateFailed.ReadOnly = true;
            this.txtLineItemStateFailed.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStateFailed.TabIndex = 29;
            // 
            // lblLineItemStateFailed
            // 
            this.lblLineItemStateFailed.AutoSize = true;
            this.lblLineItemStateFailed.Location = new System.Drawing.Point(11, 375);
            this.lblLineItemStateFailed.Name = "lblLineItemStateFailed";
            this.lblLineItemStateFailed.Size = new System.Drawing.Size(100, 13);
            this.lblLineItemStateFailed.TabIndex = 28;
            this.lblLineItemStateFailed.Text = "LineItemStateFailed";
            // 
            // txtLineItemStateReturnDenied
            // 
            this.txtLineItemStateReturnDenied.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStateReturnDenied.Location = new System.Drawing.Point(188, 398);
            this.txtLineItemStateReturnDenied.Name = "txtLineItemStateReturnDenied";
            this.txtLineItemStateReturnDenied.ReadOnly = true;
            this.txtLineItemStateReturnDenied.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStateReturnDenied.TabIndex = 31;
            // 
            // lblLineItemStateReturnDenied
            // 
            this.lblLineItemStateReturnDenied.AutoSize = true;
            this.lblLineItemStateReturnDenied.Location = new System.Drawing.Point(11, 401);
            this.lblLineItemStateReturnDenied.Name = "lblLineItemStateReturnDenied";
            this.lblLineItemStateReturnDenied.Size = new System.Drawing.Size(138, 13);
            this.lblLineItemStateReturnDenied.TabIndex = 30;
            this.lblLineItemStateReturnDenied.Text = "LineItemStateReturnDenied";
            // 
            // txtLineItemStateUnknownLost
            // 
            this.txtLineItemStateUnknownLost.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStateUnknownLost.Location = new System.Drawing.Point(188, 424);
            this.txtLineItemStateUnknownLost.Name = "txtLineItemStateUnknownLost";
            this.txtLineItemStateUnknownLost.ReadOnly = true;
            this.txtLineItemStateUnknownLost.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStateUnknownLost.TabIndex = 33;
            // 
            // lblLineItemStateUnknownLost
            // 
            this.lblLineItemStateUnknownLost.AutoSize = true;
            this.lblLineItemStateUnknownLost.Location = new System.Drawing.Point(11, 427);
            this.lblLineItemStateUnknownLost.Name = "lblLineItemStateUnknownLost";
            this.lblLineItemStateUnknownLost.Size = new System.Drawing.Size(138, 13);
            this.lblLineItemStateUnknownLost.TabIndex = 32;
            this.lblLineItemStateUnknownLost.Text = "LineItemStateUnknownLost";
            // 
            // txtLineItemStateReturnInitiated
            // 
            this.txtLineItemStateReturnInitiated.BackColor = System.Drawing.SystemColors.Info;
            this.txtLineItemStateReturnInitiated.Location = new System.Drawing.Point(188, 450);
            this.txtLineItemStateReturnInitiated.Name = "txtLineItemStateReturnInitiated";
            this.txtLineItemStateReturnInitiated.ReadOnly = true;
            this.txtLineItemStateReturnInitiated.Size = new System.Drawing.Size(212, 20);
            this.txtLineItemStateReturnInitiated.TabIndex = 35;
            // 
            // lblLineItemStateReturnInitiated
            // 
            this.lblLineItemStateReturnInitiated.AutoSize = true;
            this.lblLineItemStateReturnInitiated.Location = new System.Drawing.Point(11, 453);
            this.lblLineItemStateReturnInitiated.Name = "lblLineItemStateReturnInitiated";
            this.lblLineItemStateReturnInitiated.Size = new System.Drawing.Size(141, 13);
            this.lblLineItemStateReturnInitiated.TabIndex = 34;
            this.lblLineItemStateReturnInitiated.Text = "LineItemStateReturnInitiated";
            // 
            // txbWawiAttribut
            // 
            this.txbWawiAttribut.Location = new System.Drawing.Point(82, 34);
            this.txbWawiAttribut.Name = "txbWawiAttribut";
            this.txbWawiAttribut.Size = new System.Drawing.Size(115, 20);
            this.txbWawiAttribut.TabIndex = 37;
            // 
            // lblWawiAttribut
            // 
            this.lblWawiAttribut.AutoSize = true;
            this.lblWawiAttribut.Location = new System.Drawing.Point(6, 37);
            this.lblWawiAttribut.Name = "lblWawiAttribut";
            this.lblWawiAttribut.Size = new System.Drawing.Size(70, 13);
            this.lblWawiAttribut.TabIndex = 38;
            this.lblWawiAttribut.Text = "Wawi-Attribut";
            // 
            // lblReweAttribut
            // 
            this.lblReweAttribut.AutoSize = true;
            this.lblReweAttribut.Location = new System.Drawing.Point(209, 37);
            this.lblReweAttribut.Name = "lblReweAttribut";
            this.lblReweAttribut.Size = new System.Drawing.Size(86, 13);
            this.lblReweAttribut.TabIndex = 40;
            this.lblReweAttribut.Text = "--> Rewe-Attribut";
            // 
            // txbReweAttribut
            // 
            this.txbReweAttribut.Location = new System.Drawing.Point(303, 34);
            this.txbReweAttribut.Name = "txbReweAttribut";
            this.txbReweAttribut.Size = new System.Drawing.Size(115, 20);
            this.txbReweAttribut.TabIndex = 39;
            // 
            // txbAttributToReweMapping
            // 
            this.txbAttributToReweMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txbAttributToReweMapping.Location = new System.Drawing.Point(9, 60);
            this.txbAttributToReweMapping.Multiline = true;
            this.txbAttributToReweMapping.Name = "txbAttributToReweMapping";
            this.txbAttributToReweMapping.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txbAttributToReweMapping.Size = new System.Drawing.Size(409, 242);
            this.txbAttributToReweMapping.TabIndex = 41;
            // 
            // btnAddAttributeMapping
            // 
            this.btnAddAttributeMapping.Location = new System.Drawing.Point(248, 6);
            this.btnAddAttributeMapping.Name = "btnAddAttributeMapping";
            this.btnAddAttributeMapping.Size = new System.Drawing.Size(170, 23);
            this.btnAddAttributeMapping.TabIndex = 42;
            this.btnAddAttributeMapping.Text = "Attribut-Mapping hinzufügen";
            this.btnAddAttributeMapping.UseVisualStyleBackColor = true;
            this.btnAddAttributeMapping.Click += new System.EventHandler(this.btnAddAttributeMapping_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageAllgemein);
            this.tabControl1.Controls.Add(this.tabPageAttribute);
            this.tabControl1.Controls.Add(this.tabPageRetoure);
            this.tabControl1.Controls.Add(this.tabPageApiIds);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(438, 393);
            this.tabControl1.TabIndex = 45;
            // 
            // tabPageAllgemein
            // 
            this.tabPageAllgemein.Controls.Add(this.cheDisallowWawiInvoiceCreation);
            this.tabPageAllgemein.Controls.Add(this.lblFullOrders);
            this.tabPageAllgemein.Controls.Add(this.btnFullOrder);
            this.tabPageAllgemein.Location = new System.Drawing.Point(4, 22);
            this.tabPageAllgemein.Name = "tabPageAllgemein";
            this.tabPageAllgemein.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAllgemein.Size = new System.Drawing.Size(430, 367);
            this.tabPageAllgemein.TabIndex = 3;
            this.tabPageAllgemein.Text = "Allgemein";
            this.tabPageAllgemein.UseVisualStyleBackColor = true;
            // 
            // btnFullOrder
            // 
            this.btnFullOrder.Location = new System.Drawing.Point(210, 15);
            this.btnFullOrder.Name = "btnFullOrder";
            this.btnFullOrder.Size = new System.Drawing.Size(114, 23);
            this.btnFullOrder.TabIndex = 0;
            this.btnFullOrder.Text = "Alle Bestllungen";
            this.btnFullOrder.UseVisualStyleBackColor = true;
            this.btnFullOrder.Click += new System.EventHandler(this.btnFullOrder_Click);
            // 
            // tabPageAttribute
            // 
            this.tabPageAttribute.Controls.Add(this.lblAttributToReweAttributMapping);
            this.tabPageAttribute.Controls.Add(this.btnAddAttributeMapping);
            this.tabPageAttribute.Controls.Add(this.txbReweAttribut);
            this.tabPageAttribute.Controls.Add(this.txbWawiAttribut);
            this.tabPageAttribute.Controls.Add(this.lblReweAttribut);
            this.tabPageAttribute.Controls.Add(this.txbAttributToReweMapping);
            this.tabPageAttribute.Controls.Add(this.lblWawiAttribut);
            this.tabPageAttribute.Location = new System.Drawing.Point(4, 22);
            this.tabPageAttribute.Name = "tabPageAttribute";
            this.tabPageAttribute.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAttribute.Size = new System.Drawing.Size(430, 367);
            this.tabPageAttribute.TabIndex = 0;
            this.tabPageAttribute.Text = "Attribute";
            this.tabPageAttribute.UseVisualStyleBackColor = true;
            // 
            // tabPageRetoure
            // 
            this.tabPageRetoure.Controls.Add(this.txbRetoureToReweMapping);
            this.tabPageRetoure.Controls.Add(this.cbxReweRetoure);
            this.tabPageRetoure.Controls.Add(this.txbWawiRetoure);
            this.tabPageRetoure.Controls.Add(this.lblReweRetoure);
            this.tabPageRetoure.Controls.Add(this.lblWawiRetoure);
            this.tabPageRetoure.Controls.Add(this.btnAddRetoureMapping);
            this.tabPageRetoure.Controls.Add(this.lblRetourenGruende);
            this.tabPageRetoure.Location = new System.Drawing.Point(4, 22);
            this.tabPageRetoure.Name = "tabPageRetoure";
            this.tabPageRetoure.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRetoure.Size = new System.Drawing.Size(430, 367);
            this.tabPageRetoure.TabIndex = 1;
            this.tabPageRetoure.Text = "Retoure";
            this.tabPageRetoure.UseVisualStyleBackColor = true;
            // 
            // txbRetoureToReweMapping
            // 
            this.txbRetoureToReweMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txbRetoureToReweMapping.Location = new System.Drawing.Point(9, 60);
            this.txbRetoureToReweMapping.Multiline = true;
            this.txbRetoureToReweMapping.Name = "txbRetoureToReweMapping";
            this.txbRetoureToReweMapping.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txbRetoureToReweMapping.Size = new System.Drawing.Size(415, 304);
            this.txbRetoureToReweMapping.TabIndex = 49;
            // 
            // cbxReweRetoure
            // 
            this.cbxReweRetoure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxReweRetoure.DropDownWidth = 260;
            this.cbxReweRetoure.FormattingEnabled = true;
            this.cbxReweRetoure.Items.AddRange(new object[] {
            ">> Bitte auswählen <<",
            "01 - Artikel anders als beschrieben",
            "02 - Artikel anders als abgebildet",
            "03 - Artikel / Qualität anders als erwartet",
            "04 - Artikel passt nicht",
            "05 - Artikel defekt",
            "06 - Falscher Artikel geliefert",
            "07 - Artikel / Material / Farbe gefällt nicht",
            "08 - Mehrere Varianten zur Auswahl bestellt",
            "11 - Lieferung zu spät",
            "12 - Lieferung unvollständig",
            "51 - Annahme verweigert",
            "52 - Empfänger nicht gefunden",
            "53 - Paket wurde nicht abgeholt",
            "54 - Lieferadresse falsch",
            "99 - Sonstiges"});
            this.cbxReweRetoure.Location = new System.Drawing.Point(303, 34);
            this.cbxReweRetoure.Name = "cbxReweRetoure";
            this.cbxReweRetoure.Size = new System.Drawing.Size(115, 21);
            this.cbxReweRetoure.TabIndex = 48;
            // 
            // txbWawiRetoure
            // 
            this.txbWawiRetoure.Location = new System.Drawing.Point(82, 34);
            this.txbWawiRetoure.Name = "txbWawiRetoure";
            this.txbWawiRetoure.Size = new System.Drawing.Size(115, 20);
            this.txbWawiRetoure.TabIndex = 44;
            // 
            // lblReweRetoure
            // 
            this.lblReweRetoure.AutoSize = true;
            this.lblReweRetoure.Location = new System.Drawing.Point(205, 37);
            this.lblReweRetoure.Name = "lblReweRetoure";
            this.lblReweRetoure.Size = new System.Drawing.Size(91, 13);
            this.lblReweRetoure.TabIndex = 47;
            this.lblReweRetoure.Text = "--> Rewe-Retoure";
            // 
            // lblWawiRetoure
            // 
            this.lblWawiRetoure.AutoSize = true;
            this.lblWawiRetoure.Location = new System.Drawing.Point(6, 37);
            this.lblWawiRetoure.Name = "lblWawiRetoure";
            this.lblWawiRetoure.Size = new System.Drawing.Size(75, 13);
            this.lblWawiRetoure.TabIndex = 45;
            this.lblWawiRetoure.Text = "Wawi-Retoure";
            // 
            // btnAddRetoureMapping
            // 
            this.btnAddRetoureMapping.Location = new System.Drawing.Point(248, 6);
            this.btnAddRetoureMapping.Name = "btnAddRetoureMapping";
            this.btnAddRetoureMapping.Size = new System.Drawing.Size(170, 23);
            this.btnAddRetoureMapping.TabIndex = 43;
            this.btnAddRetoureMapping.Text = "Retouren-Mapping hinzufügen";
            this.btnAddRetoureMapping.UseVisualStyleBackColor = true;
            this.btnAddRetoureMapping.Click += new System.EventHandler(this.btnAddRetoureMapping_Click);
            // 
            // tabPageApiIds
            // 
            this.tabPageApiIds.AutoScroll = true;
            this.tabPageApiIds.Controls.Add(this.txtTax19ApiId);
            this.tabPageApiIds.Controls.Add(this.lblTax19ApiId);
            this.tabPageApiIds.Controls.Add(this.txtTax7ApiId);
            this.tabPageApiIds.Controls.Add(this.lblTax7ApiId);
            this.tabPageApiIds.Controls.Add(this.txtTax0ApiId);
            this.tabPageApiIds.Controls.Add(this.lblTax0ApiId);
            this.tabPageApiIds.Controls.Add(this.lblDeliveryStatementApiId);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStateReturnInitiated);
            this.tabPageApiIds.Controls.Add(this.btnReset);
            this.tabPageApiIds.Controls.Add(this.txtDeliveryStatementApiId);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStatePicked);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStateReturnInitiated);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStatePicked);
            this.tabPageApiIds.Controls.Add(this.lblPricingApiId);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStateShipped);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStateUnknownLost);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStatePicking);
            this.tabPageApiIds.Controls.Add(this.txtPricingApiId);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStateShipped);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStateUnknownLost);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStatePicking);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStateInitial);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStateBackorder);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStateReturnDenied);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStateReturnProcessed);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStateExported);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStateBackorder);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStateReturnDenied);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStateShipping);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStateOpen);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStatePartnerCancelled);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStateFailed);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStateReturnProcessed);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStateInitial);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStatePartnerCancelled);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStateFailed);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStateShipping);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStateExported);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStateCustomerCancelled);
            this.tabPageApiIds.Controls.Add(this.txtLineItemStateCustomerCancelled);
            this.tabPageApiIds.Controls.Add(this.lblLineItemStateOpen);
            this.tabPageApiIds.Location = new System.Drawing.Point(4, 22);
            this.tabPageApiIds.Name = "tabPageApiIds";
            this.tabPageApiIds.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageApiIds.Size = new System.Drawing.Size(430, 367);
            this.tabPageApiIds.TabIndex = 2;
            this.tabPageApiIds.Text = "Api-Ids";
            this.tabPageApiIds.UseVisualStyleBackColor = true;
            // 
            // txtTax19ApiId
            // 
            this.txtTax19ApiId.BackColor = System.Drawing.SystemColors.Info;
            this.txtTax19ApiId.Location = new System.Drawing.Point(188, 528);
            this.txtTax19ApiId.Name = "txtTax19ApiId";
            this.txtTax19ApiId.ReadOnly = true;
            this.txtTax19ApiId.Size = new System.Drawing.Size(212, 20);
            this.txtTax19ApiId.TabIndex = 41;
            // 
            // lblTax19ApiId
            // 
            this.lblTax19ApiId.AutoSize = true;
            this.lblTax19ApiId.Location = new System.Drawing.Point(11, 531);
            this.lblTax19ApiId.Name = "lblTax19ApiId";
            this.lblTax19ApiId.Size = new System.Drawing.Size(61, 13);
            this.lblTax19ApiId.TabIndex = 40;
            this.lblTax19ApiId.Text = "Tax19ApiId";
            // 
            // txtTax7ApiId
            // 
            this.txtTax7ApiId.BackColor = System.Drawing.SystemColors.Info;
            this.txtTax7ApiId.Location = new System.Drawing.Point(188, 502);
            this.txtTax7ApiId.Name = "txtTax7ApiId";
            this.txtTax7ApiId.ReadOnly = true;
            this.txtTax7ApiId.Size = new System.Drawing.Size(212, 20);
            this.txtTax7ApiId.TabIndex = 39;
            // 
            // lblTax7ApiId
            // 
            this.lblTax7ApiId.AutoSize = true;
            this.lblTax7ApiId.Location = new System.Drawing.Point(11, 505);
            this.lblTax7ApiId.Name = "lblTax7ApiId";
            this.lblTax7ApiId.Size = new System.Drawing.Size(55, 13);
            this.lblTax7ApiId.TabIndex = 38;
            this.lblTax7ApiId.Text = "Tax7ApiId";
            // 
            // txtTax0ApiId
            // 
            this.txtTax0ApiId.BackColor = System.Drawing.SystemColors.Info;
            this.txtTax0ApiId.Location = new System.Drawing.Point(188, 476);
            this.txtTax0ApiId.Name = "txtTax0ApiId";
            this.txtTax0ApiId.ReadOnly = true;
            this.txtTax0ApiId.Size = new System.Drawing.Size(212, 20);
            this.txtTax0ApiId.TabIndex = 37;
            // 
            // lblTax0ApiId
            // 
            this.lblTax0ApiId.AutoSize = true;
            this.lblTax0ApiId.Location = new System.Drawing.Point(11, 479);
            this.lblTax0ApiId.Name = "lblTax0ApiId";
            this.lblTax0ApiId.Size = new System.Drawing.Size(55, 13);
            this.lblTax0ApiId.TabIndex = 36;
            this.lblTax0ApiId.Text = "Tax0ApiId";
            // 
            // cheDisallowWawiInvoiceCreation
            // 
            this.cheDisallowWawiInvoiceCreation.AutoSize = true;
            this.cheDisallowWawiInvoiceCreation.Location = new System.Drawing.Point(19, 54);
            this.cheDisallowWawiInvoiceCreation.Name = "cheDisallowWawiInvoiceCreation";
            this.cheDisallowWawiInvoiceCreation.Size = new System.Drawing.Size(226, 17);
            this.cheDisallowWawiInvoiceCreation.TabIndex = 3;
            this.cheDisallowWawiInvoiceCreation.Text = "Verhindere Rechnungserzeugung in Wawi";
            this.cheDisallowWawiInvoiceCreation.UseVisualStyleBackColor = true;
            // 
            // ReweSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "ReweSettingsPanel";
            this.Size = new System.Drawing.Size(438, 393);
            this.tabControl1.ResumeLayout(false);
            this.tabPageAllgemein.ResumeLayout(false);
            this.tabPageAllgemein.PerformLayout();
            this.tabPageAttribute.ResumeLayout(false);
            this.tabPageAttribute.PerformLayout();
            this.tabPageRetoure.ResumeLayout(false);
            this.tabPageRetoure.PerformLayout();
            this.tabPageApiIds.ResumeLayout(false);
            this.tabPageApiIds.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
