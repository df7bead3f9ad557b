/*
 * A dialog that lists the rows of a DataLink's MappingTable in a read-only grid and lets the user
 * add, delete and save field mappings between QuoteWerks and a CRM. The constructor builds the
 * DataLink, binds the grid to it, hides the Id, QuoteWerksField and CRMKey columns and puts the
 * CRM's name in the other headers. Adding and deleting change the DataLink in memory, set
 * DataLinkUpdated and enable Save. Only Save writes the DataLink out, and on success it closes the
 * form. Column widths are worked out again after each change and on every resize.
 */
using QuoteWerks;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SOLRINEX.VeldaTro.App_LocalResources;
using SelleTo;

namespace SOLRINEX.VeldaTro
{
	using CRMManager = SOLRINEX.CRMManager.CRMManager;
	public partial class DataLinkMapping : Form
	{
		private QuoteWerks.Application _QWApp;
		private CRMManager _CRMManager;
		private string _ProductName;
		private UIManager uIManager;
		private IContainer components;
		private Button btnCancel;
		private Button btnSave;
		private DataGridView dgvDataLinkMapping;
		private Label lblDataMappings;
		private Button btnAdd;
		private Button btnDelete;
		private DataLink _dlm;

		public bool DataLinkUpdated
		{
			get;
			set;
		}

		public int MappingCount
		{
			get;
			set;
		}

		public DataLinkMapping(QuoteWerks.Application QWApp, CRMManager cRMManager)
		{

			_ProductName = LocalResources.txtAppName;
			uIManager = new SOLRINEX.VeldaTro.UIManager("DataLinkMapping");
			InitializeComponent();
			Icon = (Icon)LocalResources.ResourceManager.GetObject("MelroRio");
			Text = this.uIManager.WindowTitle;
			DataLinkUpdated = false;
			_QWApp = QWApp;
			_CRMManager = cRMManager;

			_dlm = new DataLink(_QWApp, _CRMManager);


            dgvDataLinkMapping.DataSource = _dlm.MappingTable;
			dgvDataLinkMapping.Columns["Id"].Visible = false;
			dgvDataLinkMapping.Columns["QuoteWerksField"].Visible = false;
			dgvDataLinkMapping.Columns["CRMKey"].Visible = false;

			dgvDataLinkMapping.Columns["QuoteWerksLabel"].HeaderText = "QuoteWerks Field";
			dgvDataLinkMapping.Columns["CRMEntity"].HeaderText = _CRMManager.CRMName + " Entity";
			dgvDataLinkMapping.Columns["CRMFieldName"].HeaderText = _CRMManager.CRMName + " Field";
			dgvDataLinkMapping.Columns["CRMFieldType"].HeaderText = _CRMManager.CRMName + " Field Type";
			dgvDataLinkMapping.Columns["CRMWritable"].HeaderText = _CRMManager.CRMName + " Writeble";

			SetColumnWidths();
			// Save stays disabled until an add or a delete changes the mappings.
			btnSave.Enabled = false;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			bool saved = true;
			try
			{
				// TopMost is set back only on failure; after a successful save the form closes
				// with TopMost still false.
				this.TopMost = false;
				this._dlm.Save();
			}
			catch
			{
				// The exception is swallowed and the user gets a message, so the form stays open
				// and the edits are kept for another try.
				MessageController.ShowMessage(this, LocalResources.txtMappingsNotSaved, SystemIcons.Information, this._ProductName);
				saved = false;
				this.TopMost = true;
			}
			if (saved)
			{
                // After a successful save DataLinkUpdated reads false, even when mappings were
                // changed.
                this.DataLinkUpdated = false;
				MessageController.ShowMessage(this, LocalResources.txtSettingsSaved, SystemIcons.Information, this._ProductName);
				this.Close();
			}
		}


        private void btnAdd_Click(object sender, EventArgs e)
		{
			// The highest Id, not the row count, so a mapping added after a delete gets an Id of its own.
			AddMapping addMapping = new AddMapping(_QWApp, _CRMManager, _dlm.MappingTable.Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r["Id"])).DefaultIfEmpty().Max());
			QWWindowPosition qWWindowPosition = new QWWindowPosition(_QWApp, addMapping, this, 50);

