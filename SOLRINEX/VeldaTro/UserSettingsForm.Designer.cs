namespace SOLRINEX.VeldaTro
{
    partial class UserSettingsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSettingsForm));
            this.txtAPIToken = new System.Windows.Forms.TextBox();
            this.lblAPIToken = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtUserEmail = new System.Windows.Forms.TextBox();
            this.lblCompanyDomain = new System.Windows.Forms.Label();
            this.btnGetAPIToken = new System.Windows.Forms.Button();
            this.gbDefaultSearch = new System.Windows.Forms.GroupBox();
            this.rbLastSearch = new System.Windows.Forms.RadioButton();
            this.rbPerson = new System.Windows.Forms.RadioButton();
            this.rbOrganization = new System.Windows.Forms.RadioButton();
            this.chkNotUsingCRM = new System.Windows.Forms.CheckBox();
            this.lblTaskDays = new System.Windows.Forms.Label();
            this.lblCloseDateDays = new System.Windows.Forms.Label();
            this.nupDefaultTaskDays = new System.Windows.Forms.NumericUpDown();
            this.nupDefaultCloseDateDays = new System.Windows.Forms.NumericUpDown();
            this.chkUpdateCRMOnAutoSave = new System.Windows.Forms.CheckBox();
            this.txtStatusList = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbStatusExceptions = new System.Windows.Forms.RadioButton();
            this.rbStatusinclusions = new System.Windows.Forms.RadioButton();
            this.rbAllStatus = new System.Windows.Forms.RadioButton();
            this.gbDefaultSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupDefaultTaskDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupDefaultCloseDateDays)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtAPIToken
            // 
            resources.ApplyResources(this.txtAPIToken, "txtAPIToken");
            this.txtAPIToken.Name = "txtAPIToken";
            this.txtAPIToken.TextChanged += new System.EventHandler(this.txtAPIToken_TextChanged);
            this.txtAPIToken.Enter += new System.EventHandler(this.txtAPIToken_Enter);
            // 
            // lblAPIToken
            // 
            resources.ApplyResources(this.lblAPIToken, "lblAPIToken");
            this.lblAPIToken.Name = "lblAPIToken";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtUserEmail
            // 
            resources.ApplyResources(this.txtUserEmail, "txtUserEmail");
            this.txtUserEmail.Name = "txtUserEmail";
            // 
            // lblCompanyDomain
            // 
            resources.ApplyResources(this.lblCompanyDomain, "lblCompanyDomain");
            this.lblCompanyDomain.Name = "lblCompanyDomain";
            // 
            // btnGetAPIToken
            // 
            resources.ApplyResources(this.btnGetAPIToken, "btnGetAPIToken");
            this.btnGetAPIToken.Name = "btnGetAPIToken";
            this.btnGetAPIToken.UseVisualStyleBackColor = true;
            this.btnGetAPIToken.Click += new System.EventHandler(this.btnGetAPIToken_Click);
            // 
            // gbDefaultSearch
            // 
            this.gbDefaultSearch.Controls.Add(this.rbLastSearch);
            this.gbDefaultSearch.Controls.Add(this.rbPerson);
            this.gbDefaultSearch.Controls.Add(this.rbOrganization);
            resources.ApplyResources(this.gbDefaultSearch, "gbDefaultSearch");
            this.gbDefaultSearch.Name = "gbDefaultSearch";
            this.gbDefaultSearch.TabStop = false;
            // 
            // rbLastSearch
            // 
            resources.ApplyResources(this.rbLastSearch, "rbLastSearch");
            this.rbLastSearch.Checked = true;
            this.rbLastSearch.Name = "rbLastSearch";
            this.rbLastSearch.TabStop = true;
            this.rbLastSearch.Tag = "LastSearch";
            this.rbLastSearch.UseVisualStyleBackColor = true;
            // 
            // rbPerson
            // 
            resources.ApplyResources(this.rbPerson, "rbPerson");
            this.rbPerson.Name = "rbPerson";
            this.rbPerson.Tag = "Person";
            this.rbPerson.UseVisualStyleBackColor = true;
            // 
            // rbOrganization
            // 
            resources.ApplyResources(this.rbOrganization, "rbOrganization");
            this.rbOrganization.Name = "rbOrganization";
            this.rbOrganization.Tag = "Organization";
            this.rbOrganization.UseVisualStyleBackColor = true;
            // 
            // chkNotUsingCRM
            // 
            resources.ApplyResources(this.chkNotUsingCRM, "chkNotUsingCRM");
            this.chkNotUsingCRM.Name = "chkNotUsingCRM";
            this.chkNotUsingCRM.UseVisualStyleBackColor = true;
            // 
            // lblTaskDays
            // 
            resources.ApplyResources(this.lblTaskDays, "lblTaskDays");
            this.lblTaskDays.Name = "lblTaskDays";
            // 
            // lblCloseDateDays
            // 
            resources.ApplyResources(this.lblCloseDateDays, "lblCloseDateDays");
            this.lblCloseDateDays.Name = "lblCloseDateDays";
            // 
            // nupDefaultTaskDays
            // 
            resources.ApplyResources(this.nupDefaultTaskDays, "nupDefaultTaskDays");
            this.nupDefaultTaskDays.Name = "nupDefaultTaskDays";
            // 
            // nupDefaultCloseDateDays
            // 
            resources.ApplyResources(this.nupDefaultCloseDateDays, "nupDefaultCloseDateDays");
            this.nupDefaultCloseDateDays.Name = "nupDefaultCloseDateDays";
            // 
            // chkUpdateCRMOnAutoSave
            // 
            resources.ApplyResources(this.chkUpdateCRMOnAutoSave, "chkUpdateCRMOnAutoSave");
            this.chkUpdateCRMOnAutoSave.Name = "chkUpdateCRMOnAutoSave";
            this.chkUpdateCRMOnAutoSave.UseVisualStyleBackColor = true;
            // 
            // txtStatusList
            // 
            resources.ApplyResources(this.txtStatusList, "txtStatusList");
            this.txtStatusList.Name = "txtStatusList";
            this.txtStatusList.TextChanged += new System.EventHandler(this.txtStatusList_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbStatusExceptions);
            this.groupBox1.Controls.Add(this.rbStatusinclusions);
            this.groupBox1.Controls.Add(this.rbAllStatus);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rbStatusExceptions
            // 
            resources.ApplyResources(this.rbStatusExceptions, "rbStatusExceptions");
            this.rbStatusExceptions.Name = "rbStatusExceptions";
            this.rbStatusExceptions.UseVisualStyleBackColor = true;
            this.rbStatusExceptions.CheckedChanged += new System.EventHandler(this.rbStatusExceptions_CheckedChanged);
            // 
            // rbStatusinclusions
            // 
            resources.ApplyResources(this.rbStatusinclusions, "rbStatusinclusions");
            this.rbStatusinclusions.Name = "rbStatusinclusions";
            this.rbStatusinclusions.UseVisualStyleBackColor = true;
            this.rbStatusinclusions.CheckedChanged += new System.EventHandler(this.rbStatusinclusions_CheckedChanged);
            // 
            // rbAllStatus
            // 
            resources.ApplyResources(this.rbAllStatus, "rbAllStatus");
            this.rbAllStatus.Checked = true;
            this.rbAllStatus.Name = "rbAllStatus";
            this.rbAllStatus.TabStop = true;
            this.rbAllStatus.UseVisualStyleBackColor = true;
            this.rbAllStatus.CheckedChanged += new System.EventHandler(this.rbAllStatus_CheckedChanged);
            // 
            // UserSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtStatusList);
            this.Controls.Add(this.chkUpdateCRMOnAutoSave);
            this.Controls.Add(this.nupDefaultCloseDateDays);
            this.Controls.Add(this.nupDefaultTaskDays);
            this.Controls.Add(this.lblCloseDateDays);
            this.Controls.Add(this.lblTaskDays);
            this.Controls.Add(this.chkNotUsingCRM);
            this.Controls.Add(this.gbDefaultSearch);
            this.Controls.Add(this.btnGetAPIToken);
            this.Controls.Add(this.txtUserEmail);
            this.Controls.Add(this.lblCompanyDomain);
            this.Controls.Add(this.txtAPIToken);
            this.Controls.Add(this.lblAPIToken);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserSettingsForm";
            this.TopMost = true;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.UserSettingsForm_HelpButtonClicked);
            this.Load += new System.EventHandler(this.UserSettingsForm_Load);
            this.gbDefaultSearch.ResumeLayout(false);
            this.gbDefaultSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupDefaultTaskDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupDefaultCloseDateDays)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox txtAPIToken;
        private System.Windows.Forms.Label lblAPIToken;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtUserEmail;
        private System.Windows.Forms.Label lblCompanyDomain;
        private System.Windows.Forms.Button btnGetAPIToken;
        private System.Windows.Forms.GroupBox gbDefaultSearch;
        private System.Windows.Forms.RadioButton rbLastSearch;
        private System.Windows.Forms.RadioButton rbPerson;
        private System.Windows.Forms.RadioButton rbOrganization;
        private System.Windows.Forms.CheckBox chkNotUsingCRM;
        private System.Windows.Forms.Label lblTaskDays;
        private System.Windows.Forms.Label lblCloseDateDays;
        private System.Windows.Forms.NumericUpDown nupDefaultTaskDays;
        private System.Windows.Forms.NumericUpDown nupDefaultCloseDateDays;
        private System.Windows.Forms.CheckBox chkUpdateCRMOnAutoSave;
        private System.Windows.Forms.TextBox txtStatusList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbAllStatus;
        private System.Windows.Forms.RadioButton rbStatusExceptions;
        private System.Windows.Forms.RadioButton rbStatusinclusions;
    }
}
