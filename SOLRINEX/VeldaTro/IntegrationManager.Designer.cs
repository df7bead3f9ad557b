namespace SOLRINEX.VeldaTro
{
    partial class IntegrationManager
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnCloseMe;
        private System.Windows.Forms.NotifyIcon niIntegrationManager;
        private System.Windows.Forms.ContextMenuStrip cmsIntegrationManager;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpen;
        private System.Windows.Forms.ToolStripMenuItem tsmiShutdown;
        private System.Windows.Forms.ToolStripMenuItem tsmiSettings;
        private System.Windows.Forms.Label lblQWConnectionText;
        private System.Windows.Forms.Label lblCRMConnectionText;
        private System.Windows.Forms.ToolStripMenuItem tsmiUserSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmiLicenseManager;
        private System.Windows.Forms.Label lblStarting;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.Button btnUserSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;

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
            this.components = new System.ComponentModel.Container();
            this.btnSettings = new System.Windows.Forms.Button();
            this.btnCloseMe = new System.Windows.Forms.Button();
            this.niIntegrationManager = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsIntegrationManager = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUserSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLicenseManager = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShutdown = new System.Windows.Forms.ToolStripMenuItem();
            this.lblQWConnectionText = new System.Windows.Forms.Label();
            this.lblCRMConnectionText = new System.Windows.Forms.Label();
            this.lblStarting = new System.Windows.Forms.Label();
            this.btnUserSettings = new System.Windows.Forms.Button();
            this.cmsIntegrationManager.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSettings
            // 
            this.btnSettings.Location = new System.Drawing.Point(69, 108);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(75, 23);
            this.btnSettings.TabIndex = 6;
            this.btnSettings.Text = "Settings";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Visible = false;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_click);
            // 
            // btnCloseMe
            // 
            this.btnCloseMe.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCloseMe.Location = new System.Drawing.Point(251, 108);
            this.btnCloseMe.Name = "btnCloseMe";
            this.btnCloseMe.Size = new System.Drawing.Size(75, 23);
            this.btnCloseMe.TabIndex = 7;
            this.btnCloseMe.Text = "Close";
            this.btnCloseMe.UseVisualStyleBackColor = true;
            this.btnCloseMe.Visible = false;
            this.btnCloseMe.Click += new System.EventHandler(this.btnCloseMe_Click);
            // 
            // niIntegrationManager
            // 
            this.niIntegrationManager.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.niIntegrationManager.BalloonTipText = "Connected To QuoteWerks and Pipedrive";
            this.niIntegrationManager.BalloonTipTitle = "VeldaTro";
            this.niIntegrationManager.ContextMenuStrip = this.cmsIntegrationManager;
            this.niIntegrationManager.Text = "VeldaTro Integration Manager";
            this.niIntegrationManager.Visible = true;
            this.niIntegrationManager.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.niIntegrationManager_MouseDoubleClick);
            // 
            // cmsIntegrationManager
            // 
            this.cmsIntegrationManager.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOpen,
            this.tsmiSettings,
            this.tsmiUserSettings,
            this.tsmiLicenseManager,
            this.tsmiHelp,
            this.tsmiExit});
            this.cmsIntegrationManager.Name = "cmsIntegrationManager";
            this.cmsIntegrationManager.Size = new System.Drawing.Size(164, 136);
            // 
            // tsmiOpen
            // 
            this.tsmiOpen.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.tsmiOpen.Name = "tsmiOpen";
            this.tsmiOpen.Size = new System.Drawing.Size(163, 22);
            this.tsmiOpen.Text = "Open";
            this.tsmiOpen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tsmiOpen_MouseUp);
            // 
            // tsmiSettings
            // 
            this.tsmiSettings.Name = "tsmiSettings";
            this.tsmiSettings.Size = new System.Drawing.Size(163, 22);
            this.tsmiSettings.Text = "Settings";
            this.tsmiSettings.Click += new System.EventHandler(this.tsmiSettings_Click);
            // 
            // tsmiUserSettings
            // 
            this.tsmiUserSettings.Name = "tsmiUserSettings";
            this.tsmiUserSettings.Size = new System.Drawing.Size(163, 22);
            this.tsmiUserSettings.Text = "User Settings";
            this.tsmiUserSettings.Click += new System.EventHandler(this.tsmiUserSettings_Click);
            // 
            // tsmiLicenseManager
            // 
            this.tsmiLicenseManager.Name = "tsmiLicenseManager";
            this.tsmiLicenseManager.Size = new System.Drawing.Size(163, 22);
            this.tsmiLicenseManager.Text = "License Manager";
            this.tsmiLicenseManager.Click += new System.EventHandler(this.tsmiLicenseManager_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(163, 22);
            this.tsmiHelp.Text = "Help";
            this.tsmiHelp.Click += new System.EventHandler(this.tsmiHelp_Click);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Size = new System.Drawing.Size(163, 22);
            this.tsmiExit.Text = "Exit";
            this.tsmiExit.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // tsmiShutdown
            // 
            this.tsmiShutdown.Name = "tsmiShutdown";
            this.tsmiShutdown.Size = new System.Drawing.Size(152, 22);
            this.tsmiShutdown.Text = "Shutdown";
            // 
            // lblQWConnectionText
            // 
            this.lblQWConnectionText.AutoSize = true;
            this.lblQWConnectionText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQWConnectionText.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblQWConnectionText.Location = new System.Drawing.Point(16, 9);
            this.lblQWConnectionText.Name = "lblQWConnectionText";
            this.lblQWConnectionText.Size = new System.Drawing.Size(188, 16);
            this.lblQWConnectionText.TabIndex = 8;
            this.lblQWConnectionText.Text = "Connected to QuoteWerks";
            // 
            // lblCRMConnectionText
            // 
            this.lblCRMConnectionText.AutoSize = true;
            this.lblCRMConnectionText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCRMConnectionText.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblCRMConnectionText.Location = new System.Drawing.Point(16, 42);
            this.lblCRMConnectionText.Name = "lblCRMConnectionText";
            this.lblCRMConnectionText.Size = new System.Drawing.Size(170, 16);
            this.lblCRMConnectionText.TabIndex = 9;
            this.lblCRMConnectionText.Text = "Connected to Pipedrive";
            // 
            // lblStarting
            // 
            this.lblStarting.AutoSize = true;
            this.lblStarting.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStarting.ForeColor = System.Drawing.Color.Orange;
            this.lblStarting.Location = new System.Drawing.Point(16, 74);
            this.lblStarting.Name = "lblStarting";
            this.lblStarting.Size = new System.Drawing.Size(73, 16);
            this.lblStarting.TabIndex = 10;
            this.lblStarting.Text = "Starting...";
            this.lblStarting.Visible = false;
            // 
            // btnUserSettings
            // 
            this.btnUserSettings.Location = new System.Drawing.Point(150, 108);
            this.btnUserSettings.Name = "btnUserSettings";
            this.btnUserSettings.Size = new System.Drawing.Size(95, 23);
            this.btnUserSettings.TabIndex = 11;
            this.btnUserSettings.Text = "User Settings";
            this.btnUserSettings.UseVisualStyleBackColor = true;
            this.btnUserSettings.Visible = false;
            this.btnUserSettings.Click += new System.EventHandler(this.btnUserSettings_Click);
            // 
            // IntegrationManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCloseMe;
            this.ClientSize = new System.Drawing.Size(338, 143);
            this.Controls.Add(this.btnUserSettings);
            this.Controls.Add(this.lblStarting);
            this.Controls.Add(this.lblCRMConnectionText);
            this.Controls.Add(this.lblQWConnectionText);
            this.Controls.Add(this.btnCloseMe);
            this.Controls.Add(this.btnSettings);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IntegrationManager";
            this.Text = "VeldaTro 3.0.1";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.IntegrationManager_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IntegrationManager_FormClosing);
            this.Load += new System.EventHandler(this.IntegrationManager_Load);
            this.ResizeBegin += new System.EventHandler(this.IntegrationManager_Resize);
            this.Resize += new System.EventHandler(this.IntegrationManager_Resize);
            this.cmsIntegrationManager.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
