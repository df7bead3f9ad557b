/*
 * Lists the stored address groups in a grid and lets the user add, edit and delete them. The grid
 * is bound to the table held by one AddressGroups instance, and the same instance is passed to the
 * add/edit dialog. Each change goes through that instance and is followed by Save, so the grid and
 * the stored data change together. SetButtons runs after the grid is set up, after an add and
 * after a delete, keeping Edit and Delete usable only while at least one row exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SOLRINEX.VeldaTro.App_LocalResources;
using SelleTo;

namespace SOLRINEX.VeldaTro
{
    using CRMManager = SOLRINEX.CRMManager.CRMManager;

    /// <summary>
    /// Lists the address groups. Add, Edit and Delete go through AddEditAddressGroup, and each
    /// change is saved at once.
    /// </summary>
    public partial class UpdateAddressGroups : Form
    {
        private QuoteWerks.Application _QWApp;
        private CRMManager _CRMManager;
        private AddressGroups _AddressGroups;
        private string _ProductName = LocalResources.txtAppName;
        /// <summary>
        /// The key passed here selects the UI text, and the constructor reads the window title from
        /// it.
        /// </summary>
        private UIManager uIManager = new UIManager("UpdateAddressGroups");

        public UpdateAddressGroups(QuoteWerks.Application QWApp, CRMManager cRMManager)
        {
            InitializeComponent();
            Icon = (Icon)LocalResources.ResourceManager.GetObject("MelroRio");
            Text = uIManager.WindowTitle;
            _QWApp = QWApp;
            _CRMManager = cRMManager;
            // The add/edit dialog receives this same instance, so it works on the groups the grid
            // shows.
            _AddressGroups = new AddressGroups(_QWApp, _CRMManager);
            dgvAddressGroups.DataSource = _AddressGroups.AddressGroupTable;
        }

        /// <summary>
        /// Only the group's name and entity are listed; the field columns stay in the table. The
        /// grid's columns exist once the form is loaded.
        /// </summary>
        private void UpdateAddressGroups_Load(object sender, EventArgs e)
        {
            foreach (DataGridViewColumn column in dgvAddressGroups.Columns)
            {
                // The Id column is hidden here too, yet SelectedId still reads it, because hidden
                // columns keep their cell values.
                column.Visible = column.Name == "AddressGroupName" || column.Name == "Entity";
            }
            dgvAddressGroups.Columns["AddressGroupName"].HeaderText = "Address Group";
            dgvAddressGroups.Columns["AddressGroupName"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            SetButtons();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddEditAddressGroup f = new AddEditAddressGroup(_QWApp, _CRMManager, _AddressGroups);
            QWWindowPosition fp = new QWWindowPosition(_QWApp, f, this, 50);
            // AddressGroupAdded is read as soon as QWWindowPosition's constructor returns, and
            // only a true value adds the group and saves it.
            if (f.AddressGroupAdded)
            {
                _AddressGroups.Add(f.AddressGroup);
                _AddressGroups.Save();
            }
            // Adding the first group turns Edit and Delete on here.
            SetButtons();
        }

        /// <summary>
        /// The dialog loads the group's stored values, so a cancelled edit writes the same values
        /// back.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            AddEditAddressGroup f = new AddEditAddressGroup(_QWApp, _CRMManager, _AddressGroups, SelectedId());
            QWWindowPosition fp = new QWWindowPosition(_QWApp, f, this, 50);
            _AddressGroups.Edit(f.AddressGroup);
            _AddressGroups.Save();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (MessageController.ShowMessage(this, "Delete the selected address group?", SystemIcons.Question, MessageBoxButtons.YesNo, _ProductName) == DialogResult.Yes)
            {
                _AddressGroups.Delete(SelectedId());
                _AddressGroups.Save();
                // Deleting the last group turns Edit and Delete off here.
                SetButtons();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private int SelectedId()
        {
            // The Id goes through ToString before parsing, so an int cell and a string cell both
            // work.
            return int.Parse(dgvAddressGroups.CurrentRow.Cells["Id"].Value.ToString());
        }

        private void SetButtons()
        {
            // With zero rows both buttons are disabled; with one or more rows both are enabled.
            btnEdit.Enabled = btnDelete.Enabled = dgvAddressGroups.Rows.Count > 0;
        }
    }
}
