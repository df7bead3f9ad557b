namespace SOLRINEX.VeldaTro
{
    partial class AddEditAddressGroup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblAddressGroupName;
        private System.Windows.Forms.TextBox txtAddressGroupName;
        private System.Windows.Forms.Label lblAddress1;
        private System.Windows.Forms.Label lblAddress2;
        private System.Windows.Forms.Label lblAddress3;
        private System.Windows.Forms.Label lblCity;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.Label lblPostalCode;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.ComboBox cmbAddress1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblLoading;
        private System.Windows.Forms.Label lblEntity;
        private System.Windows.Forms.ComboBox cmbEntity;
        private System.Windows.Forms.ComboBox cmbAddress2;
        private System.Windows.Forms.ComboBox cmbAddress3;
        private System.Windows.Forms.ComboBox cmbCity;
        private System.Windows.Forms.ComboBox cmbState;
        private System.Windows.Forms.ComboBox cmbPostalCode;
        private System.Windows.Forms.ComboBox cmbCountry;
        private System.Windows.Forms.TextBox txtEntity;
        private System.Windows.Forms.ComboBox cmbPhone;
        private System.Windows.Forms.ComboBox cmbPhoneExt;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.Label lblPhoneExt;
        private System.Windows.Forms.ComboBox cmbMobile;
        private System.Windows.Forms.Label lblMobile;
        private System.Windows.Forms.ComboBox cmbFax;
        private System.Windows.Forms.Label lblFax;
        private System.Windows.Forms.ComboBox cmbFaxExt;
        private System.Windows.Forms.Label lblFaxExt;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAddressGroupName = new System.Windows.Forms.Label();
            this.txtAddressGroupName = new System.Windows.Forms.TextBox();
            this.lblAddress1 = new System.Windows.Forms.Label();
            this.lblAddress2 = new System.Windows.Forms.Label();
            this.lblAddress3 = new System.Windows.Forms.Label();
            this.lblCity = new System.Windows.Forms.Label();
            this.lblState = new System.Windows.Forms.Label();
            this.lblPostalCode = new System.Windows.Forms.Label();
            this.lblCountry = new System.Windows.Forms.Label();
            this.cmbAddress1 = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblLoading = new System.Windows.Forms.Label();
            this.lblEntity = new System.Windows.Forms.Label();
            this.cmbEntity = new System.Windows.Forms.ComboBox();
            this.cmbAddress2 = new System.Windows.Forms.ComboBox();
            this.cmbAddress3 = new System.Windows.Forms.ComboBox();
            this.cmbCity = new System.Windows.Forms.ComboBox();
            this.cmbState = new System.Windows.Forms.ComboBox();
            this.cmbPostalCode = new System.Windows.Forms.ComboBox();
            this.cmbCountry = new System.Windows.Forms.ComboBox();
            this.txtEntity = new System.Windows.Forms.TextBox();
            this.cmbPhone = new System.Windows.Forms.ComboBox();
            this.cmbPhoneExt = new System.Windows.Forms.ComboBox();
            this.lblPhone = new System.Windows.Forms.Label();
            this.lblPhoneExt = new System.Windows.Forms.Label();
            this.cmbMobile = new System.Windows.Forms.ComboBox();
            this.lblMobile = new System.Windows.Forms.Label();
            this.cmbFax = new System.Windows.Forms.ComboBox();
            this.lblFax = new System.Windows.Forms.Label();
            this.cmbFaxExt = new System.Windows.Forms.ComboBox();
            this.lblFaxExt = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblAddressGroupName
            // 
            this.lblAddressGroupName.AutoSize = true;
            this.lblAddressGroupName.Location = new System.Drawing.Point(16, 13);
            this.lblAddressGroupName.Name = "lblAddressGroupName";
            this.lblAddressGroupName.Size = new System.Drawing.Size(111, 13);
            this.lblAddressGroupName.TabIndex = 0;
            this.lblAddressGroupName.Text = "Address Group Name:";
            // 
            // txtAddressGroupName
            // 
            this.txtAddressGroupName.Enabled = false;
            this.txtAddressGroupName.Location = new System.Drawing.Point(133, 10);
            this.txtAddressGroupName.Name = "txtAddressGroupName";
            this.txtAddressGroupName.Size = new System.Drawing.Size(291, 20);
            this.txtAddressGroupName.TabIndex = 1;
            this.txtAddressGroupName.TextChanged += new System.EventHandler(this.txtAddressGroupName_TextChanged);
            // 
            // lblAddress1
            // 
            this.lblAddress1.AutoSize = true;
            this.lblAddress1.Location = new System.Drawing.Point(16, 66);
            this.lblAddress1.Name = "lblAddress1";
            this.lblAddress1.Size = new System.Drawing.Size(54, 13);
            this.lblAddress1.TabIndex = 2;
            this.lblAddress1.Text = "Address1:";
            // 
            // lblAddress2
            // 
            this.lblAddress2.AutoSize = true;
            this.lblAddress2.Location = new System.Drawing.Point(16, 94);
            this.lblAddress2.Name = "lblAddress2";
            this.lblAddress2.Size = new System.Drawing.Size(54, 13);
            this.lblAddress2.TabIndex = 3;
            this.lblAddress2.Text = "Address2:";
            // 
            // lblAddress3
            // 
            this.lblAddress3.AutoSize = true;
            this.lblAddress3.Location = new System.Drawing.Point(16, 121);
            this.lblAddress3.Name = "lblAddress3";
            this.lblAddress3.Size = new System.Drawing.Size(54, 13);
            this.lblAddress3.TabIndex = 4;
            this.lblAddress3.Text = "Address3:";
            // 
            // lblCity
            // 
            this.lblCity.AutoSize = true;
            this.lblCity.Location = new System.Drawing.Point(16, 145);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(27, 13);
            this.lblCity.TabIndex = 5;
            this.lblCity.Text = "City:";
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(16, 176);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(35, 13);
            this.lblState.TabIndex = 6;
            this.lblState.Text = "State:";
            // 
            // lblPostalCode
            // 
            this.lblPostalCode.AutoSize = true;
            this.lblPostalCode.Location = new System.Drawing.Point(16, 203);
            this.lblPostalCode.Name = "lblPostalCode";
            this.lblPostalCode.Size = new System.Drawing.Size(67, 13);
            this.lblPostalCode.TabIndex = 7;
            this.lblPostalCode.Text = "Postal Code:";
            // 
            // lblCountry
            // 
            this.lblCountry.AutoSize = true;
            this.lblCountry.Location = new System.Drawing.Point(16, 230);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(46, 13);
            this.lblCountry.TabIndex = 8;
            this.lblCountry.Text = "Country:";
            // 
            // cmbAddress1
            // 
            this.cmbAddress1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAddress1.FormattingEnabled = true;
            this.cmbAddress1.Location = new System.Drawing.Point(133, 64);
            this.cmbAddress1.Name = "cmbAddress1";
            this.cmbAddress1.Size = new System.Drawing.Size(291, 21);
            this.cmbAddress1.TabIndex = 9;
            this.cmbAddress1.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(349, 403);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new System.Drawing.Point(268, 403);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblLoading
            // 
            this.lblLoading.AutoSize = true;
            this.lblLoading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoading.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblLoading.Location = new System.Drawing.Point(191, 388);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(71, 15);
            this.lblLoading.TabIndex = 12;
            this.lblLoading.Text = "Loading...";
            // 
            // lblEntity
            // 
            this.lblEntity.AutoSize = true;
            this.lblEntity.Location = new System.Drawing.Point(16, 36);
            this.lblEntity.Name = "lblEntity";
            this.lblEntity.Size = new System.Drawing.Size(39, 13);
            this.lblEntity.TabIndex = 13;
            this.lblEntity.Text = "Entity: ";
            // 
            // cmbEntity
            // 
            this.cmbEntity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEntity.FormattingEnabled = true;
            this.cmbEntity.Location = new System.Drawing.Point(133, 37);
            this.cmbEntity.Name = "cmbEntity";
            this.cmbEntity.Size = new System.Drawing.Size(162, 21);
            this.cmbEntity.TabIndex = 14;
            this.cmbEntity.SelectedIndexChanged += new System.EventHandler(this.cmbEntity_SelectedIndexChanged);
            // 
            // cmbAddress2
            // 
            this.cmbAddress2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAddress2.FormattingEnabled = true;
            this.cmbAddress2.Location = new System.Drawing.Point(133, 91);
            this.cmbAddress2.Name = "cmbAddress2";
            this.cmbAddress2.Size = new System.Drawing.Size(291, 21);
            this.cmbAddress2.TabIndex = 15;
            this.cmbAddress2.Visible = false;
            // 
            // cmbAddress3
            // 
            this.cmbAddress3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAddress3.FormattingEnabled = true;
            this.cmbAddress3.Location = new System.Drawing.Point(133, 118);
            this.cmbAddress3.Name = "cmbAddress3";
            this.cmbAddress3.Size = new System.Drawing.Size(291, 21);
            this.cmbAddress3.TabIndex = 16;
            this.cmbAddress3.Visible = false;
            // 
            // cmbCity
            // 
            this.cmbCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCity.FormattingEnabled = true;
            this.cmbCity.Location = new System.Drawing.Point(133, 145);
            this.cmbCity.Name = "cmbCity";
            this.cmbCity.Size = new System.Drawing.Size(291, 21);
            this.cmbCity.TabIndex = 17;
            this.cmbCity.Visible = false;
            // 
            // cmbState
            // 
            this.cmbState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbState.FormattingEnabled = true;
            this.cmbState.Location = new System.Drawing.Point(133, 173);
            this.cmbState.Name = "cmbState";
            this.cmbState.Size = new System.Drawing.Size(291, 21);
            this.cmbState.TabIndex = 18;
            this.cmbState.Visible = false;
            // 
            // cmbPostalCode
            // 
            this.cmbPostalCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPostalCode.FormattingEnabled = true;
            this.cmbPostalCode.Location = new System.Drawing.Point(133, 200);
            this.cmbPostalCode.Name = "cmbPostalCode";
            this.cmbPostalCode.Size = new System.Drawing.Size(291, 21);
            this.cmbPostalCode.TabIndex = 19;
            this.cmbPostalCode.Visible = false;
            // 
            // cmbCountry
            // 
            this.cmbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCountry.FormattingEnabled = true;
            this.cmbCountry.Location = new System.Drawing.Point(133, 227);
            this.cmbCountry.Name = "cmbCountry";
            this.cmbCountry.Size = new System.Drawing.Size(291, 21);
            this.cmbCountry.TabIndex = 20;
            this.cmbCountry.Visible = false;
            // 
            // txtEntity
            // 
            this.txtEntity.Location = new System.Drawing.Point(133, 37);
            this.txtEntity.Name = "txtEntity";
            this.txtEntity.ReadOnly = true;
            this.txtEntity.Size = new System.Drawing.Size(162, 20);
            this.txtEntity.TabIndex = 21;
            this.txtEntity.Visible = false;
            // 
            // cmbPhone
            // 
            this.cmbPhone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPhone.FormattingEnabled = true;
            this.cmbPhone.Location = new System.Drawing.Point(133, 254);
            this.cmbPhone.Name = "cmbPhone";
            this.cmbPhone.Size = new System.Drawing.Size(291, 21);
            this.cmbPhone.TabIndex = 22;
            this.cmbPhone.Visible = false;
            // 
            // cmbPhoneExt
            // 
            this.cmbPhoneExt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPhoneExt.FormattingEnabled = true;
            this.cmbPhoneExt.Location = new System.Drawing.Point(133, 281);
            this.cmbPhoneExt.Name = "cmbPhoneExt";
            this.cmbPhoneExt.Size = new System.Drawing.Size(291, 21);
            this.cmbPhoneExt.TabIndex = 23;
            this.cmbPhoneExt.Visible = false;
            // 
            // lblPhone
            // 
            this.lblPhone.AutoSize = true;
            this.lblPhone.Location = new System.Drawing.Point(16, 257);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(41, 13);
            this.lblPhone.TabIndex = 24;
            this.lblPhone.Text = "Phone:";
            // 
            // lblPhoneExt
            // 
            this.lblPhoneExt.AutoSize = true;
            this.lblPhoneExt.Location = new System.Drawing.Point(16, 284);
            this.lblPhoneExt.Name = "lblPhoneExt";
            this.lblPhoneExt.Size = new System.Drawing.Size(59, 13);
            this.lblPhoneExt.TabIndex = 25;
            this.lblPhoneExt.Text = "Phone Ext:";
            // 
            // cmbMobile
            // 
            this.cmbMobile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMobile.FormattingEnabled = true;
            this.cmbMobile.Location = new System.Drawing.Point(133, 308);
            this.cmbMobile.Name = "cmbMobile";
            this.cmbMobile.Size = new System.Drawing.Size(291, 21);
            this.cmbMobile.TabIndex = 26;
            this.cmbMobile.Visible = false;
            // 
            // lblMobile
            // 
            this.lblMobile.AutoSize = true;
            this.lblMobile.Location = new System.Drawing.Point(16, 311);
            this.lblMobile.Name = "lblMobile";
            this.lblMobile.Size = new System.Drawing.Size(41, 13);
            this.lblMobile.TabIndex = 27;
            this.lblMobile.Text = "Mobile:";
            // 
            // cmbFax
            // 
            this.cmbFax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFax.FormattingEnabled = true;
            this.cmbFax.Location = new System.Drawing.Point(133, 336);
            this.cmbFax.Name = "cmbFax";
            this.cmbFax.Size = new System.Drawing.Size(291, 21);
            this.cmbFax.TabIndex = 28;
            this.cmbFax.Visible = false;
            // 
            // lblFax
            // 
            this.lblFax.AutoSize = true;
            this.lblFax.Location = new System.Drawing.Point(16, 339);
            this.lblFax.Name = "lblFax";
            this.lblFax.Size = new System.Drawing.Size(27, 13);
            this.lblFax.TabIndex = 29;
            this.lblFax.Text = "Fax:";
            // 
            // cmbFaxExt
            // 
            this.cmbFaxExt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFaxExt.FormattingEnabled = true;
            this.cmbFaxExt.Location = new System.Drawing.Point(133, 364);
            this.cmbFaxExt.Name = "cmbFaxExt";
            this.cmbFaxExt.Size = new System.Drawing.Size(291, 21);
            this.cmbFaxExt.TabIndex = 30;
            this.cmbFaxExt.Visible = false;
            // 
            // lblFaxExt
            // 
            this.lblFaxExt.AutoSize = true;
            this.lblFaxExt.Location = new System.Drawing.Point(17, 367);
            this.lblFaxExt.Name = "lblFaxExt";
            this.lblFaxExt.Size = new System.Drawing.Size(45, 13);
            this.lblFaxExt.TabIndex = 31;
            this.lblFaxExt.Text = "Fax Ext:";
            // 
            // AddEditAddressGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 445);
            this.Controls.Add(this.lblFaxExt);
            this.Controls.Add(this.cmbFaxExt);
            this.Controls.Add(this.lblFax);
            this.Controls.Add(this.cmbFax);
            this.Controls.Add(this.lblMobile);
            this.Controls.Add(this.cmbMobile);
            this.Controls.Add(this.lblPhoneExt);
            this.Controls.Add(this.lblPhone);
            this.Controls.Add(this.cmbPhoneExt);
            this.Controls.Add(this.cmbPhone);
            this.Controls.Add(this.txtEntity);
            this.Controls.Add(this.cmbCountry);
            this.Controls.Add(this.cmbPostalCode);
            this.Controls.Add(this.cmbState);
            this.Controls.Add(this.cmbCity);
            this.Controls.Add(this.cmbAddress3);
            this.Controls.Add(this.cmbAddress2);
            this.Controls.Add(this.cmbEntity);
            this.Controls.Add(this.lblEntity);
            this.Controls.Add(this.lblLoading);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbAddress1);
            this.Controls.Add(this.lblCountry);
            this.Controls.Add(this.lblPostalCode);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.lblCity);
            this.Controls.Add(this.lblAddress3);
            this.Controls.Add(this.lblAddress2);
            this.Controls.Add(this.lblAddress1);
            this.Controls.Add(this.txtAddressGroupName);
            this.Controls.Add(this.lblAddressGroupName);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEditAddressGroup";
            this.Text = "Add Address Group";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.AddEditAddressGroup_HelpButtonClicked);
            this.Shown += new System.EventHandler(this.AddEditAddressGroup_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

       
        #endregion
    }
}