			// MappingAdded is read as soon as the positioning object has been built, so the add
			// dialog's result must already be set at that point.
			if (addMapping.MappingAdded) {

				Mapping mapping = addMapping.mapping;
				_dlm.Add(mapping);

				DataLinkUpdated = true;
				btnSave.Enabled = true;
			}
			dgvDataLinkMapping.Refresh();
			SetColumnWidths();
		}

        private void dgvDataLinkMapping_SelectionChanged(object sender, EventArgs e)
		{
			// MultiSelect is off, so the count is usually one or none, and Delete is usable only
			// while a row is selected.
			if (dgvDataLinkMapping.Rows.GetRowCount(DataGridViewElementStates.Selected) == 1)
			{
				btnDelete.Enabled = true;
				return;
			}
			btnDelete.Enabled = false;
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (MessageController.ShowMessage(this, LocalResources.txtDeleteMapping, SystemIcons.Question, MessageBoxButtons.YesNo, this._ProductName) == DialogResult.Yes)
			{
				// The key comes from the hidden Id cell, which is parsed from its string form
				// before it is passed to DataLink.Delete.
				this._dlm.Delete(System.Int32.Parse(dgvDataLinkMapping.SelectedRows[0].Cells["Id"].Value.ToString()));
				MessageController.ShowMessage(this, LocalResources.txtMappingDeleted, SystemIcons.Information, this._ProductName);
				DataLinkUpdated = true;
				dgvDataLinkMapping.Refresh();
				btnSave.Enabled = true;
                SetColumnWidths();
			}
		}

		private void SetColumnWidths()
        {
            // The 3 matches the three columns hidden in the constructor. For example, a 903-pixel
            // grid with 8 columns gives (903 − 8) / 5 = 179 pixels for each visible column.
            int width = (dgvDataLinkMapping.Width - dgvDataLinkMapping.Columns.Count) / (dgvDataLinkMapping.Columns.Count - 3);
            foreach (DataGridViewColumn dataGridViewColumn in dgvDataLinkMapping.Columns)
            {
                // Hidden columns are set to their minimum width so they take no share of the
                // space.
                dataGridViewColumn.Width = ((dataGridViewColumn.Visible ? width : dataGridViewColumn.MinimumWidth));
            }
        }

        private void DataLinkMapping_SizeChanged(object sender, EventArgs e)
		{
			SetColumnWidths();
		}

		private void DataLinkMapping_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			this.uIManager.DisplayHelp(this._CRMManager);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				// components holds any designer-created components and is disposed only on an
				// explicit dispose, not during finalization.
				components.Dispose();
			}
				base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(DataLinkMapping));
			btnCancel = new System.Windows.Forms.Button();
			btnSave = new System.Windows.Forms.Button();
			dgvDataLinkMapping = new System.Windows.Forms.DataGridView();
			lblDataMappings = new System.Windows.Forms.Label();
			btnAdd = new System.Windows.Forms.Button();
			btnDelete = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(dgvDataLinkMapping)).BeginInit();
			SuspendLayout();
			componentResourceManager.ApplyResources(btnCancel, "btnCancel");
			btnCancel.Name = "btnCancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new System.EventHandler(btnCancel_Click);
			componentResourceManager.ApplyResources(btnSave, "btnSave");
			btnSave.Name = "btnSave";
			btnSave.UseVisualStyleBackColor = true;
			btnSave.Click += new System.EventHandler(btnSave_Click);
			dgvDataLinkMapping.AllowUserToAddRows = false;
			componentResourceManager.ApplyResources(dgvDataLinkMapping, "dgvDataLinkMapping");
			dgvDataLinkMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dgvDataLinkMapping.MultiSelect = false;
			dgvDataLinkMapping.Name = "dgvDataLinkMapping";
			dgvDataLinkMapping.ReadOnly = true;
			dgvDataLinkMapping.RowHeadersVisible = false;
			dgvDataLinkMapping.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			dgvDataLinkMapping.SelectionChanged += new System.EventHandler(dgvDataLinkMapping_SelectionChanged);
			componentResourceManager.ApplyResources(lblDataMappings, "lblDataMappings");
			lblDataMappings.Name = "lblDataMappings";
			componentResourceManager.ApplyResources(btnAdd, "btnAdd");
			btnAdd.Name = "btnAdd";
			btnAdd.UseVisualStyleBackColor = true;
			btnAdd.Click += new System.EventHandler(btnAdd_Click);
			componentResourceManager.ApplyResources(btnDelete, "btnDelete");
			btnDelete.Name = "btnDelete";
			btnDelete.UseVisualStyleBackColor = true;
			btnDelete.Click += new System.EventHandler(btnDelete_Click);
			componentResourceManager.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(btnDelete);
			Controls.Add(btnAdd);
			Controls.Add(lblDataMappings);
			Controls.Add(dgvDataLinkMapping);
			Controls.Add(btnSave);
			Controls.Add(btnCancel);
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DataLinkMapping";
			HelpButtonClicked += new System.ComponentModel.CancelEventHandler(DataLinkMapping_HelpButtonClicked);
			SizeChanged += new System.EventHandler(DataLinkMapping_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(dgvDataLinkMapping)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
