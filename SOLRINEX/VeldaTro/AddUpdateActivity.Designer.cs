namespace SOLRINEX.VeldaTro
{
    partial class AddUpdateActivity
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
            this.btnAddActivityAndClose = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtActivityNote = new System.Windows.Forms.TextBox();
            this.lblDuration = new System.Windows.Forms.Label();
            this.dteActivityTime = new System.Windows.Forms.DateTimePicker();
            this.lblActivityTime = new System.Windows.Forms.Label();
            this.dteActivityDate = new System.Windows.Forms.DateTimePicker();
            this.lblActivityDate = new System.Windows.Forms.Label();
            this.cmbAssignTo = new System.Windows.Forms.ComboBox();
            this.lblAssignTo = new System.Windows.Forms.Label();
            this.cmbActivityType = new System.Windows.Forms.ComboBox();
            this.lblActivityType = new System.Windows.Forms.Label();
            this.lblActivitySubject = new System.Windows.Forms.Label();
            this.txtActivitySubject = new System.Windows.Forms.TextBox();
            this.btnAddActivityAndNew = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSetToExpiryDate = new System.Windows.Forms.Button();
            this.chkNoTime = new System.Windows.Forms.CheckBox();
            this.chkBoxMarkAsDone = new System.Windows.Forms.CheckBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.numDurationDays = new System.Windows.Forms.NumericUpDown();
            this.numDurationHours = new System.Windows.Forms.NumericUpDown();
            this.numDurationMinutes = new System.Windows.Forms.NumericUpDown();
            this.lblDurationDays = new System.Windows.Forms.Label();
            this.lblDurationHours = new System.Windows.Forms.Label();
            this.lblDurationMinutes = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numDurationDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDurationHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDurationMinutes)).BeginInit();
            this.SuspendLayout();
            // 
            // btnAddActivityAndClose
            // 
            this.btnAddActivityAndClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddActivityAndClose.Location = new System.Drawing.Point(371, 410);
            this.btnAddActivityAndClose.Name = "btnAddActivityAndClose";
            this.btnAddActivityAndClose.Size = new System.Drawing.Size(75, 23);
            this.btnAddActivityAndClose.TabIndex = 29;
            this.btnAddActivityAndClose.Text = "OK";
            this.btnAddActivityAndClose.UseVisualStyleBackColor = true;
            this.btnAddActivityAndClose.Click += new System.EventHandler(this.btnAddActivityAndClose_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 267);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "Notes";
            // 
            // txtActivityNote
            // 
            this.txtActivityNote.Location = new System.Drawing.Point(80, 267);
            this.txtActivityNote.Multiline = true;
            this.txtActivityNote.Name = "txtActivityNote";
            this.txtActivityNote.Size = new System.Drawing.Size(366, 82);
            this.txtActivityNote.TabIndex = 27;
            // 
            // lblDuration
            // 
            this.lblDuration.AutoSize = true;
            this.lblDuration.Location = new System.Drawing.Point(20, 226);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Size = new System.Drawing.Size(47, 13);
            this.lblDuration.TabIndex = 25;
            this.lblDuration.Text = "Duration";
            this.lblDuration.Visible = false;
            // 
            // dteActivityTime
            // 
            this.dteActivityTime.CustomFormat = "HH:mm";
            this.dteActivityTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dteActivityTime.Location = new System.Drawing.Point(81, 182);
            this.dteActivityTime.Name = "dteActivityTime";
            this.dteActivityTime.ShowUpDown = true;
            this.dteActivityTime.Size = new System.Drawing.Size(164, 20);
            this.dteActivityTime.TabIndex = 24;
            this.dteActivityTime.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dteActivityTime.ValueChanged += new System.EventHandler(this.dteActivityTime_ValueChanged);
            // 
            // lblActivityTime
            // 
            this.lblActivityTime.AutoSize = true;
            this.lblActivityTime.Location = new System.Drawing.Point(20, 190);
            this.lblActivityTime.Name = "lblActivityTime";
            this.lblActivityTime.Size = new System.Drawing.Size(30, 13);
            this.lblActivityTime.TabIndex = 23;
            this.lblActivityTime.Text = "Time";
            this.lblActivityTime.Visible = false;
            // 
            // dteActivityDate
            // 
            this.dteActivityDate.CustomFormat = " ";
            this.dteActivityDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dteActivityDate.Location = new System.Drawing.Point(81, 149);
            this.dteActivityDate.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dteActivityDate.Name = "dteActivityDate";
            this.dteActivityDate.Size = new System.Drawing.Size(269, 20);
            this.dteActivityDate.TabIndex = 22;
            this.dteActivityDate.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dteActivityDate.ValueChanged += new System.EventHandler(this.dteActivityDate_ValueChanged);
            // 
            // lblActivityDate
            // 
            this.lblActivityDate.AutoSize = true;
            this.lblActivityDate.Location = new System.Drawing.Point(20, 149);
            this.lblActivityDate.Name = "lblActivityDate";
            this.lblActivityDate.Size = new System.Drawing.Size(30, 13);
            this.lblActivityDate.TabIndex = 21;
            this.lblActivityDate.Text = "Date";
            // 
            // cmbAssignTo
            // 
            this.cmbAssignTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAssignTo.FormattingEnabled = true;
            this.cmbAssignTo.Location = new System.Drawing.Point(81, 107);
            this.cmbAssignTo.Name = "cmbAssignTo";
            this.cmbAssignTo.Size = new System.Drawing.Size(164, 21);
            this.cmbAssignTo.TabIndex = 20;
            // 
            // lblAssignTo
            // 
            this.lblAssignTo.AutoSize = true;
            this.lblAssignTo.Location = new System.Drawing.Point(20, 107);
            this.lblAssignTo.Name = "lblAssignTo";
            this.lblAssignTo.Size = new System.Drawing.Size(54, 13);
            this.lblAssignTo.TabIndex = 19;
            this.lblAssignTo.Text = "Assign To";
            // 
            // cmbActivityType
            // 
            this.cmbActivityType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbActivityType.FormattingEnabled = true;
            this.cmbActivityType.Location = new System.Drawing.Point(80, 69);
            this.cmbActivityType.Name = "cmbActivityType";
            this.cmbActivityType.Size = new System.Drawing.Size(165, 21);
            this.cmbActivityType.TabIndex = 18;
            // 
            // lblActivityType
            // 
            this.lblActivityType.AutoSize = true;
            this.lblActivityType.Location = new System.Drawing.Point(20, 72);
            this.lblActivityType.Name = "lblActivityType";
            this.lblActivityType.Size = new System.Drawing.Size(31, 13);
            this.lblActivityType.TabIndex = 17;
            this.lblActivityType.Text = "Type";
            // 
            // lblActivitySubject
            // 
            this.lblActivitySubject.AutoSize = true;
            this.lblActivitySubject.Location = new System.Drawing.Point(20, 31);
            this.lblActivitySubject.Name = "lblActivitySubject";
            this.lblActivitySubject.Size = new System.Drawing.Size(43, 13);
            this.lblActivitySubject.TabIndex = 16;
            this.lblActivitySubject.Text = "Subject";
            // 
            // txtActivitySubject
            // 
            this.txtActivitySubject.Location = new System.Drawing.Point(80, 28);
            this.txtActivitySubject.Name = "txtActivitySubject";
            this.txtActivitySubject.Size = new System.Drawing.Size(366, 20);
            this.txtActivitySubject.TabIndex = 15;
            // 
            // btnAddActivityAndNew
            // 
            this.btnAddActivityAndNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddActivityAndNew.Location = new System.Drawing.Point(290, 410);
            this.btnAddActivityAndNew.Name = "btnAddActivityAndNew";
            this.btnAddActivityAndNew.Size = new System.Drawing.Size(75, 23);
            this.btnAddActivityAndNew.TabIndex = 31;
            this.btnAddActivityAndNew.Text = "Add+New";
            this.btnAddActivityAndNew.UseVisualStyleBackColor = true;
            this.btnAddActivityAndNew.Click += new System.EventHandler(this.btnAddActivityAndNew_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(209, 410);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSetToExpiryDate
            // 
            this.btnSetToExpiryDate.Location = new System.Drawing.Point(356, 149);
            this.btnSetToExpiryDate.Name = "btnSetToExpiryDate";
            this.btnSetToExpiryDate.Size = new System.Drawing.Size(75, 23);
            this.btnSetToExpiryDate.TabIndex = 33;
            this.btnSetToExpiryDate.Text = "<--Exp Date";
            this.btnSetToExpiryDate.UseVisualStyleBackColor = true;
            this.btnSetToExpiryDate.Click += new System.EventHandler(this.btnSetToExpiryDate_Click);
            // 
            // chkNoTime
            // 
            this.chkNoTime.AutoSize = true;
            this.chkNoTime.Location = new System.Drawing.Point(252, 185);
            this.chkNoTime.Name = "chkNoTime";
            this.chkNoTime.Size = new System.Drawing.Size(66, 17);
            this.chkNoTime.TabIndex = 34;
            this.chkNoTime.Text = "No Time";
            this.chkNoTime.UseVisualStyleBackColor = true;
            this.chkNoTime.CheckedChanged += new System.EventHandler(this.chkNoTime_CheckedChanged);
            // 
            // chkBoxMarkAsDone
            // 
            this.chkBoxMarkAsDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkBoxMarkAsDone.AutoSize = true;
            this.chkBoxMarkAsDone.Location = new System.Drawing.Point(23, 410);
            this.chkBoxMarkAsDone.Name = "chkBoxMarkAsDone";
            this.chkBoxMarkAsDone.Size = new System.Drawing.Size(91, 17);
            this.chkBoxMarkAsDone.TabIndex = 35;
            this.chkBoxMarkAsDone.Text = "Mark as done";
            this.chkBoxMarkAsDone.UseVisualStyleBackColor = true;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblMessage.Location = new System.Drawing.Point(20, 372);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 15);
            this.lblMessage.TabIndex = 36;
            // 
            // numDurationDays
            // 
            this.numDurationDays.Location = new System.Drawing.Point(83, 225);
            this.numDurationDays.Name = "numDurationDays";
            this.numDurationDays.Size = new System.Drawing.Size(44, 20);
            this.numDurationDays.TabIndex = 38;
            // 
            // numDurationHours
            // 
            this.numDurationHours.Location = new System.Drawing.Point(133, 225);
            this.numDurationHours.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.numDurationHours.Name = "numDurationHours";
            this.numDurationHours.Size = new System.Drawing.Size(44, 20);
            this.numDurationHours.TabIndex = 39;
            // 
            // numDurationMinutes
            // 
            this.numDurationMinutes.Increment = new decimal(new int[] { 15, 0, 0, 0 });
            this.numDurationMinutes.Location = new System.Drawing.Point(183, 226);
            this.numDurationMinutes.Maximum = new decimal(new int[] { 45, 0, 0, 0 });
            this.numDurationMinutes.Name = "numDurationMinutes";
            this.numDurationMinutes.Size = new System.Drawing.Size(44, 20);
            this.numDurationMinutes.TabIndex = 40;
            this.numDurationMinutes.Value = new decimal(new int[] { 15, 0, 0, 0 });
            // 
            // lblDurationDays
            // 
            this.lblDurationDays.AutoSize = true;
            this.lblDurationDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDurationDays.Location = new System.Drawing.Point(83, 209);
            this.lblDurationDays.Name = "lblDurationDays";
            this.lblDurationDays.Size = new System.Drawing.Size(31, 13);
            this.lblDurationDays.TabIndex = 41;
            this.lblDurationDays.Text = "Days";
            // 
            // lblDurationHours
            // 
            this.lblDurationHours.AutoSize = true;
            this.lblDurationHours.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDurationHours.Location = new System.Drawing.Point(130, 209);
            this.lblDurationHours.Name = "lblDurationHours";
            this.lblDurationHours.Size = new System.Drawing.Size(34, 13);
            this.lblDurationHours.TabIndex = 42;
            this.lblDurationHours.Text = "Hours";
            // 
            // lblDurationMinutes
            // 
            this.lblDurationMinutes.AutoSize = true;
            this.lblDurationMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDurationMinutes.Location = new System.Drawing.Point(180, 209);
            this.lblDurationMinutes.Name = "lblDurationMinutes";
            this.lblDurationMinutes.Size = new System.Drawing.Size(44, 13);
            this.lblDurationMinutes.TabIndex = 43;
            this.lblDurationMinutes.Text = "Minutes";
            // 
            // AddUpdateActivity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(473, 453);
            this.Controls.Add(this.lblDurationMinutes);
            this.Controls.Add(this.lblDurationHours);
            this.Controls.Add(this.lblDurationDays);
            this.Controls.Add(this.numDurationMinutes);
            this.Controls.Add(this.numDurationHours);
            this.Controls.Add(this.numDurationDays);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.chkBoxMarkAsDone);
            this.Controls.Add(this.chkNoTime);
            this.Controls.Add(this.btnSetToExpiryDate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAddActivityAndNew);
            this.Controls.Add(this.btnAddActivityAndClose);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtActivityNote);
            this.Controls.Add(this.lblDuration);
            this.Controls.Add(this.dteActivityTime);
            this.Controls.Add(this.lblActivityTime);
            this.Controls.Add(this.dteActivityDate);
            this.Controls.Add(this.lblActivityDate);
            this.Controls.Add(this.cmbAssignTo);
            this.Controls.Add(this.lblAssignTo);
            this.Controls.Add(this.cmbActivityType);
            this.Controls.Add(this.lblActivityType);
            this.Controls.Add(this.lblActivitySubject);
            this.Controls.Add(this.txtActivitySubject);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddUpdateActivity";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AddUpdateActivity";
            this.TopMost = true;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.AddUpdateActivity_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AddUpdateActivity_FormClosed);
            this.Load += new System.EventHandler(this.AddUpdateActivity_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numDurationDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDurationHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDurationMinutes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnAddActivityAndClose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtActivityNote;
        private System.Windows.Forms.Label lblDuration;
        private System.Windows.Forms.DateTimePicker dteActivityTime;
        private System.Windows.Forms.Label lblActivityTime;
        private System.Windows.Forms.DateTimePicker dteActivityDate;
        private System.Windows.Forms.Label lblActivityDate;
        private System.Windows.Forms.ComboBox cmbAssignTo;
        private System.Windows.Forms.Label lblAssignTo;
        private System.Windows.Forms.ComboBox cmbActivityType;
        private System.Windows.Forms.Label lblActivityType;
        private System.Windows.Forms.Label lblActivitySubject;
        private System.Windows.Forms.TextBox txtActivitySubject;
        private System.Windows.Forms.Button btnAddActivityAndNew;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSetToExpiryDate;
        private System.Windows.Forms.CheckBox chkNoTime;
        private System.Windows.Forms.CheckBox chkBoxMarkAsDone;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.NumericUpDown numDurationDays;
        private System.Windows.Forms.NumericUpDown numDurationHours;
        private System.Windows.Forms.NumericUpDown numDurationMinutes;
        private System.Windows.Forms.Label lblDurationDays;
        private System.Windows.Forms.Label lblDurationHours;
        private System.Windows.Forms.Label lblDurationMinutes;
    }
}
