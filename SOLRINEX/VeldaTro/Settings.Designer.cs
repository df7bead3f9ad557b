namespace SOLRINEX.VeldaTro
{
    partial class Settings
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
            this.chkSingleButtonAdd = new System.Windows.Forms.CheckBox();
            this.lblSingleButtonAddText = new System.Windows.Forms.Label();
            this.txtSingleButtonAddText = new System.Windows.Forms.TextBox();
            this.btnDataLinkMapping = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlSingleButtonAdd = new System.Windows.Forms.Panel();
            this.gbTaxHandling = new System.Windows.Forms.GroupBox();
            this.cmbCustomNumber = new System.Windows.Forms.ComboBox();
            this.rbCustomField = new System.Windows.Forms.RadioButton();
            this.rbIncludeTax = new System.Windows.Forms.RadioButton();
            this.rbExcludeTax = new System.Windows.Forms.RadioButton();
            this.cmbCRM = new System.Windows.Forms.ComboBox();
            this.lblCRM = new System.Windows.Forms.Label();
            this.btnChangeCRM = new System.Windows.Forms.Button();
            this.txtAccount = new System.Windows.Forms.TextBox();
            this.lblAccount = new System.Windows.Forms.Label();
            this.btnAddressGroups = new System.Windows.Forms.Button();
            this.TxtAccount2 = new System.Windows.Forms.TextBox();
            this.LblAccount2 = new System.Windows.Forms.Label();
            this.cmbCompany = new System.Windows.Forms.ComboBox();
            this.lblCompany = new System.Windows.Forms.Label();
            this.pnlSingleButtonAdd.SuspendLayout();
            this.gbTaxHandling.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkSingleButtonAdd
            // 
            this.chkSingleButtonAdd.AutoSize = true;
            this.chkSingleButtonAdd.Location = new System.Drawing.Point(37, 13);
            this.chkSingleButtonAdd.Name = "chkSingleButtonAdd";
            this.chkSingleButtonAdd.Size = new System.Drawing.Size(155, 17);
            this.chkSingleButtonAdd.TabIndex = 0;
            this.chkSingleButtonAdd.Text = "Single Button Add to Quote";
            this.chkSingleButtonAdd.UseVisualStyleBackColor = true;
            this.chkSingleButtonAdd.CheckedChanged += new System.EventHandler(this.chkSingleButtonAdd_CheckedChanged);
            // 
            // lblSingleButtonAddText
            // 
            this.lblSingleButtonAddText.AutoSize = true;
            this.lblSingleButtonAddText.Location = new System.Drawing.Point(37, 37);
            this.lblSingleButtonAddText.Name = "lblSingleButtonAddText";
            this.lblSingleButtonAddText.Size = new System.Drawing.Size(119, 13);
            this.lblSingleButtonAddText.TabIndex = 1;
            this.lblSingleButtonAddText.Text = "Single Button Add Text:";
            // 
            // txtSingleButtonAddText
            // 
            this.txtSingleButtonAddText.Location = new System.Drawing.Point(163, 37);
            this.txtSingleButtonAddText.Name = "txtSingleButtonAddText";
            this.txtSingleButtonAddText.Size = new System.Drawing.Size(153, 20);
            this.txtSingleButtonAddText.TabIndex = 2;
            this.txtSingleButtonAddText.Text = "Add To Quote";
            // 
            // btnDataLinkMapping
            // 
            this.btnDataLinkMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDataLinkMapping.Location = new System.Drawing.Point(24, 361);
            this.btnDataLinkMapping.Name = "btnDataLinkMapping";
            this.btnDataLinkMapping.Size = new System.Drawing.Size(125, 23);
            this.btnDataLinkMapping.TabIndex = 3;
            this.btnDataLinkMapping.Text = "Data Link Mapping";
            this.btnDataLinkMapping.UseVisualStyleBackColor = true;
            this.btnDataLinkMapping.Click += new System.EventHandler(this.btnDataLinkMapping_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(426, 361);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(345, 361);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlSingleButtonAdd
            // 
            this.pnlSingleButtonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlSingleButtonAdd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSingleButtonAdd.Controls.Add(this.chkSingleButtonAdd);
            this.pnlSingleButtonAdd.Controls.Add(this.lblSingleButtonAddText);
            this.pnlSingleButtonAdd.Controls.Add(this.txtSingleButtonAddText);
            this.pnlSingleButtonAdd.Location = new System.Drawing.Point(37, 269);
            this.pnlSingleButtonAdd.Name = "pnlSingleButtonAdd";
            this.pnlSingleButtonAdd.Size = new System.Drawing.Size(343, 70);
            this.pnlSingleButtonAdd.TabIndex = 6;
            // 
            // gbTaxHandling
            // 
            this.gbTaxHandling.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gbTaxHandling.Controls.Add(this.cmbCustomNumber);
            this.gbTaxHandling.Controls.Add(this.rbCustomField);
            this.gbTaxHandling.Controls.Add(this.rbIncludeTax);
            this.gbTaxHandling.Controls.Add(this.rbExcludeTax);
            this.gbTaxHandling.Location = new System.Drawing.Point(37, 146);
            this.gbTaxHandling.Name = "gbTaxHandling";
            this.gbTaxHandling.Size = new System.Drawing.Size(342, 103);
            this.gbTaxHandling.TabIndex = 7;
            this.gbTaxHandling.TabStop = false;
            this.gbTaxHandling.Text = "Deal Value Mapping";
            // 
            // cmbCustomNumber
            // 
            this.cmbCustomNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCustomNumber.FormattingEnabled = true;
            this.cmbCustomNumber.Items.AddRange(new object[] {
            "CustomNumber01",
            "CustomNumber02",
            "CustomNumber03",
            "CustomNumber04",
            "CustomNumber05"});
            this.cmbCustomNumber.Location = new System.Drawing.Point(118, 67);
            this.cmbCustomNumber.Name = "cmbCustomNumber";
            this.cmbCustomNumber.Size = new System.Drawing.Size(151, 21);
            this.cmbCustomNumber.TabIndex = 3;
            this.cmbCustomNumber.Visible = false;
            this.cmbCustomNumber.SelectedIndexChanged += new System.EventHandler(this.cmbCustomNumber_SelectedIndexChanged);
            // 
            // rbCustomField
            // 
            this.rbCustomField.AutoSize = true;
            this.rbCustomField.Location = new System.Drawing.Point(7, 67);
            this.rbCustomField.Name = "rbCustomField";
            this.rbCustomField.Size = new System.Drawing.Size(82, 17);
            this.rbCustomField.TabIndex = 2;
            this.rbCustomField.TabStop = true;
            this.rbCustomField.Text = "CustomField";
            this.rbCustomField.UseVisualStyleBackColor = true;
            this.rbCustomField.CheckedChanged += new System.EventHandler(this.rbCustomField_CheckedChanged);
            // 
            // rbIncludeTax
            // 
            this.rbIncludeTax.AutoSize = true;
            this.rbIncludeTax.Location = new System.Drawing.Point(7, 43);
            this.rbIncludeTax.Name = "rbIncludeTax";
            this.rbIncludeTax.Size = new System.Drawing.Size(123, 17);
            this.rbIncludeTax.TabIndex = 1;
            this.rbIncludeTax.Text = "GrandTotal (Inc Tax)";
            this.rbIncludeTax.UseVisualStyleBackColor = true;
            this.rbIncludeTax.CheckedChanged += new System.EventHandler(this.rbIncludeTax_CheckedChanged);
            // 
            // rbExcludeTax
            // 
            this.rbExcludeTax.AutoSize = true;
            this.rbExcludeTax.Checked = true;
            this.rbExcludeTax.Location = new System.Drawing.Point(7, 20);
            this.rbExcludeTax.Name = "rbExcludeTax";
            this.rbExcludeTax.Size = new System.Drawing.Size(110, 17);
            this.rbExcludeTax.TabIndex = 0;
            this.rbExcludeTax.TabStop = true;
            this.rbExcludeTax.Text = "SubTotal (Ex Tax)";
            this.rbExcludeTax.UseVisualStyleBackColor = true;
            this.rbExcludeTax.CheckedChanged += new System.EventHandler(this.rbExcludeTax_CheckedChanged);
            // 
            // cmbCRM
            // 
            this.cmbCRM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCRM.Enabled = false;
            this.cmbCRM.FormattingEnabled = true;
            this.cmbCRM.Items.AddRange(new object[] {
            "ActiveCampaign",
            "Odoo",
            "Pipedrive"});
            this.cmbCRM.Location = new System.Drawing.Point(71, 12);
            this.cmbCRM.Name = "cmbCRM";
            this.cmbCRM.Size = new System.Drawing.Size(141, 21);
            this.cmbCRM.TabIndex = 8;
            this.cmbCRM.SelectedIndexChanged += new System.EventHandler(this.cmbCRM_SelectedIndexChanged);
            // 
            // lblCRM
            // 
            this.lblCRM.AutoSize = true;
            this.lblCRM.Location = new System.Drawing.Point(34, 15);
            this.lblCRM.Name = "lblCRM";
            this.lblCRM.Size = new System.Drawing.Size(31, 13);
            this.lblCRM.TabIndex = 9;
            this.lblCRM.Text = "CRM";
            // 
            // btnChangeCRM
            // 
            this.btnChangeCRM.Location = new System.Drawing.Point(218, 10);
            this.btnChangeCRM.Name = "btnChangeCRM";
            this.btnChangeCRM.Size = new System.Drawing.Size(75, 23);
            this.btnChangeCRM.TabIndex = 10;
            this.btnChangeCRM.Text = "Change";
            this.btnChangeCRM.UseVisualStyleBackColor = true;
            this.btnChangeCRM.Click += new System.EventHandler(this.btnChangeCRM_Click);
            // 
            // txtAccount
            // 
            this.txtAccount.Location = new System.Drawing.Point(155, 48);
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.Size = new System.Drawing.Size(265, 20);
            this.txtAccount.TabIndex = 11;
            this.txtAccount.TextChanged += new System.EventHandler(this.txtAccount_TextChanged);
            // 
            // lblAccount
            // 
            this.lblAccount.AutoSize = true;
            this.lblAccount.Location = new System.Drawing.Point(34, 51);
            this.lblAccount.Name = "lblAccount";
            this.lblAccount.Size = new System.Drawing.Size(47, 13);
            this.lblAccount.TabIndex = 12;
            this.lblAccount.Text = "Account";
            // 
            // btnAddressGroups
            // 
            this.btnAddressGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddressGroups.Location = new System.Drawing.Point(155, 361);
            this.btnAddressGroups.Name = "btnAddressGroups";
            this.btnAddressGroups.Size = new System.Drawing.Size(96, 23);
            this.btnAddressGroups.TabIndex = 13;
            this.btnAddressGroups.Text = "Address Groups";
            this.btnAddressGroups.UseVisualStyleBackColor = true;
            this.btnAddressGroups.Click += new System.EventHandler(this.btnAddressGroups_Click);
            // 
            // TxtAccount2
            // 
            this.TxtAccount2.Location = new System.Drawing.Point(155, 75);
            this.TxtAccount2.Name = "TxtAccount2";
            this.TxtAccount2.Size = new System.Drawing.Size(265, 20);
            this.TxtAccount2.TabIndex = 14;
            this.TxtAccount2.Visible = false;
            this.TxtAccount2.TextChanged += new System.EventHandler(this.TxtAccount2_TextChanged);
            // 
            // LblAccount2
            // 
            this.LblAccount2.AutoSize = true;
            this.LblAccount2.Location = new System.Drawing.Point(34, 78);
            this.LblAccount2.Name = "LblAccount2";
            this.LblAccount2.Size = new System.Drawing.Size(53, 13);
            this.LblAccount2.TabIndex = 15;
            this.LblAccount2.Text = "Account2";
            this.LblAccount2.Visible = false;
            // 
            // cmbCompany
            // 
            this.cmbCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCompany.FormattingEnabled = true;
            this.cmbCompany.Location = new System.Drawing.Point(155, 102);
            this.cmbCompany.Name = "cmbCompany";
            this.cmbCompany.Size = new System.Drawing.Size(265, 21);
            this.cmbCompany.TabIndex = 16;
            this.cmbCompany.Visible = false;
            this.cmbCompany.SelectedIndexChanged += new System.EventHandler(this.cmbCompany_SelectedIndexChanged);
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.Location = new System.Drawing.Point(37, 109);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(62, 13);
            this.lblCompany.TabIndex = 17;
            this.lblCompany.Text = "txtCompany";
            this.lblCompany.Visible = false;
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(513, 396);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.cmbCompany);
            this.Controls.Add(this.LblAccount2);
            this.Controls.Add(this.TxtAccount2);
            this.Controls.Add(this.btnAddressGroups);
            this.Controls.Add(this.lblAccount);
            this.Controls.Add(this.txtAccount);
            this.Controls.Add(this.btnChangeCRM);
            this.Controls.Add(this.lblCRM);
            this.Controls.Add(this.cmbCRM);
            this.Controls.Add(this.gbTaxHandling);
            this.Controls.Add(this.pnlSingleButtonAdd);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDataLinkMapping);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            this.Text = "VeldaTro Settings";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.Settings_HelpButtonClicked);
            this.Load += new System.EventHandler(this.Settings_Load);
            this.pnlSingleButtonAdd.ResumeLayout(false);
            this.pnlSingleButtonAdd.PerformLayout();
            this.gbTaxHandling.ResumeLayout(false);
            this.gbTaxHandling.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.CheckBox chkSingleButtonAdd;
        private System.Windows.Forms.Label lblSingleButtonAddText;
        private System.Windows.Forms.TextBox txtSingleButtonAddText;
        private System.Windows.Forms.Button btnDataLinkMapping;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlSingleButtonAdd;
        private System.Windows.Forms.GroupBox gbTaxHandling;
        private System.Windows.Forms.RadioButton rbIncludeTax;
        private System.Windows.Forms.RadioButton rbExcludeTax;
        private System.Windows.Forms.ComboBox cmbCRM;
        private System.Windows.Forms.Label lblCRM;
        private System.Windows.Forms.Button btnChangeCRM;
        private System.Windows.Forms.TextBox txtAccount;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.Button btnAddressGroups;
        private System.Windows.Forms.ComboBox cmbCustomNumber;
        private System.Windows.Forms.RadioButton rbCustomField;
        private System.Windows.Forms.TextBox TxtAccount2;
        private System.Windows.Forms.Label LblAccount2;
        private System.Windows.Forms.ComboBox cmbCompany;
        private System.Windows.Forms.Label lblCompany;
    }
}
