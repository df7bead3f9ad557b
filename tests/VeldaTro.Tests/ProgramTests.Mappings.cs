/*
 * Drives the data-link mapping and address group dialogs reached from the tray menu's Settings,
 * checking what they store. SaveGroups and the DataLink calls write rows straight to storage
 * before any dialog opens. InAddressGroups and InAddMapping place a test's steps between the steps
 * that open Settings and its sub-dialog and the steps that close them once the child form is gone.
 * StoredGroups and a fresh DataLink read the rows back afterwards. The asserts check that a row
 * added after a delete gets an Id above those still stored, and that unreadable field keys come
 * back as the none value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SOLRINEX.VeldaTro;
using Xunit;
using static VeldaTro.Tests.Dialogs;

namespace VeldaTro.Tests
{
    /// <summary>
    /// The settings' data-link mappings (AddMapping) and address groups (AddEditAddressGroup),
    /// opened from the tray menu's Settings as the program opens them.
    /// </summary>
    public partial class ProgramTests
    {
        /// <summary>
        /// Passed as the token when a test swaps the program's CRM manager for an ActiveCampaign
        /// one.
        /// </summary>
        private const string ActiveCampaignToken = "9f3b1c7e5a2d4f6081b3c5e7a9d1f2b4c6e8a0d2f4b6c8e0a1c3e5b7d9f1a3c5e7b9d1f3";
        private const string FaxOld = "b1f0c4a7e2d95836a1c0f7e4d3b2a1908f7e6d5c";

        /// <summary>
        /// The same marker is used as both name and key, which is what the asserts read back for an
        /// unmapped part. For example, CityFieldKey and CityFieldName both come back as
        /// "***None***".
        /// </summary>
        private static AddressField None() => new AddressField("***None***", "***None***");

        /// <summary>
        /// Saved Person address groups: each name with its Id, Address1 and City keys (the other
        /// parts unmapped).
        /// </summary>
        private static void SaveGroups(Program program, params (int Id, string Name, AddressField Address1, AddressField City)[] groups)
        {
            // Each group keeps the Id it is given, so tests can seed Ids 1 and 2 and later check
            // which Id a new group receives. Only Address1 and City vary; every other part gets
            // None().
            var saved = new AddressGroups(program.App, program.Crm);
            foreach (var g in groups)
                saved.Add(new AddressGroup { Id = g.Id, AddressGroupName = g.Name, Entity = "Person", Address1 = g.Address1, Address2 = None(), Address3 = None(), City = g.City,
                    State = None(), PostalCode = None(), Country = None(), Phone = None(), PhoneExt = None(), Mobile = None(), Fax = None(), FaxExt = None() });
            // Nothing reaches storage until Save runs, and the dialogs opened later read from
            // storage.
            saved.Save();
        }

        /// <summary>
        /// Opens Settings, then its address groups, runs the steps there and closes both.
        /// </summary>
        private static void InAddressGroups(Program program, params Func<bool>[] steps)
        {
            // The Settings menu item is clicked through the IntegrationManager's private
            // tsmiSettings field. The closing steps wait until AddEditAddressGroup, and then
            // UpdateAddressGroups, are no longer open. So the caller's steps must end with the
            // edit dialog closed (by OK or Cancel) for the closing steps' conditions to be met.
            Dialogs.Drive(() => Field<ToolStripMenuItem>(program.Manager, "tsmiSettings").PerformClick(),
                new[] { When<Settings>(f => true, f => Click(f, "btnAddressGroups")) }.Concat(steps).Concat(new[] {
                    When<UpdateAddressGroups>(f => Application.OpenForms.OfType<AddEditAddressGroup>().Count() == 0, f => Click(f, "btnClose")),
                    When<Settings>(f => Application.OpenForms.OfType<UpdateAddressGroups>().Count() == 0, f => Click(f, "btnCancel")) }).ToArray());
        }

        /// <summary>
        /// A new AddressGroups instance is used so the rows reflect what was saved, not anything
        /// held by the forms.
        /// </summary>
        private static System.Data.DataRow[] StoredGroups(Program program) =>
            new AddressGroups(program.App, program.Crm).AddressGroupTable.Rows.Cast<System.Data.DataRow>().ToArray();

        [Fact]
        public void AnAddressGroupAddedAfterADeleteGetsAnIdOfItsOwn()
        {
            using (var program = new Program(_crm.Url, Quote()))
            {
                // Delivery gets Id 1 and Billing gets Id 2, so deleting Delivery leaves 2 as the
                // highest stored Id.
                SaveGroups(program, (1, "Delivery", new AddressField("Delivery street", DeliveryStreet), None()), (2, "Billing", None(), new AddressField("Delivery city", DeliveryCity)));
                var seen = new List<string>();
                InAddressGroups(program,
                    When<UpdateAddressGroups>(f => true, f =>
                    {
                        DataGridView grid = Control<DataGridView>(f, "dgvAddressGroups");
                        // The row is found by its name, not by its index, so the order in which
                        // the grid lists the groups does not matter.
                        grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["AddressGroupName"].Value == "Delivery").Cells["AddressGroupName"];
                        // Delete asks for confirmation, which the next step answers with Yes.
                        Click(f, "btnDelete");
                    }),
                    Message(seen, "Yes"),
                    When<UpdateAddressGroups>(f => Control<DataGridView>(f, "dgvAddressGroups").RowCount == 1, f => Click(f, "btnAdd")),
                    When<AddEditAddressGroup>(f => Control<Button>(f, "btnCancel").Enabled, f =>
                    {
                        // Only the name and Address1 are set; every other part is left at the
                        // dialog's default.
                        Control<TextBox>(f, "txtAddressGroupName").Text = "Site";
                        Control<ComboBox>(f, "cmbAddress1").SelectedValue = DeliveryStreet;
                        Click(f, "btnOK");
                    }));

                // After the delete only Billing 2 remains. The new group must take 3: reusing the
                // freed 1 would not give "Site 3", and counting the one remaining row plus one
                // would give 2 and clash with Billing.
                Assert.Equal(new[] { "Billing 2", "Site 3" }, StoredGroups(program).Select(g => g["AddressGroupName"] + " " + g["Id"]));
            }
        }

        [Fact]
        public void EditingAnAddressGroupWhoseStoredFieldIsEmptyOrGoneSavesItAsNone()
        {
            using (var program = new Program(_crm.Url, Quote()))
            {
                // Address1 stored empty; City a Pipedrive field since deactivated, so not loaded.
                SaveGroups(program, (1, "Delivery", new AddressField("", ""), new AddressField("Fax (old)", FaxOld)));
                // Edit is pressed without choosing a row, so it acts on the grid's current row,
                // which is the only group stored.
                InAddressGroups(program,
                    When<UpdateAddressGroups>(f => true, f => Click(f, "btnEdit")),
                    When<AddEditAddressGroup>(f => Control<Button>(f, "btnCancel").Enabled, f =>
                    {
                        // Only Address2 is changed, so Address1 and City are saved as the dialog
                        // loaded them.
                        Control<ComboBox>(f, "cmbAddress2").SelectedValue = DeliveryStreet;
                        Click(f, "btnOK");
                    }));

                System.Data.DataRow group = StoredGroups(program).Single();
                // Traced: the empty Address1 key is saved as "***None***", Address2 takes
                // DeliveryStreet, and City's FaxOld key, which is not among the fields loaded,
                // comes back as "***None***" for both key and name.
                Assert.Equal(new object[] { "Delivery", "***None***", DeliveryStreet, "***None***", "***None***" },
                    new[] { "AddressGroupName", "Address1FieldKey", "Address2FieldKey", "CityFieldKey", "CityFieldName" }.Select(c => group[c]));
            }
        }

        /// <summary>
        /// Opens Settings, then its data-link mappings and AddMapping, runs the steps there and
        /// closes the mappings and Settings.
        /// </summary>
        private static void InAddMapping(Program program, params Func<bool>[] steps)
        {
            // This has the same shape as InAddressGroups, but pressing Add on DataLinkMapping is
            // part of the opening, so the caller's steps start with AddMapping already open.
            // DataLinkMapping is then left with Cancel.
            Dialogs.Drive(() => Field<ToolStripMenuItem>(program.Manager, "tsmiSettings").PerformClick(),
                new[] { When<Settings>(f => true, f => Click(f, "btnDataLinkMapping")), When<DataLinkMapping>(f => true, f => Click(f, "btnAdd")) }.Concat(steps).Concat(new[] {
                    When<DataLinkMapping>(f => Application.OpenForms.OfType<AddMapping>().Count() == 0, f => Click(f, "btnCancel")),
                    When<Settings>(f => Application.OpenForms.OfType<DataLinkMapping>().Count() == 0, f => Click(f, "btnCancel")) }).ToArray());
        }

        [Fact]
        public void AMappingAddedAfterADeleteGetsAnIdOfItsOwn()
        {
            using (var program = new Program(_crm.Url, Quote()))
            {
                var link = new DataLink(program.App, program.Crm);
                // Two mappings with Ids 1 and 2 are saved, so deleting Id 1 leaves 2 as the
                // highest stored Id.
                link.Add(new Mapping { Id = 1, Action = "SaveDocument", QuoteWerksField = "DocNo", CRMEntity = "Deal", CRMKey = DealPONumber, DataType = qwType.qwText });
                link.Add(new Mapping { Id = 2, Action = "SaveDocument", QuoteWerksField = "DocName", CRMEntity = "Deal", CRMKey = "title", DataType = qwType.qwText });
                link.Save();
                var seen = new List<string>();
                Dialogs.Drive(() => Field<ToolStripMenuItem>(program.Manager, "tsmiSettings").PerformClick(),
                    When<Settings>(f => true, f => Click(f, "btnDataLinkMapping")),
                    When<DataLinkMapping>(f => true, f =>
                    {
                        DataGridView grid = Control<DataGridView>(f, "dgvDataLinkMapping");
                        // The row is picked by its Id cell value of 1. The current cell is set on
                        // the QuoteWerksLabel column, one of the grid's visible columns.
                        grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => (int)r.Cells["Id"].Value == 1).Cells["QuoteWerksLabel"];
                        // Two message boxes follow: the confirmation, answered Yes, and one more
                        // that is only acknowledged.
                        Click(f, "btnDelete");
                    }),
                    Message(seen, "Yes"),
                    Message(seen),
                    When<DataLinkMapping>(f => Control<DataGridView>(f, "dgvDataLinkMapping").RowCount == 1, f => Click(f, "btnAdd")),
                    When<AddMapping>(f => Control<ComboBox>(f, "cmbCRMFields").Visible, f =>
                    {
                        // The action is chosen first, then the QuoteWerks field. The step waits
                        // for cmbCRMFields to be visible before its value is set.
                        Control<ComboBox>(f, "cmbAction").SelectedItem = "SaveDocument";
                        Control<ComboBox>(f, "cmbQuoteWerksFields").SelectedValue = "DocNo";
                        Control<ComboBox>(f, "cmbCRMFields").SelectedValue = DealPONumber;
                        Click(f, "btnAdd");
                    }),
                    When<DataLinkMapping>(f => Control<DataGridView>(f, "dgvDataLinkMapping").RowCount == 2, f => Click(f, "btnSave")),
                    Message(seen),
                    When<Settings>(f => Application.OpenForms.OfType<DataLinkMapping>().Count() == 0, f => Click(f, "btnCancel")));

                // Read from storage after btnSave: DocName keeps Id 2 and the re-added DocNo takes
                // 3, neither the freed 1 nor a second 2.
                Assert.Equal(new[] { "DocName 2", "DocNo 3" }, new DataLink(program.App, program.Crm).MappingTable.Rows.Cast<System.Data.DataRow>().Select(m => m["QuoteWerksField"] + " " + m["Id"]));
            }
        }

        [Fact]
        public void CancellingAddMappingWhileTheCRMFieldsLoadClosesItWithoutAnError()
        {
            // A Pipedrive that takes the requests and has not answered yet.
            var slow = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            // Port 0 lets the system choose a free port. The listener accepts connections but
            // never answers, so the CRM field requests stay pending and lblLoading stays visible.
            slow.Start();
            try
            {
                using (var program = new Program(_crm.Url, Quote()))
                {
                    // The program's CRM manager is replaced with one that points at the silent
                    // listener, so only AddMapping's field load is affected.
                    program.Set("_CRMManager", CrmManagers.Create(program.App, "Pipedrive", "http://127.0.0.1:" + ((System.Net.IPEndPoint)slow.LocalEndpoint).Port, "", "", PipedriveToken));
                    // No Message step is listed, so the test expects Cancel to close AddMapping
                    // with no message box while the load is still pending.
                    InAddMapping(program, When<AddMapping>(f => Control<Label>(f, "lblLoading").Visible, f => Click(f, "btnCancel")));
                }
            }
            finally
            {
                // Stopping in finally releases the port even when the drive throws.
                slow.Stop();
            }
        }

        [Fact]
        public void AQuoteWerksFieldWithNoCRMFieldOfItsTypeLeavesAddDisabled()
        {
            using (var program = new Program(_crm.Url, Quote()))
            {
                // The ActiveCampaign account has no number fields.
                program.Set("_CRMManager", CrmManagers.Create(program.App, "ActiveCampaign", _crm.Url, "", "", ActiveCampaignToken));
                // This stays null if the step never runs, and Assert.False on a null bool? fails.
                bool? addEnabled = null;
                InAddMapping(program, When<AddMapping>(f => Control<ComboBox>(f, "cmbCRMFields").Visible, f =>
                {
                    Control<ComboBox>(f, "cmbAction").SelectedItem = "SaveDocument";
                    // CustomNumber01 is a number field. With no CRM field of that type in the
                    // account, there is nothing to pair it with, so btnAdd should stay disabled.
                    Control<ComboBox>(f, "cmbQuoteWerksFields").SelectedValue = "CustomNumber01";
                    addEnabled = Control<Button>(f, "btnAdd").Enabled;
                    Click(f, "btnCancel");
                }));

                Assert.False(addEnabled);
            }
        }
    }
}
