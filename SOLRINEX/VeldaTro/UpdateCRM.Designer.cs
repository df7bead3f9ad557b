namespace SOLRINEX.VeldaTro
{
    partial class UpdateCRM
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabUpdCRM = new System.Windows.Forms.TabControl();
            this.tabDeal = new System.Windows.Forms.TabPage();
            this.gbDealStatus = new System.Windows.Forms.GroupBox();
            this.rbLost = new System.Windows.Forms.RadioButton();
            this.rbWon = new System.Windows.Forms.RadioButton();
            this.rbOpen = new System.Windows.Forms.RadioButton();
            this.btnCopyName = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkAltCurrency = new System.Windows.Forms.CheckBox();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.txtDealValue = new System.Windows.Forms.TextBox();
            this.lblQuoteTotal = new System.Windows.Forms.Label();
            this.txtQuoteTotal = new System.Windows.Forms.TextBox();
            this.btnSetDealValue = new System.Windows.Forms.Button();
            this.lblDealValue = new System.Windows.Forms.Label();
            this.lblLoadingDeals = new System.Windows.Forms.Label();
            this.btnSaveDeal = new System.Windows.Forms.Button();
            this.cmbDealTitle = new System.Windows.Forms.ComboBox();
            this.btnChangeDeal = new System.Windows.Forms.Button();
            this.dteCloseDate = new System.Windows.Forms.DateTimePicker();
            this.lblCloseDate = new System.Windows.Forms.Label();
            this.cmbProbability = new System.Windows.Forms.ComboBox();
            this.lblProbability = new System.Windows.Forms.Label();
            this.lblLoadingStages = new System.Windows.Forms.Label();
            this.lblLoadingPipelines = new System.Windows.Forms.Label();
            this.txtDealTitle = new System.Windows.Forms.TextBox();
            this.lblDealTitle = new System.Windows.Forms.Label();
            this.lblStage = new System.Windows.Forms.Label();
            this.cmbStage = new System.Windows.Forms.ComboBox();
            this.lblPipeline = new System.Windows.Forms.Label();
            this.cmbPipeline = new System.Windows.Forms.ComboBox();
            this.tabActivities = new System.Windows.Forms.TabPage();
            this.lblNoActivitiesFound = new System.Windows.Forms.Label();
            this.lblLoadingActivities = new System.Windows.Forms.Label();
            this.lblNotLinkedToDeal = new System.Windows.Forms.Label();
            this.dgvActivities = new System.Windows.Forms.DataGridView();
            this.cmnuActivityMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miActivityMenuAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.miActivityMenuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.miActivityMenuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.miActivityMenuDone = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAddActivity = new System.Windows.Forms.Button();
            this.tabNotes = new System.Windows.Forms.TabPage();
            this.chkPinToDeal = new System.Windows.Forms.CheckBox();
            this.txtNote = new System.Windows.Forms.TextBox();
            this.tabProducts = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkOptionalItems = new System.Windows.Forms.CheckBox();
            this.rbNoProducts = new System.Windows.Forms.RadioButton();
            this.rbSummaryProduct = new System.Windows.Forms.RadioButton();
            this.rbAllProducts = new System.Windows.Forms.RadioButton();
            this.tabFields = new System.Windows.Forms.TabPage();
            this.dgvMappedFields = new System.Windows.Forms.DataGridView();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOpenInCRM = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.cmbLostReason = new System.Windows.Forms.ComboBox();
            this.tabUpdCRM.SuspendLayout();
            this.tabDeal.SuspendLayout();
            this.gbDealStatus.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabActivities.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvActivities)).BeginInit();
            this.cmnuActivityMenu.SuspendLayout();
            this.tabNotes.SuspendLayout();
            this.tabProducts.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMappedFields)).BeginInit();
            this.SuspendLayout();
            // 
            // tabUpdCRM
            // 
            this.tabUpdCRM.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabUpdCRM.Controls.Add(this.tabDeal);
            this.tabUpdCRM.Controls.Add(this.tabActivities);
            this.tabUpdCRM.Controls.Add(this.tabNotes);
            this.tabUpdCRM.Controls.Add(this.tabProducts);
            this.tabUpdCRM.Controls.Add(this.tabFields);
            this.tabUpdCRM.Location = new System.Drawing.Point(-1, 3);
            this.tabUpdCRM.Name = "tabUpdCRM";
            this.tabUpdCRM.SelectedIndex = 0;
            this.tabUpdCRM.Size = new System.Drawing.Size(495, 442);
            this.tabUpdCRM.TabIndex = 0;
            // 
            // tabDeal
            // 
            this.tabDeal.Controls.Add(this.gbDealStatus);
            this.tabDeal.Controls.Add(this.btnCopyName);
            this.tabDeal.Controls.Add(this.panel1);
            this.tabDeal.Controls.Add(this.lblLoadingDeals);
            this.tabDeal.Controls.Add(this.btnSaveDeal);
            this.tabDeal.Controls.Add(this.cmbDealTitle);
            this.tabDeal.Controls.Add(this.btnChangeDeal);
            this.tabDeal.Controls.Add(this.dteCloseDate);
            this.tabDeal.Controls.Add(this.lblCloseDate);
            this.tabDeal.Controls.Add(this.cmbProbability);
            this.tabDeal.Controls.Add(this.lblProbability);
            this.tabDeal.Controls.Add(this.lblLoadingStages);
            this.tabDeal.Controls.Add(this.lblLoadingPipelines);
            this.tabDeal.Controls.Add(this.txtDealTitle);
            this.tabDeal.Controls.Add(this.lblDealTitle);
            this.tabDeal.Controls.Add(this.lblStage);
            this.tabDeal.Controls.Add(this.cmbStage);
            this.tabDeal.Controls.Add(this.lblPipeline);
            this.tabDeal.Controls.Add(this.cmbPipeline);
            this.tabDeal.Location = new System.Drawing.Point(4, 22);
            this.tabDeal.Name = "tabDeal";
            this.tabDeal.Padding = new System.Windows.Forms.Padding(3);
            this.tabDeal.Size = new System.Drawing.Size(487, 416);
            this.tabDeal.TabIndex = 0;
            this.tabDeal.Text = "Deal";
            this.tabDeal.UseVisualStyleBackColor = true;
            // 
            // gbDealStatus
            // 
            this.gbDealStatus.Controls.Add(this.cmbLostReason);
            this.gbDealStatus.Controls.Add(this.rbLost);
            this.gbDealStatus.Controls.Add(this.rbWon);
            this.gbDealStatus.Controls.Add(this.rbOpen);
            this.gbDealStatus.Location = new System.Drawing.Point(12, 261);
            this.gbDealStatus.Name = "gbDealStatus";
            this.gbDealStatus.Size = new System.Drawing.Size(406, 51);
            this.gbDealStatus.TabIndex = 23;
            this.gbDealStatus.TabStop = false;
            this.gbDealStatus.Text = "Deal Status";
            // 
            // rbLost
            // 
            this.rbLost.AutoSize = true;
            this.rbLost.Location = new System.Drawing.Point(126, 23);
            this.rbLost.Name = "rbLost";
            this.rbLost.Size = new System.Drawing.Size(45, 17);
            this.rbLost.TabIndex = 2;
            this.rbLost.TabStop = true;
            this.rbLost.Text = "Lost";
            this.rbLost.UseVisualStyleBackColor = true;
            this.rbLost.CheckedChanged += new System.EventHandler(this.rbLost_CheckedChanged);
            // 
            // rbWon
            // 
            this.rbWon.AutoSize = true;
            this.rbWon.Location = new System.Drawing.Point(71, 23);
            this.rbWon.Name = "rbWon";
            this.rbWon.Size = new System.Drawing.Size(48, 17);
            this.rbWon.TabIndex = 1;
            this.rbWon.TabStop = true;
            this.rbWon.Text = "Won";
            this.rbWon.UseVisualStyleBackColor = true;
            // 
            // rbOpen
            // 
            this.rbOpen.AutoSize = true;
            this.rbOpen.Location = new System.Drawing.Point(13, 23);
            this.rbOpen.Name = "rbOpen";
            this.rbOpen.Size = new System.Drawing.Size(51, 17);
            this.rbOpen.TabIndex = 0;
            this.rbOpen.TabStop = true;
            this.rbOpen.Text = "Open";
            this.rbOpen.UseVisualStyleBackColor = true;
            this.rbOpen.CheckedChanged += new System.EventHandler(this.rbOpen_CheckedChanged);
            // 
            // btnCopyName
            // 
            this.btnCopyName.Location = new System.Drawing.Point(397, 19);
            this.btnCopyName.Name = "btnCopyName";
            this.btnCopyName.Size = new System.Drawing.Size(75, 23);
            this.btnCopyName.TabIndex = 22;
            this.btnCopyName.Text = "<--Name";
            this.btnCopyName.UseVisualStyleBackColor = true;
            this.btnCopyName.Visible = false;
            this.btnCopyName.Click += new System.EventHandler(this.btnCopyName_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkAltCurrency);
            this.panel1.Controls.Add(this.lblCurrency);
            this.panel1.Controls.Add(this.txtDealValue);
            this.panel1.Controls.Add(this.lblQuoteTotal);
            this.panel1.Controls.Add(this.txtQuoteTotal);
            this.panel1.Controls.Add(this.btnSetDealValue);
            this.panel1.Controls.Add(this.lblDealValue);
            this.panel1.Location = new System.Drawing.Point(12, 162);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(406, 80);
            this.panel1.TabIndex = 21;
            // 
            // chkAltCurrency
            // 
            this.chkAltCurrency.AutoSize = true;
            this.chkAltCurrency.Location = new System.Drawing.Point(173, 13);
            this.chkAltCurrency.Name = "chkAltCurrency";
            this.chkAltCurrency.Size = new System.Drawing.Size(46, 17);
            this.chkAltCurrency.TabIndex = 22;
            this.chkAltCurrency.Text = "ALT";
            this.chkAltCurrency.UseVisualStyleBackColor = true;
            this.chkAltCurrency.Visible = false;
            this.chkAltCurrency.CheckedChanged += new System.EventHandler(this.chkAltCurrency_CheckedChanged);
            // 
            // lblCurrency
            // 
            this.lblCurrency.AutoSize = true;
            this.lblCurrency.Location = new System.Drawing.Point(173, 16);
            this.lblCurrency.MinimumSize = new System.Drawing.Size(46, 20);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Size = new System.Drawing.Size(46, 20);
            this.lblCurrency.TabIndex = 21;
            this.lblCurrency.Visible = false;
            // 
            // txtDealValue
            // 
            this.txtDealValue.Location = new System.Drawing.Point(13, 42);
            this.txtDealValue.Name = "txtDealValue";
            this.txtDealValue.Size = new System.Drawing.Size(109, 20);
            this.txtDealValue.TabIndex = 9;
            this.txtDealValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDealValue.Leave += new System.EventHandler(this.txtDealValue_Leave);
            // 
            // lblQuoteTotal
            // 
            this.lblQuoteTotal.Location = new System.Drawing.Point(280, 17);
            this.lblQuoteTotal.Name = "lblQuoteTotal";
            this.lblQuoteTotal.Size = new System.Drawing.Size(100, 13);
            this.lblQuoteTotal.TabIndex = 19;
            this.lblQuoteTotal.Text = "Quote Total";
            this.lblQuoteTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtQuoteTotal
            // 
            this.txtQuoteTotal.Location = new System.Drawing.Point(262, 42);
            this.txtQuoteTotal.Name = "txtQuoteTotal";
            this.txtQuoteTotal.ReadOnly = true;
            this.txtQuoteTotal.Size = new System.Drawing.Size(118, 20);
            this.txtQuoteTotal.TabIndex = 20;
            this.txtQuoteTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnSetDealValue
            // 
            this.btnSetDealValue.Location = new System.Drawing.Point(173, 41);
            this.btnSetDealValue.Name = "btnSetDealValue";
            this.btnSetDealValue.Size = new System.Drawing.Size(46, 20);
            this.btnSetDealValue.TabIndex = 18;
            this.btnSetDealValue.Text = "<----";
            this.btnSetDealValue.UseVisualStyleBackColor = true;
            this.btnSetDealValue.Click += new System.EventHandler(this.btnSetDealValue_Click);
            // 
            // lblDealValue
            // 
            this.lblDealValue.AutoSize = true;
            this.lblDealValue.Location = new System.Drawing.Point(10, 17);
            this.lblDealValue.Name = "lblDealValue";
            this.lblDealValue.Size = new System.Drawing.Size(59, 13);
            this.lblDealValue.TabIndex = 8;
            this.lblDealValue.Text = "Deal Value";
            // 
            // lblLoadingDeals
            // 
            this.lblLoadingDeals.AutoSize = true;
            this.lblLoadingDeals.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadingDeals.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblLoadingDeals.Location = new System.Drawing.Point(75, 18);
            this.lblLoadingDeals.Name = "lblLoadingDeals";
            this.lblLoadingDeals.Size = new System.Drawing.Size(71, 15);
            this.lblLoadingDeals.TabIndex = 17;
            this.lblLoadingDeals.Text = "Loading...";
            this.lblLoadingDeals.Visible = false;
            // 
            // btnSaveDeal
            // 
            this.btnSaveDeal.Location = new System.Drawing.Point(397, 16);
            this.btnSaveDeal.Name = "btnSaveDeal";
            this.btnSaveDeal.Size = new System.Drawing.Size(75, 23);
            this.btnSaveDeal.TabIndex = 16;
            this.btnSaveDeal.Text = "Save";
            this.btnSaveDeal.UseVisualStyleBackColor = true;
            this.btnSaveDeal.Visible = false;
            this.btnSaveDeal.Click += new System.EventHandler(this.btnSaveDeal_Click);
            // 
            // cmbDealTitle
            // 
            this.cmbDealTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbDealTitle.FormattingEnabled = true;
            this.cmbDealTitle.Location = new System.Drawing.Point(78, 18);
            this.cmbDealTitle.Name = "cmbDealTitle";
            this.cmbDealTitle.Size = new System.Drawing.Size(311, 24);
            this.cmbDealTitle.TabIndex = 15;
            this.cmbDealTitle.Visible = false;
            // 
            // btnChangeDeal
            // 
            this.btnChangeDeal.Location = new System.Drawing.Point(397, 16);
            this.btnChangeDeal.Name = "btnChangeDeal";
            this.btnChangeDeal.Size = new System.Drawing.Size(75, 23);
            this.btnChangeDeal.TabIndex = 14;
            this.btnChangeDeal.Text = "Change";
            this.btnChangeDeal.UseVisualStyleBackColor = true;
            this.btnChangeDeal.Click += new System.EventHandler(this.btnChangeDeal_click);
            // 
            // dteCloseDate
            // 
            this.dteCloseDate.CustomFormat = " ";
            this.dteCloseDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dteCloseDate.Location = new System.Drawing.Point(78, 328);
            this.dteCloseDate.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dteCloseDate.Name = "dteCloseDate";
            this.dteCloseDate.Size = new System.Drawing.Size(265, 20);
            this.dteCloseDate.TabIndex = 13;
            this.dteCloseDate.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dteCloseDate.ValueChanged += new System.EventHandler(this.dteCloseDate_ValueChanged);
            this.dteCloseDate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dteCloseDate_MouseDown);
            // 
            // lblCloseDate
            // 
            this.lblCloseDate.AutoSize = true;
            this.lblCloseDate.Location = new System.Drawing.Point(9, 334);
            this.lblCloseDate.Name = "lblCloseDate";
            this.lblCloseDate.Size = new System.Drawing.Size(59, 13);
            this.lblCloseDate.TabIndex = 12;
            this.lblCloseDate.Text = "Close Date";
            // 
            // cmbProbability
            // 
            this.cmbProbability.FormattingEnabled = true;
            this.cmbProbability.Items.AddRange(new object[] {
            "10",
            "20",
            "30",
            "40",
            "50",
            "70",
            "80",
            "90"});
            this.cmbProbability.Location = new System.Drawing.Point(78, 367);
            this.cmbProbability.Name = "cmbProbability";
            this.cmbProbability.Size = new System.Drawing.Size(121, 21);
            this.cmbProbability.TabIndex = 11;
            this.cmbProbability.TextChanged += new System.EventHandler(this.cmbProbability_TextChanged);
            // 
            // lblProbability
            // 
            this.lblProbability.AutoSize = true;
            this.lblProbability.Location = new System.Drawing.Point(9, 370);
            this.lblProbability.Name = "lblProbability";
            this.lblProbability.Size = new System.Drawing.Size(55, 13);
            this.lblProbability.TabIndex = 10;
            this.lblProbability.Text = "Probability";
            // 
            // lblLoadingStages
            // 
            this.lblLoadingStages.AutoSize = true;
            this.lblLoadingStages.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadingStages.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblLoadingStages.Location = new System.Drawing.Point(75, 117);
            this.lblLoadingStages.Name = "lblLoadingStages";
            this.lblLoadingStages.Size = new System.Drawing.Size(71, 15);
            this.lblLoadingStages.TabIndex = 7;
            this.lblLoadingStages.Text = "Loading...";
            this.lblLoadingStages.Visible = false;
            // 
            // lblLoadingPipelines
            // 
            this.lblLoadingPipelines.AutoSize = true;
            this.lblLoadingPipelines.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadingPipelines.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblLoadingPipelines.Location = new System.Drawing.Point(75, 76);
            this.lblLoadingPipelines.Name = "lblLoadingPipelines";
            this.lblLoadingPipelines.Size = new System.Drawing.Size(71, 15);
            this.lblLoadingPipelines.TabIndex = 6;
            this.lblLoadingPipelines.Text = "Loading...";
            this.lblLoadingPipelines.Visible = false;
            // 
            // txtDealTitle
            // 
            this.txtDealTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDealTitle.Location = new System.Drawing.Point(78, 18);
            this.txtDealTitle.Name = "txtDealTitle";
            this.txtDealTitle.ReadOnly = true;
            this.txtDealTitle.Size = new System.Drawing.Size(311, 24);
            this.txtDealTitle.TabIndex = 5;
            this.txtDealTitle.TextChanged += new System.EventHandler(this.txtDealTitle_TextChanged);
            // 
            // lblDealTitle
            // 
            this.lblDealTitle.AutoSize = true;
            this.lblDealTitle.Location = new System.Drawing.Point(9, 19);
            this.lblDealTitle.Name = "lblDealTitle";
            this.lblDealTitle.Size = new System.Drawing.Size(52, 13);
            this.lblDealTitle.TabIndex = 4;
            this.lblDealTitle.Text = "Deal Title";
            // 
            // lblStage
            // 
            this.lblStage.AutoSize = true;
            this.lblStage.Location = new System.Drawing.Point(9, 117);
            this.lblStage.Name = "lblStage";
            this.lblStage.Size = new System.Drawing.Size(35, 13);
            this.lblStage.TabIndex = 3;
            this.lblStage.Text = "Stage";
            // 
            // cmbStage
            // 
            this.cmbStage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStage.FormattingEnabled = true;
            this.cmbStage.Location = new System.Drawing.Point(78, 117);
            this.cmbStage.Name = "cmbStage";
            this.cmbStage.Size = new System.Drawing.Size(331, 21);
            this.cmbStage.TabIndex = 2;
            this.cmbStage.SelectedIndexChanged += new System.EventHandler(this.cmbStage_SelectedIndexChanged);
            // 
            // lblPipeline
            // 
            this.lblPipeline.AutoSize = true;
            this.lblPipeline.Location = new System.Drawing.Point(9, 78);
            this.lblPipeline.Name = "lblPipeline";
            this.lblPipeline.Size = new System.Drawing.Size(44, 13);
            this.lblPipeline.TabIndex = 1;
            this.lblPipeline.Text = "Pipeline";
            // 
            // cmbPipeline
            // 
            this.cmbPipeline.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPipeline.FormattingEnabled = true;
            this.cmbPipeline.Location = new System.Drawing.Point(78, 75);
            this.cmbPipeline.Name = "cmbPipeline";
            this.cmbPipeline.Size = new System.Drawing.Size(331, 21);
            this.cmbPipeline.TabIndex = 0;
            this.cmbPipeline.SelectedIndexChanged += new System.EventHandler(this.cmbPipeline_SelectedIndexChanged);
            this.cmbPipeline.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cmbPipeline_MouseDown);
            // 
            // tabActivities
            // 
            this.tabActivities.Controls.Add(this.lblNoActivitiesFound);
            this.tabActivities.Controls.Add(this.lblLoadingActivities);
            this.tabActivities.Controls.Add(this.lblNotLinkedToDeal);
            this.tabActivities.Controls.Add(this.dgvActivities);
            this.tabActivities.Controls.Add(this.btnAddActivity);
            this.tabActivities.Location = new System.Drawing.Point(4, 22);
            this.tabActivities.Name = "tabActivities";
            this.tabActivities.Padding = new System.Windows.Forms.Padding(3);
            this.tabActivities.Size = new System.Drawing.Size(487, 416);
            this.tabActivities.TabIndex = 1;
            this.tabActivities.Text = "Activities";
            this.tabActivities.UseVisualStyleBackColor = true;
            // 
            // lblNoActivitiesFound
            // 
            this.lblNoActivitiesFound.AutoSize = true;
            this.lblNoActivitiesFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoActivitiesFound.Location = new System.Drawing.Point(155, 63);
            this.lblNoActivitiesFound.Name = "lblNoActivitiesFound";
            this.lblNoActivitiesFound.Size = new System.Drawing.Size(145, 20);
            this.lblNoActivitiesFound.TabIndex = 19;
            this.lblNoActivitiesFound.Text = "No Activities Found";
            this.lblNoActivitiesFound.Visible = false;
            // 
            // lblLoadingActivities
            // 
            this.lblLoadingActivities.AutoSize = true;
            this.lblLoadingActivities.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoadingActivities.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblLoadingActivities.Location = new System.Drawing.Point(54, 37);
            this.lblLoadingActivities.Name = "lblLoadingActivities";
            this.lblLoadingActivities.Size = new System.Drawing.Size(71, 15);
            this.lblLoadingActivities.TabIndex = 18;
            this.lblLoadingActivities.Text = "Loading...";
            // 
            // lblNotLinkedToDeal
            // 
            this.lblNotLinkedToDeal.AutoSize = true;
            this.lblNotLinkedToDeal.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNotLinkedToDeal.Location = new System.Drawing.Point(108, 83);
            this.lblNotLinkedToDeal.Name = "lblNotLinkedToDeal";
            this.lblNotLinkedToDeal.Size = new System.Drawing.Size(236, 20);
            this.lblNotLinkedToDeal.TabIndex = 16;
            this.lblNotLinkedToDeal.Text = "The Quote is not linked to a deal";
            this.lblNotLinkedToDeal.Visible = false;
            // 
            // dgvActivities
            // 
            this.dgvActivities.AllowUserToAddRows = false;
            this.dgvActivities.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvActivities.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvActivities.ContextMenuStrip = this.cmnuActivityMenu;
            this.dgvActivities.Location = new System.Drawing.Point(22, 25);
            this.dgvActivities.MultiSelect = false;
            this.dgvActivities.Name = "dgvActivities";
            this.dgvActivities.ReadOnly = true;
            this.dgvActivities.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvActivities.RowHeadersVisible = false;
            this.dgvActivities.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvActivities.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvActivities.Size = new System.Drawing.Size(443, 301);
            this.dgvActivities.TabIndex = 15;
            this.dgvActivities.Visible = false;
            this.dgvActivities.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvActivities_RowsAdded);
            this.dgvActivities.SelectionChanged += new System.EventHandler(this.dgvActivities_SelectionChanged);
            // 
            // cmnuActivityMenu
            // 
            this.cmnuActivityMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miActivityMenuAdd,
            this.miActivityMenuEdit,
            this.miActivityMenuDelete,
            this.miActivityMenuDone});
            this.cmnuActivityMenu.Name = "cmnuActivityMenu";
            this.cmnuActivityMenu.Size = new System.Drawing.Size(108, 92);
            this.cmnuActivityMenu.Text = "Activity";
            // 
            // miActivityMenuAdd
            // 
            this.miActivityMenuAdd.Name = "miActivityMenuAdd";
            this.miActivityMenuAdd.Size = new System.Drawing.Size(107, 22);
            this.miActivityMenuAdd.Text = "Add";
            this.miActivityMenuAdd.Click += new System.EventHandler(this.miActivityMenuAdd_Click);
            // 
            // miActivityMenuEdit
            // 
            this.miActivityMenuEdit.Name = "miActivityMenuEdit";
            this.miActivityMenuEdit.Size = new System.Drawing.Size(107, 22);
            this.miActivityMenuEdit.Text = "Edit";
            this.miActivityMenuEdit.Click += new System.EventHandler(this.miActivityMenuEdit_Click);
            // 
            // miActivityMenuDelete
            // 
            this.miActivityMenuDelete.Name = "miActivityMenuDelete";
            this.miActivityMenuDelete.Size = new System.Drawing.Size(107, 22);
            this.miActivityMenuDelete.Text = "Delete";
            this.miActivityMenuDelete.Click += new System.EventHandler(this.miActivityMenuDelete_Click);
            // 
            // miActivityMenuDone
            // 
            this.miActivityMenuDone.Name = "miActivityMenuDone";
            this.miActivityMenuDone.Size = new System.Drawing.Size(107, 22);
            this.miActivityMenuDone.Text = "Done";
            this.miActivityMenuDone.Click += new System.EventHandler(this.miActivityMenuDone_Click);
            // 
            // btnAddActivity
            // 
            this.btnAddActivity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddActivity.Location = new System.Drawing.Point(390, 364);
            this.btnAddActivity.Name = "btnAddActivity";
            this.btnAddActivity.Size = new System.Drawing.Size(75, 23);
            this.btnAddActivity.TabIndex = 14;
            this.btnAddActivity.Text = "Add";
            this.btnAddActivity.UseVisualStyleBackColor = true;
            this.btnAddActivity.Click += new System.EventHandler(this.btnAddActivity_Click);
            // 
            // tabNotes
            // 
            this.tabNotes.Controls.Add(this.chkPinToDeal);
            this.tabNotes.Controls.Add(this.txtNote);
            this.tabNotes.Location = new System.Drawing.Point(4, 22);
            this.tabNotes.Name = "tabNotes";
            this.tabNotes.Size = new System.Drawing.Size(487, 416);
            this.tabNotes.TabIndex = 2;
            this.tabNotes.Text = "Add Note";
            this.tabNotes.UseVisualStyleBackColor = true;
            // 
            // chkPinToDeal
            // 
            this.chkPinToDeal.AutoSize = true;
            this.chkPinToDeal.Location = new System.Drawing.Point(30, 215);
            this.chkPinToDeal.Name = "chkPinToDeal";
            this.chkPinToDeal.Size = new System.Drawing.Size(78, 17);
            this.chkPinToDeal.TabIndex = 1;
            this.chkPinToDeal.Text = "Pin to Deal";
            this.chkPinToDeal.UseVisualStyleBackColor = true;
            // 
            // txtNote
            // 
            this.txtNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNote.Location = new System.Drawing.Point(26, 45);
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(430, 162);
            this.txtNote.TabIndex = 0;
            // 
            // tabProducts
            // 
            this.tabProducts.Controls.Add(this.groupBox1);
            this.tabProducts.Location = new System.Drawing.Point(4, 22);
            this.tabProducts.Name = "tabProducts";
            this.tabProducts.Size = new System.Drawing.Size(487, 416);
            this.tabProducts.TabIndex = 3;
            this.tabProducts.Text = "Products";
            this.tabProducts.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkOptionalItems);
            this.groupBox1.Controls.Add(this.rbNoProducts);
            this.groupBox1.Controls.Add(this.rbSummaryProduct);
            this.groupBox1.Controls.Add(this.rbAllProducts);
            this.groupBox1.Location = new System.Drawing.Point(33, 50);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(382, 157);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Products";
            // 
            // chkOptionalItems
            // 
            this.chkOptionalItems.AutoSize = true;
            this.chkOptionalItems.Location = new System.Drawing.Point(191, 21);
            this.chkOptionalItems.Name = "chkOptionalItems";
            this.chkOptionalItems.Size = new System.Drawing.Size(131, 17);
            this.chkOptionalItems.TabIndex = 3;
            this.chkOptionalItems.Text = "Include Optional Items";
            this.chkOptionalItems.UseVisualStyleBackColor = true;
            this.chkOptionalItems.Visible = false;
            // 
            // rbNoProducts
            // 
            this.rbNoProducts.AutoSize = true;
            this.rbNoProducts.Checked = true;
            this.rbNoProducts.Location = new System.Drawing.Point(26, 98);
            this.rbNoProducts.Name = "rbNoProducts";
            this.rbNoProducts.Size = new System.Drawing.Size(154, 17);
            this.rbNoProducts.TabIndex = 2;
            this.rbNoProducts.TabStop = true;
            this.rbNoProducts.Text = "Don't Add Products to Deal";
            this.rbNoProducts.UseVisualStyleBackColor = true;
            // 
            // rbSummaryProduct
            // 
            this.rbSummaryProduct.AutoSize = true;
            this.rbSummaryProduct.Location = new System.Drawing.Point(26, 59);
            this.rbSummaryProduct.Name = "rbSummaryProduct";
            this.rbSummaryProduct.Size = new System.Drawing.Size(167, 17);
            this.rbSummaryProduct.TabIndex = 1;
            this.rbSummaryProduct.Text = "Add Summary Product to Deal";
            this.rbSummaryProduct.UseVisualStyleBackColor = true;
            // 
            // rbAllProducts
            // 
            this.rbAllProducts.AutoSize = true;
            this.rbAllProducts.Location = new System.Drawing.Point(26, 20);
            this.rbAllProducts.Name = "rbAllProducts";
            this.rbAllProducts.Size = new System.Drawing.Size(140, 17);
            this.rbAllProducts.TabIndex = 0;
            this.rbAllProducts.Text = "Add All Products to Deal";
            this.rbAllProducts.UseVisualStyleBackColor = true;
            this.rbAllProducts.CheckedChanged += new System.EventHandler(this.rbAllProducts_CheckedChanged);
            // 
            // tabFields
            // 
            this.tabFields.Controls.Add(this.dgvMappedFields);
            this.tabFields.Location = new System.Drawing.Point(4, 22);
            this.tabFields.Name = "tabFields";
            this.tabFields.Size = new System.Drawing.Size(487, 416);
            this.tabFields.TabIndex = 4;
            this.tabFields.Text = "Fields";
            this.tabFields.UseVisualStyleBackColor = true;
            // 
            // dgvMappedFields
            // 
            this.dgvMappedFields.AllowUserToAddRows = false;
            this.dgvMappedFields.AllowUserToDeleteRows = false;
            this.dgvMappedFields.AllowUserToResizeRows = false;
            this.dgvMappedFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvMappedFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMappedFields.Enabled = false;
            this.dgvMappedFields.Location = new System.Drawing.Point(27, 26);
            this.dgvMappedFields.MultiSelect = false;
            this.dgvMappedFields.Name = "dgvMappedFields";
            this.dgvMappedFields.ReadOnly = true;
            this.dgvMappedFields.RowHeadersVisible = false;
            this.dgvMappedFields.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvMappedFields.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvMappedFields.Size = new System.Drawing.Size(443, 257);
            this.dgvMappedFields.TabIndex = 0;
            this.dgvMappedFields.SelectionChanged += new System.EventHandler(this.dgvMappedFields_SelectionChanged);
            this.dgvMappedFields.Resize += new System.EventHandler(this.dgvMappedFields_Resize);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.Enabled = false;
            this.btnUpdate.Location = new System.Drawing.Point(407, 480);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 1;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(326, 480);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOpenInCRM
            // 
            this.btnOpenInCRM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenInCRM.Location = new System.Drawing.Point(159, 480);
            this.btnOpenInCRM.Name = "btnOpenInCRM";
            this.btnOpenInCRM.Size = new System.Drawing.Size(161, 23);
            this.btnOpenInCRM.TabIndex = 3;
            this.btnOpenInCRM.Text = "Open in CRM";
            this.btnOpenInCRM.UseVisualStyleBackColor = true;
            this.btnOpenInCRM.Visible = false;
            this.btnOpenInCRM.Click += new System.EventHandler(this.btnOpenInCRM_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblMessage.Location = new System.Drawing.Point(12, 448);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 15);
            this.lblMessage.TabIndex = 4;
            // 
            // cmbLostReason
            // 
            this.cmbLostReason.FormattingEnabled = true;
            this.cmbLostReason.Location = new System.Drawing.Point(178, 23);
            this.cmbLostReason.Name = "cmbLostReason";
            this.cmbLostReason.Size = new System.Drawing.Size(219, 21);
            this.cmbLostReason.TabIndex = 3;
            this.cmbLostReason.Visible = false;
            this.cmbLostReason.TextUpdate += new System.EventHandler(this.cmbLostReason_TextUpdate);
            // 
            // UpdateCRM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 513);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnOpenInCRM);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.tabUpdCRM);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(510, 514);
            this.Name = "UpdateCRM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update Pipedrive";
            this.TopMost = true;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.UpdateCRM_HelpButtonClicked);
            this.Load += new System.EventHandler(this.UpdateCRM_Load);
            this.Resize += new System.EventHandler(this.UpdateCRM_Resize);
            this.tabUpdCRM.ResumeLayout(false);
            this.tabDeal.ResumeLayout(false);
            this.tabDeal.PerformLayout();
            this.gbDealStatus.ResumeLayout(false);
            this.gbDealStatus.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabActivities.ResumeLayout(false);
            this.tabActivities.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvActivities)).EndInit();
            this.cmnuActivityMenu.ResumeLayout(false);
            this.tabNotes.ResumeLayout(false);
            this.tabNotes.PerformLayout();
            this.tabProducts.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabFields.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMappedFields)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TabControl tabUpdCRM;
        private System.Windows.Forms.TabPage tabDeal;
        private System.Windows.Forms.TabPage tabActivities;
        private System.Windows.Forms.TabPage tabNotes;
        private System.Windows.Forms.TabPage tabProducts;
        private System.Windows.Forms.TabPage tabFields;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblDealTitle;
        private System.Windows.Forms.Label lblStage;
        private System.Windows.Forms.ComboBox cmbStage;
        private System.Windows.Forms.Label lblPipeline;
        private System.Windows.Forms.ComboBox cmbPipeline;
        private System.Windows.Forms.TextBox txtDealTitle;
        private System.Windows.Forms.Label lblLoadingStages;
        private System.Windows.Forms.Label lblLoadingPipelines;
        private System.Windows.Forms.Label lblCloseDate;
        private System.Windows.Forms.ComboBox cmbProbability;
        private System.Windows.Forms.Label lblProbability;
        private System.Windows.Forms.TextBox txtDealValue;
        private System.Windows.Forms.Label lblDealValue;
        private System.Windows.Forms.DateTimePicker dteCloseDate;
        private System.Windows.Forms.Button btnChangeDeal;
        private System.Windows.Forms.Button btnSaveDeal;
        private System.Windows.Forms.ComboBox cmbDealTitle;
        private System.Windows.Forms.Label lblLoadingDeals;
        private System.Windows.Forms.Button btnAddActivity;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbNoProducts;
        private System.Windows.Forms.RadioButton rbSummaryProduct;
        private System.Windows.Forms.RadioButton rbAllProducts;
        private System.Windows.Forms.TextBox txtNote;
        private System.Windows.Forms.CheckBox chkOptionalItems;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblQuoteTotal;
        private System.Windows.Forms.TextBox txtQuoteTotal;
        private System.Windows.Forms.Button btnSetDealValue;
        private System.Windows.Forms.DataGridView dgvActivities;
        private System.Windows.Forms.Label lblNotLinkedToDeal;
        private System.Windows.Forms.ContextMenuStrip cmnuActivityMenu;
        private System.Windows.Forms.ToolStripMenuItem miActivityMenuAdd;
        private System.Windows.Forms.ToolStripMenuItem miActivityMenuEdit;
        private System.Windows.Forms.ToolStripMenuItem miActivityMenuDelete;
        private System.Windows.Forms.ToolStripMenuItem miActivityMenuDone;
        private System.Windows.Forms.Label lblNoActivitiesFound;
        private System.Windows.Forms.Label lblLoadingActivities;
        private System.Windows.Forms.Button btnCopyName;
        private System.Windows.Forms.CheckBox chkPinToDeal;
        private System.Windows.Forms.DataGridView dgvMappedFields;
        private System.Windows.Forms.GroupBox gbDealStatus;
        private System.Windows.Forms.RadioButton rbLost;
        private System.Windows.Forms.RadioButton rbWon;
        private System.Windows.Forms.RadioButton rbOpen;
        private System.Windows.Forms.Label lblCurrency;
        private System.Windows.Forms.CheckBox chkAltCurrency;
        private System.Windows.Forms.Button btnOpenInCRM;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.ComboBox cmbLostReason;
    }
}
