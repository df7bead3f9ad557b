namespace SOLRINEX.VeldaTro
{
  partial class LicenseManager
  {
    private System.ComponentModel.IContainer components;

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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseManager));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      this.txtLicenseKey1 = new System.Windows.Forms.TextBox();
      this.lblLicenseKey = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.txtLicenseStatus = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.txtExpiryDate = new System.Windows.Forms.TextBox();
      this.btnRenew = new System.Windows.Forms.Button();
      this.btnPurchase = new System.Windows.Forms.Button();
      this.label3 = new System.Windows.Forms.Label();
      this.txtLicenseSeats = new System.Windows.Forms.TextBox();
      this.txtQuoteWerksUsers = new System.Windows.Forms.TextBox();
      this.lblQuoteWerksUsers = new System.Windows.Forms.Label();
      this.txtCRMUsers = new System.Windows.Forms.TextBox();
      this.lblCRMUsers = new System.Windows.Forms.Label();
      this.btnUpdate = new System.Windows.Forms.Button();
      this.btnClose = new System.Windows.Forms.Button();
      this.txtLicenseKey2 = new System.Windows.Forms.TextBox();
      this.txtLicenseKey3 = new System.Windows.Forms.TextBox();
      this.txtLicenseKey4 = new System.Windows.Forms.TextBox();
      this.txtLicenseKey5 = new System.Windows.Forms.TextBox();
      this.txtLicenseKey6 = new System.Windows.Forms.TextBox();
      this.btnLoadLicenseFile = new System.Windows.Forms.Button();
      this.dlgGetLicenseFile = new System.Windows.Forms.OpenFileDialog();
      this.lblMessage = new System.Windows.Forms.Label();
      this.txtQuoteWerksSerial = new System.Windows.Forms.TextBox();
      this.lblQuoteWerksSerial = new System.Windows.Forms.Label();
      this.lblResult = new System.Windows.Forms.Label();
      this.dgvRemoteLicenses = new System.Windows.Forms.DataGridView();
      this.cmnuLicenseMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.tspCreateLicense = new System.Windows.Forms.ToolStripMenuItem();
      this.tspRemoveLicense = new System.Windows.Forms.ToolStripMenuItem();
      this.tspDownloadLicense = new System.Windows.Forms.ToolStripMenuItem();
      this.viewLicenseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.saveRemoteLicenseDlg = new System.Windows.Forms.SaveFileDialog();
      this.txtLicenseType = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.chkEnableRemoteLicenses = new System.Windows.Forms.CheckBox();
      this.btnRefreshRemoteLicenses = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.dgvRemoteLicenses)).BeginInit();
      this.cmnuLicenseMenu.SuspendLayout();
      this.SuspendLayout();
      // 
      // txtLicenseKey1
      // 
      resources.ApplyResources(this.txtLicenseKey1, "txtLicenseKey1");
      this.txtLicenseKey1.Name = "txtLicenseKey1";
      this.txtLicenseKey1.ReadOnly = true;
      // 
      // lblLicenseKey
      // 
      resources.ApplyResources(this.lblLicenseKey, "lblLicenseKey");
      this.lblLicenseKey.Name = "lblLicenseKey";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // txtLicenseStatus
      // 
      resources.ApplyResources(this.txtLicenseStatus, "txtLicenseStatus");
      this.txtLicenseStatus.Name = "txtLicenseStatus";
      this.txtLicenseStatus.ReadOnly = true;
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // txtExpiryDate
      // 
      resources.ApplyResources(this.txtExpiryDate, "txtExpiryDate");
      this.txtExpiryDate.Name = "txtExpiryDate";
      this.txtExpiryDate.ReadOnly = true;
      // 
      // btnRenew
      // 
      resources.ApplyResources(this.btnRenew, "btnRenew");
      this.btnRenew.Name = "btnRenew";
      this.btnRenew.UseVisualStyleBackColor = true;
      this.btnRenew.Click += new System.EventHandler(this.btnRenew_Click);
      // 
      // btnPurchase
      // 
      resources.ApplyResources(this.btnPurchase, "btnPurchase");
      this.btnPurchase.Name = "btnPurchase";
      this.btnPurchase.UseVisualStyleBackColor = true;
      this.btnPurchase.Click += new System.EventHandler(this.btnPurchase_Click);
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // txtLicenseSeats
      // 
      resources.ApplyResources(this.txtLicenseSeats, "txtLicenseSeats");
      this.txtLicenseSeats.Name = "txtLicenseSeats";
      this.txtLicenseSeats.ReadOnly = true;
      // 
      // txtQuoteWerksUsers
      // 
      resources.ApplyResources(this.txtQuoteWerksUsers, "txtQuoteWerksUsers");
      this.txtQuoteWerksUsers.Name = "txtQuoteWerksUsers";
      this.txtQuoteWerksUsers.ReadOnly = true;
      // 
      // lblQuoteWerksUsers
      // 
      resources.ApplyResources(this.lblQuoteWerksUsers, "lblQuoteWerksUsers");
      this.lblQuoteWerksUsers.Name = "lblQuoteWerksUsers";
      // 
      // txtCRMUsers
      // 
      resources.ApplyResources(this.txtCRMUsers, "txtCRMUsers");
      this.txtCRMUsers.Name = "txtCRMUsers";
      this.txtCRMUsers.ReadOnly = true;
      // 
      // lblCRMUsers
      // 
      resources.ApplyResources(this.lblCRMUsers, "lblCRMUsers");
      this.lblCRMUsers.Name = "lblCRMUsers";
      // 
      // btnUpdate
      // 
      resources.ApplyResources(this.btnUpdate, "btnUpdate");
      this.btnUpdate.Name = "btnUpdate";
      this.btnUpdate.UseVisualStyleBackColor = true;
      this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
      // 
      // btnClose
      // 
      resources.ApplyResources(this.btnClose, "btnClose");
      this.btnClose.Name = "btnClose";
      this.btnClose.UseVisualStyleBackColor = true;
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // txtLicenseKey2
      // 
      resources.ApplyResources(this.txtLicenseKey2, "txtLicenseKey2");
      this.txtLicenseKey2.Name = "txtLicenseKey2";
      this.txtLicenseKey2.ReadOnly = true;
      // 
      // txtLicenseKey3
      // 
      resources.ApplyResources(this.txtLicenseKey3, "txtLicenseKey3");
      this.txtLicenseKey3.Name = "txtLicenseKey3";
      this.txtLicenseKey3.ReadOnly = true;
      // 
      // txtLicenseKey4
      // 
      resources.ApplyResources(this.txtLicenseKey4, "txtLicenseKey4");
      this.txtLicenseKey4.Name = "txtLicenseKey4";
      this.txtLicenseKey4.ReadOnly = true;
      // 
      // txtLicenseKey5
      // 
      resources.ApplyResources(this.txtLicenseKey5, "txtLicenseKey5");
      this.txtLicenseKey5.Name = "txtLicenseKey5";
      this.txtLicenseKey5.ReadOnly = true;
      // 
      // txtLicenseKey6
      // 
      resources.ApplyResources(this.txtLicenseKey6, "txtLicenseKey6");
      this.txtLicenseKey6.Name = "txtLicenseKey6";
      this.txtLicenseKey6.ReadOnly = true;
      // 
      // btnLoadLicenseFile
      // 
      resources.ApplyResources(this.btnLoadLicenseFile, "btnLoadLicenseFile");
      this.btnLoadLicenseFile.Name = "btnLoadLicenseFile";
      this.btnLoadLicenseFile.UseVisualStyleBackColor = true;
      this.btnLoadLicenseFile.Click += new System.EventHandler(this.btnLoadLicenseFile_Click);
      // 
      // lblMessage
      // 
      resources.ApplyResources(this.lblMessage, "lblMessage");
      this.lblMessage.ForeColor = System.Drawing.Color.Blue;
      this.lblMessage.Name = "lblMessage";
      // 
      // txtQuoteWerksSerial
      // 
      resources.ApplyResources(this.txtQuoteWerksSerial, "txtQuoteWerksSerial");
      this.txtQuoteWerksSerial.Name = "txtQuoteWerksSerial";
      this.txtQuoteWerksSerial.ReadOnly = true;
      // 
      // lblQuoteWerksSerial
      // 
      resources.ApplyResources(this.lblQuoteWerksSerial, "lblQuoteWerksSerial");
      this.lblQuoteWerksSerial.Name = "lblQuoteWerksSerial";
      // 
      // lblResult
      // 
      resources.ApplyResources(this.lblResult, "lblResult");
      this.lblResult.Name = "lblResult";
      // 
      // dgvRemoteLicenses
      // 
      this.dgvRemoteLicenses.AllowUserToAddRows = false;
      this.dgvRemoteLicenses.AllowUserToDeleteRows = false;
      resources.ApplyResources(this.dgvRemoteLicenses, "dgvRemoteLicenses");
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dgvRemoteLicenses.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.dgvRemoteLicenses.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvRemoteLicenses.ContextMenuStrip = this.cmnuLicenseMenu;
      this.dgvRemoteLicenses.MultiSelect = false;
      this.dgvRemoteLicenses.Name = "dgvRemoteLicenses";
      this.dgvRemoteLicenses.ReadOnly = true;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dgvRemoteLicenses.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
      this.dgvRemoteLicenses.RowHeadersVisible = false;
      this.dgvRemoteLicenses.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      // 
      // cmnuLicenseMenu
      // 
      this.cmnuLicenseMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspCreateLicense,
            this.tspRemoveLicense,
            this.tspDownloadLicense,
            this.viewLicenseToolStripMenuItem});
      this.cmnuLicenseMenu.Name = "cmnuLicenseMenu";
      resources.ApplyResources(this.cmnuLicenseMenu, "cmnuLicenseMenu");
      this.cmnuLicenseMenu.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuLicenseMenu_Opening);
      // 
      // tspCreateLicense
      // 
      this.tspCreateLicense.Name = "tspCreateLicense";
      resources.ApplyResources(this.tspCreateLicense, "tspCreateLicense");
      this.tspCreateLicense.Click += new System.EventHandler(this.tspCreateLicense_Click);
      // 
      // tspRemoveLicense
      // 
      this.tspRemoveLicense.Name = "tspRemoveLicense";
      resources.ApplyResources(this.tspRemoveLicense, "tspRemoveLicense");
      this.tspRemoveLicense.Click += new System.EventHandler(this.tspRemoveLicense_Click);
      // 
      // tspDownloadLicense
      // 
      this.tspDownloadLicense.Name = "tspDownloadLicense";
      resources.ApplyResources(this.tspDownloadLicense, "tspDownloadLicense");
      this.tspDownloadLicense.Click += new System.EventHandler(this.tspDownloadLicense_Click);
      // 
      // viewLicenseToolStripMenuItem
      // 
      this.viewLicenseToolStripMenuItem.Name = "viewLicenseToolStripMenuItem";
      resources.ApplyResources(this.viewLicenseToolStripMenuItem, "viewLicenseToolStripMenuItem");
      this.viewLicenseToolStripMenuItem.Click += new System.EventHandler(this.viewLicenseToolStripMenuItem_Click);
      // 
      // saveRemoteLicenseDlg
      // 
      this.saveRemoteLicenseDlg.DefaultExt = "grtlicense";
      resources.ApplyResources(this.saveRemoteLicenseDlg, "saveRemoteLicenseDlg");
      // 
      // txtLicenseType
      // 
      resources.ApplyResources(this.txtLicenseType, "txtLicenseType");
      this.txtLicenseType.Name = "txtLicenseType";
      this.txtLicenseType.ReadOnly = true;
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // chkEnableRemoteLicenses
      // 
      resources.ApplyResources(this.chkEnableRemoteLicenses, "chkEnableRemoteLicenses");
      this.chkEnableRemoteLicenses.Name = "chkEnableRemoteLicenses";
      this.chkEnableRemoteLicenses.UseVisualStyleBackColor = true;
      this.chkEnableRemoteLicenses.CheckedChanged += new System.EventHandler(this.chkEnableRemoteLicenses_CheckedChanged);
      // 
      // btnRefreshRemoteLicenses
      // 
      resources.ApplyResources(this.btnRefreshRemoteLicenses, "btnRefreshRemoteLicenses");
      this.btnRefreshRemoteLicenses.Name = "btnRefreshRemoteLicenses";
      this.btnRefreshRemoteLicenses.UseVisualStyleBackColor = true;
      this.btnRefreshRemoteLicenses.Click += new System.EventHandler(this.btnRefreshRemoteLicenses_Click);
      // 
      // LicenseManager
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btnRefreshRemoteLicenses);
      this.Controls.Add(this.chkEnableRemoteLicenses);
      this.Controls.Add(this.lblQuoteWerksSerial);
      this.Controls.Add(this.txtQuoteWerksSerial);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.txtLicenseType);
      this.Controls.Add(this.dgvRemoteLicenses);
      this.Controls.Add(this.lblResult);
      this.Controls.Add(this.lblMessage);
      this.Controls.Add(this.btnLoadLicenseFile);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.btnUpdate);
      this.Controls.Add(this.txtCRMUsers);
      this.Controls.Add(this.lblCRMUsers);
      this.Controls.Add(this.txtQuoteWerksUsers);
      this.Controls.Add(this.lblQuoteWerksUsers);
      this.Controls.Add(this.txtLicenseSeats);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.btnPurchase);
      this.Controls.Add(this.btnRenew);
      this.Controls.Add(this.txtExpiryDate);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.txtLicenseStatus);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.txtLicenseKey6);
      this.Controls.Add(this.txtLicenseKey5);
      this.Controls.Add(this.txtLicenseKey4);
      this.Controls.Add(this.txtLicenseKey3);
      this.Controls.Add(this.txtLicenseKey2);
      this.Controls.Add(this.lblLicenseKey);
      this.Controls.Add(this.txtLicenseKey1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.HelpButton = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "LicenseManager";
      this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.LicenseManager_HelpButtonClicked);
      this.Load += new System.EventHandler(this.LicenseManager_Load);
      this.Shown += new System.EventHandler(this.LicenseManager_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.dgvRemoteLicenses)).EndInit();
      this.cmnuLicenseMenu.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TextBox txtLicenseKey1;
    private System.Windows.Forms.Label lblLicenseKey;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox txtLicenseStatus;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox txtExpiryDate;
    private System.Windows.Forms.Button btnRenew;
    private System.Windows.Forms.Button btnPurchase;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox txtLicenseSeats;
    private System.Windows.Forms.TextBox txtQuoteWerksUsers;
    private System.Windows.Forms.Label lblQuoteWerksUsers;
    private System.Windows.Forms.TextBox txtCRMUsers;
    private System.Windows.Forms.Label lblCRMUsers;
    private System.Windows.Forms.Button btnUpdate;
    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.TextBox txtLicenseKey2;
    private System.Windows.Forms.TextBox txtLicenseKey3;
    private System.Windows.Forms.TextBox txtLicenseKey4;
    private System.Windows.Forms.TextBox txtLicenseKey5;
    private System.Windows.Forms.TextBox txtLicenseKey6;
    private System.Windows.Forms.Button btnLoadLicenseFile;
    private System.Windows.Forms.OpenFileDialog dlgGetLicenseFile;
    private System.Windows.Forms.Label lblMessage;
    private System.Windows.Forms.TextBox txtQuoteWerksSerial;
    private System.Windows.Forms.Label lblQuoteWerksSerial;
    private System.Windows.Forms.Label lblResult;
    private System.Windows.Forms.DataGridView dgvRemoteLicenses;
    private System.Windows.Forms.ContextMenuStrip cmnuLicenseMenu;
    private System.Windows.Forms.ToolStripMenuItem tspCreateLicense;
    private System.Windows.Forms.ToolStripMenuItem tspRemoveLicense;
    private System.Windows.Forms.ToolStripMenuItem tspDownloadLicense;
    private System.Windows.Forms.SaveFileDialog saveRemoteLicenseDlg;
    private System.Windows.Forms.TextBox txtLicenseType;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.ToolStripMenuItem viewLicenseToolStripMenuItem;
    private System.Windows.Forms.CheckBox chkEnableRemoteLicenses;
    private System.Windows.Forms.Button btnRefreshRemoteLicenses;
  }
}
