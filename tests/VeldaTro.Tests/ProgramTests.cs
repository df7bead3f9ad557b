/*
 * Holds the shared test setup and the core end-to-end tests for IntegrationManager. Program builds
 * QuoteWerks data from XML made by Quote, and it stores a Pipedrive CRM manager against the
 * CrmServerFixture URL. It then constructs IntegrationManager and sets that manager into the
 * private _CRMManager field. Tests raise QuoteWerks events through QW, drive the dialogs those
 * events open, and then check the quote header through Header and the CRM server's data through
 * Pipedrive. Dispose unhooks the manager before disposing the data. The other partial files share
 * _crm, the tokens and the field-key constants declared here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using LicenseController = SelleTo.LicenseController;
using SOLRINEX.VeldaTro;
using SOLRINEX.VeldaTro.App_LocalResources;
using Xunit;
using static VeldaTro.Tests.Dialogs;
using CRMManager = SOLRINEX.CRMManager.CRMManager;
using QW = QuoteWerksStandIn.QuoteWerksApplication;

namespace VeldaTro.Tests
{
    /// <summary>
    /// The program's jobs as IntegrationManager joins them, behind the licence: the program built
    /// as its Load leaves it after a successful connection, QuoteWerks' events raised on the
    /// stand-in, and the dialogs they open driven.
    /// </summary>
    public partial class ProgramTests : IClassFixture<CrmServerFixture>
    {
        /// <summary>
        /// The same token is used by the CRM manager Program creates and by the Pipedrive helper's
        /// direct queries, so both reach the same account on the fixture's server.
        /// </summary>
        private const string PipedriveToken = "c0e07db8b65accfa6d90ee5fb233446081092353";
        /// <summary>
        /// Through IClassFixture one CrmServerFixture is shared by every test of this partial class
        /// across all its files.
        /// </summary>
        private readonly CrmServerFixture _crm;

        public ProgramTests(CrmServerFixture crm) { _crm = crm; }

        /// <summary>
        /// QuoteWerks' data with the open document's header fields (name, value, ...).
        /// </summary>
        private static string Quote(params string[] header)
        {
            // Arguments come in name-value pairs, so an odd count would read past the array's end.
            // For example, Quote("SoldToCMOppRecID", "1") adds <Field
            // Name='SoldToCMOppRecID'>1</Field>.
            string fields = "";
            for (int i = 0; i < header.Length; i += 2)
                fields += "<Field Name='" + header[i] + "'>" + System.Security.SecurityElement.Escape(header[i + 1]) + "</Field>";
            // The fixed header gives DocNo QWQ1001, which is used in uploaded file names, and
            // DocName, which becomes the deal title. SubTotal 2450 and GrandTotal 2695 are the
            // totals the deal-value test expects.
            return "<QuoteWerks VersionMajor='24'><SystemSettings><Setting Product='QuoteWerks' Key='DefaultCurrency'>USD</Setting></SystemSettings>" +
                "<Macros><Macro Name='&amp;APP_LoggedInUserEmail'>alex.morgan@seller.example</Macro>" +
                "<Macro Name='&amp;APP_LicensingPrimarySerialNumber'>1204-8831-7760</Macro><Macro Name='&amp;APP_LicensingNumberOfUsers'>3</Macro>" +
                "<Macro Name='&amp;APP_LicensingPrimaryLicenseKey'>QWPL-4H8K2M6N9P3R5T7V1X0Z-AB</Macro><Macro Name='&amp;SYS_InstallUniqueID'>M3C9D2A7F1E</Macro></Macros><Users LoggedInUser='Sam'><User Name='Sam' MasterRights='true' /></Users>" +
                "<Document><Header><Field Name='DocNo'>QWQ1001</Field><Field Name='DocName'>Office network refresh</Field><Field Name='DocType'>QUOTE</Field>" +
                "<Field Name='SubTotal'>2450</Field><Field Name='GrandTotal'>2695</Field>" + fields + "</Header></Document></QuoteWerks>";
        }

        private const string LinkedToPipedrive = "<IntegrationData><cc_email /><LinkedCRM>Pipedrive</LinkedCRM></IntegrationData>";

        /// <summary>
        /// The program as Load leaves it after connecting: IntegrationManager attached to the
        /// QuoteWerks stand-in with Pipedrive on the CRM stand-in chosen in its settings, given its
        /// CRM manager (Load itself stops at the licence, which cannot be had here).
        /// </summary>
        private sealed class Program : IDisposable
        {
            public readonly QuoteWerksData Data;
            public readonly QuoteWerks.Application App;
            public readonly CRMManager Crm;
            public readonly IntegrationManager Manager;

            public Program(string url, string xml)
            {
                // Host runs before any form is created by the data or the manager.
                Dialogs.Host();
                Data = new QuoteWerksData(xml);
                App = Data.Connect();
                // The settings the constructor reads (with no CRM stored it would open Settings).
                Crm = CrmManagers.Create(App, "Pipedrive", url, "", "", PipedriveToken);
                Manager = new IntegrationManager();
                // This replaces whatever manager the constructor set up, so the program and the
                // test share the one held in Crm.
                Set("_CRMManager", Crm);
            }

            /// <summary>
            /// The field is found by name among private instance fields. A wrong name makes
            /// GetField return null and SetValue throw.
            /// </summary>
            public void Set(string field, object value) =>
                typeof(IntegrationManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Manager, value);

            public string Header(string field) => App.DocFunctions.GetDocumentHeaderValue(field);

            public void Dispose()
            {
                // The manager is unhooked from events before the data it was attached to is
                // disposed.
                Unhook(Manager);
                Data.Dispose();
            }
        }

        /// <summary>
        /// Unhooks the program from QuoteWerks' events, so later tests' events reach only theirs,
        /// and disposes it.
        /// </summary>
        private static void Unhook(IntegrationManager manager)
        {
            // Every private instance field on the QuoteWerks object whose type is a delegate is
            // set to null, which removes the handlers held in those fields.
            object qw = Field<object>(manager, "_QWApp");
            foreach (FieldInfo f in qw.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
                f.SetValue(qw, null);
            manager.Dispose();
        }

        /// <summary>
        /// The request is a GET to url/api/v1/resource?api_token=...&amp;query, and only its "data"
        /// member is returned. An empty query just leaves a trailing '&amp;'. Result blocks until
        /// the response arrives.
        /// </summary>
        private JToken Pipedrive(string resource, string query = "") =>
            JObject.Parse(new HttpClient().GetStringAsync(_crm.Url + "/api/v1/" + resource + "?api_token=" + PipedriveToken + "&" + query).Result)["data"];

        [Fact]
        public void SavingALinkedQuoteOpensUpdateCRMWhichCreatesTheDealAndLinksTheQuote()
        {
            // An empty deal id means the quote is linked but has no deal yet, so UpdateCRM offers
            // to create one.
            using (var program = new Program(_crm.Url, Quote("SoldToCMCompanyRecID", "1", "SoldToCMContactRecID", "1", "SoldToCMOppRecID", "", "IntegrationData", LinkedToPipedrive)))
            {
                Dialogs.Drive(() => QW.RaiseAfterSaveDocumentEx((short)SelleTo.QWAdvanced.SaveAction.Manual, 0, ""),
                    When<UpdateCRM>(f => Control<Button>(f, "btnCopyName").Visible && Control<ComboBox>(f, "cmbStage").Visible, f => Click(f, "btnCopyName")),
                    When<UpdateCRM>(f => Control<Button>(f, "btnSaveDeal").Visible, f => Click(f, "btnSaveDeal")),
                    When<UpdateCRM>(f => Control<Button>(f, "btnUpdate").Enabled, f => Click(f, "btnUpdate")));

                // The new deal's id is read back from the header, where Update wrote it.
                int dealId = int.Parse(program.Header("SoldToCMOppRecID"));
                JToken deal = Pipedrive("deals/" + dealId);
                Assert.Equal("Office network refresh", (string)deal["title"]);
                // The deal must carry exactly one note, and that note's content includes the
                // document number.
                Assert.Contains("DocNo=QWQ1001", (string)Pipedrive("notes", "deal_id=" + dealId).Single()["content"]);
            }
        }

        [Fact]
        public void ContactLookupsSoldToWritesTheChosenContactAndAddressIntoTheQuote()
        {
            using (var program = new Program(_crm.Url, Quote("SoldToCMOppRecID", "1")))
            {
                // The lookup is raised as the sold-to contact lookup started from its lookup
                // button.
                Dialogs.Drive(() => QW.RaiseBeforeContactSelection((short)SelleTo.QWAdvanced.ContactLookupType.Sold, (short)SelleTo.QWAdvanced.BeforeContactSelectionSource.LookupButton),
                    When<ContactLookup>(f => true, f =>
                    {
                        Control<RadioButton>(f, "rbPerson").Checked = true;
                        Control<TextBox>(f, "txtSearchField").Text = "bright";
                        Click(f, "btnSearch");
                    }),
                    When<ContactLookup>(f => !Field<bool>(f, "_loadingContactTable") && Control<DataGridView>(f, "dgvContactList").RowCount == 3,
                        f => Control<DataGridView>(f, "dgvContactList").Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["ContactName"].Value == "Anna Adams").Selected = true),
                    When<ContactLookup>(f => !Field<bool>(f, "_loadingDealsTable") && Control<Label>(f, "lblProcessingMessage").Text == "", f =>
                    {
                        // Sold To writes the selected contact into the quote, and Close then ends
                        // the lookup.
                        Click(f, "btnSoldTo");
                        Click(f, "btnClose");
                    }));

                // Each expected value is checked against the header field named "SoldTo" plus the
                // listed suffix, in the same order.
                Assert.Equal(new[] { "Brightwater Marine", "Anna Adams", "anna.adams@brightwater.example", "12 Harbour Road", "Portland", "97201", "+1 503 555 0101", "1", "1", "1" },
                    new[] { "Company", "Contact", "Email", "Address1", "City", "PostalCode", "Phone", "CMCompanyRecID", "CMContactRecID", "CMOppRecID" }.Select(h => program.Header("SoldTo" + h)));
                // The contact's deal mail address is stored in the IntegrationData header as
                // cc_email.
                Assert.Equal("acme+deal1@pipedrivemail.com", new IntegrationData(program.Header("IntegrationData"), CRMManager.ConnectedCRM.Pipedrive).cc_email);
            }
        }

        [Fact]
        public void OpeningAQuoteLinkedToAnotherCRMWarnsAndShowsTheProposalTabAndOldIdsAreSplit()
        {
            // The quote is linked to ActiveCampaign while the program runs on Pipedrive.
            using (var program = new Program(_crm.Url, Quote("SoldToCMCompanyRecID", "1", "SoldToCMContactRecID", "1", "IntegrationData", "<IntegrationData><LinkedCRM>ActiveCampaign</LinkedCRM></IntegrationData>")))
            {
                var seen = new List<string>();
                Dialogs.Drive(() => QW.RaiseAfterOpenDocument(), Message(seen));
                // The expected warning is the two resource strings with the linked CRM's name
                // between them.
                Assert.Equal(new[] { LocalResources.txtIntegrationManagerText9 + "ActiveCampaign" + LocalResources.txtIntegrationManagerText10 }, seen);
                // The active tab is read from the saved XML file. A missing attribute gives null,
                // so the assert fails rather than throwing.
                Assert.Equal(((int)SelleTo.QWAdvanced.DocumentTab.Proposal).ToString(), XDocument.Load(program.Data.Path).Root.Element("Document").Attribute("ActiveTab")?.Value);

                program.App.DocFunctions.SetDocumentHeaderValue("SoldToCMCompanyRecID", "", false);
                // An empty company id with "12/34" as the contact id has the old combined form.
                // Reopening should split it into company 12 and contact 34.
                program.App.DocFunctions.SetDocumentHeaderValue("SoldToCMContactRecID", "12/34", false);
                Dialogs.Drive(() => QW.RaiseAfterOpenDocument());
                Assert.Equal(new[] { "12", "34" }, new[] { program.Header("SoldToCMCompanyRecID"), program.Header("SoldToCMContactRecID") });
            }
        }

        /// <summary>
        /// A preview as QuoteWerks 23 and later leaves it in the temp folder, stamped with the UTC
        /// hour; deleted after the test.
        /// </summary>
        private static string PreviewFile(DateTime utc, string rest, string content)
        {
            // The name is "QWtmp_" followed by the UTC date and hour in yyyy-MM-ddTHH format, then
            // the rest text, then "_Preview.pdf". The rest text orders files within the same hour.
            string path = Path.Combine(Path.GetTempPath(), "QWtmp_" + utc.ToString("yyyy-MM-ddTHH") + rest + "_Preview.pdf");
            File.WriteAllText(path, content);
            return path;
        }

        [Fact]
        public void APreviewUploadsThePDFToTheLinkedPipedriveDeal()
        {
            using (var program = new Program(_crm.Url, Quote("SoldToCMCompanyRecID", "1", "SoldToCMContactRecID", "1", "SoldToCMOppRecID", "2")))
            {
                string preview = PreviewFile(DateTime.UtcNow, "-31-07_4711", "%PDF-1.4 quote");
                try
                {
                    Dialogs.Drive(() => QW.RaiseBeforePreviewAction(0, "", 0, (short)SelleTo.QWAdvanced.DocumentLayoutType.Quote, "Quote.qwl"),
                        When<AddFileToDeal>(f => Control<Button>(f, "btnClose").Enabled, f => Click(f, "btnClose")));
                }
                finally
                {
                    File.Delete(preview);
                    // The upload leaves a copy named from the layout type and DocNo in the temp
                    // folder. File.Delete does not throw when that file is absent.
                    File.Delete(Path.Combine(Path.GetTempPath(), "QUOTE_QWQ1001.pdf"));
                }
                // The deal must have exactly one file. Its size equals the 14 characters of
                // "%PDF-1.4 quote", so the preview's own content was uploaded.
                JToken file = Pipedrive("files", "deal_id=2").Single();
                Assert.Equal("QUOTE_QWQ1001.pdf", (string)file["file_name"]);
                Assert.Equal("%PDF-1.4 quote".Length, (long)file["file_size"]);
            }
        }

        [Fact]
        public void TheEmailBCCIsThePipedriveAddressOfTheQuotesDeal()
        {
            using (var program = new Program(_crm.Url, Quote("IntegrationData", "<IntegrationData><cc_email>acme+deal1@pipedrivemail.com</cc_email><LinkedCRM>Pipedrive</LinkedCRM></IntegrationData>")))
            {
                string to = "anna.adams@brightwater.example", from = "sam@seller.example", cc = "", bcc = "archive@seller.example", subject = "Quote QWQ1001";
                // All recipient fields are passed by ref, so the handler can rewrite them in
                // place.
                QW.RaiseBeforeEmailRecipientSelection(0, ref to, ref from, ref cc, ref bcc, ref subject);
                // The bcc value, which came in as another address, is replaced by the quote's
                // cc_email; the to field is left as it was.
                Assert.Equal("acme+deal1@pipedrivemail.com", bcc);
                Assert.Equal("anna.adams@brightwater.example", to);
            }
        }

        /// <summary>
        /// These keys are used as CRMKey and as the CRM field combo boxes' SelectedValue. The
        /// mapping test reads DealPONumber's field name back as "PO number".
        /// </summary>
        private const string DealPONumber = "74146b9c8ec6c28e2de6fb955b2ab844a9f629dd", DeliveryStreet = "7c1c48c3d169271bb55f0a704250f309712faf67", DeliveryCity = "3fe219f7adb52fff3e45b2a41d1baab51d6952de";

        [Fact]
        public void SettingsWithADataLinkMappingAndAnAddressGroupAreSavedThroughTheirForms()
        {
            using (var program = new Program(_crm.Url, Quote()))
            {
                var seen = new List<string>();
                // The steps save a mapping, then an address group, then the Settings page itself.
                // Each save shows one message, which gives the two entries asserted below.
                Dialogs.Drive(() => Field<ToolStripMenuItem>(program.Manager, "tsmiSettings").PerformClick(),
                    When<Settings>(f => true, f => Click(f, "btnDataLinkMapping")),
                    When<DataLinkMapping>(f => true, f => Click(f, "btnAdd")),
                    When<AddMapping>(f => Control<ComboBox>(f, "cmbCRMFields").Visible, f =>
                    {
                        Control<ComboBox>(f, "cmbAction").SelectedItem = "SaveDocument";
                        Control<ComboBox>(f, "cmbQuoteWerksFields").SelectedValue = "DocNo";
                        Control<ComboBox>(f, "cmbCRMFields").SelectedValue = DealPONumber;
                        Click(f, "btnAdd");
                    }),
                    When<DataLinkMapping>(f => Control<Button>(f, "btnSave").Enabled, f => Click(f, "btnSave")),
                    Message(seen),
                    When<Settings>(f => Application.OpenForms.OfType<DataLinkMapping>().Count() == 0, f => Click(f, "btnAddressGroups")),
                    When<UpdateAddressGroups>(f => true, f => Click(f, "btnAdd")),
                    When<AddEditAddressGroup>(f => Control<Button>(f, "btnCancel").Enabled, f =>
                    {
                        Control<TextBox>(f, "txtAddressGroupName").Text = "Delivery";
                        Control<ComboBox>(f, "cmbAddress1").SelectedValue = DeliveryStreet;
                        Control<ComboBox>(f, "cmbCity").SelectedValue = DeliveryCity;
                        Click(f, "btnOK");
                    }),
                    When<UpdateAddressGroups>(f => Application.OpenForms.OfType<AddEditAddressGroup>().Count() == 0, f => Click(f, "btnClose")),
                    When<Settings>(f => Application.OpenForms.OfType<UpdateAddressGroups>().Count() == 0, f =>
                    {
                        Control<RadioButton>(f, "rbIncludeTax").Checked = true;
                        Control<CheckBox>(f, "chkSingleButtonAdd").Checked = true;
                        Control<TextBox>(f, "txtSingleButtonAddText").Text = "Use in quote";
                        Click(f, "btnSave");
                    }),
                    Message(seen));

                Assert.Equal(new[] { LocalResources.txtSettingsSaved, LocalResources.txtSettingsSaved }, seen);
                var settings = new VeldaTroSettings(program.App);
                Assert.Equal(new object[] { "Pipedrive", _crm.Url, DealValueSettingValue.IncludeTax, true, "Use in quote" },
                    new object[] { settings.CRMName, settings.Account, settings.DealValueSetting, settings.SingleButtonAdd, settings.SingleButtonAddText });
                System.Data.DataRow mapping = new DataLink(program.App, program.Crm).MappingTable.Rows.Cast<System.Data.DataRow>().Single();
                // CRMFieldName is filled from the chosen key, and the data type is stored as the
                // text "qwText".
                Assert.Equal(new object[] { "SaveDocument", "DocNo", "Deal", DealPONumber, "PO number", "qwText" },
                    new[] { "Action", "QuoteWerksField", "CRMEntity", "CRMKey", "CRMFieldName", "DataType" }.Select(c => mapping[c]));
                System.Data.DataRow group = new AddressGroups(program.App, program.Crm).AddressGroupTable.Rows.Cast<System.Data.DataRow>().Single();
                // Parts left unset, such as Country, are stored as "***None***".
                Assert.Equal(new object[] { "Delivery", "Person", DeliveryStreet, DeliveryCity, "***None***" },
                    new[] { "AddressGroupName", "Entity", "Address1FieldKey", "CityFieldKey", "CountryFieldKey" }.Select(c => group[c]));
            }
        }

        [Fact]
        public void ChoosingTheOdooCompanyInSettingsKeepsTheCRMAndItsMappings()
        {
            using (var program = new Program(_crm.Url, Quote()))
            {
                CRMManager odoo = CrmManagers.Create(program.App, "Odoo", _crm.Url, OdooManagerTests.Database, OdooManagerTests.Login, OdooManagerTests.ApiKey);
                // The program's CRM manager is swapped for an Odoo one, and the mapping below is
                // saved against that manager.
                program.Set("_CRMManager", odoo);
                var link = new DataLink(program.App, odoo);
                link.Add(new Mapping { Id = 1, Action = "SaveDocument", QuoteWerksField = "DocNo", CRMEntity = "Opportunity", CRMKey = "name", DataType = qwType.qwText });
                link.Save();
                var seen = new List<string>();
                Dialogs.Drive(() => Field<ToolStripMenuItem>(program.Manager, "tsmiSettings").PerformClick(),
                    When<Settings>(f => Control<ComboBox>(f, "cmbCompany").Items.Count == 2, f => Click(f, "btnChangeCRM")),
                    When<Settings>(f => Control<ComboBox>(f, "cmbCompany").Enabled, f =>
                    {
                        // Company 2 is chosen and saved without pressing the button again.
                        Control<ComboBox>(f, "cmbCompany").SelectedValue = 2;
                        Click(f, "btnSave");
                    }),
                    Message(seen));

                Assert.Equal(new[] { LocalResources.txtSettingsSaved }, seen);
                var settings = new VeldaTroSettings(program.App);
                // Both the company id and the company's name as loaded from the CRM are stored.
                Assert.Equal(new object[] { "Odoo", 2, "Acme Europe" }, new object[] { settings.CRMName, settings.CompanyId, settings.CompanyName });
                Assert.Single(new DataLink(program.App, odoo).MappingTable.Rows);
            }
        }

        [Fact]
        public void UserSettingsAreSavedThroughTheirForm()
        {
            using (var program = new Program(_crm.Url, Quote()))
            {
                var seen = new List<string>();
                Dialogs.Drive(() => Field<ToolStripMenuItem>(program.Manager, "tsmiUserSettings").PerformClick(),
                    When<UserSettingsForm>(f => true, f =>
                    {
                        Control<TextBox>(f, "txtAPIToken").Text = PipedriveToken;
                        Control<RadioButton>(f, "rbPerson").Checked = true;
                        Control<NumericUpDown>(f, "nupDefaultTaskDays").Value = 5;
                        Control<CheckBox>(f, "chkUpdateCRMOnAutoSave").Checked = true;
                        Control<RadioButton>(f, "rbStatusinclusions").Checked = true;
                        Control<TextBox>(f, "txtStatusList").Lines = new[] { "Won", "Ordered" };
                        Click(f, "btnSave");
                    }),
                    Message(seen));

                Assert.Equal(new[] { LocalResources.txtSettingsSaved }, seen);
                var us = new UserSettings(program.App, "Pipedrive");
                // With rbStatusinclusions checked, AllStatus is saved as false and
                // StatusInclusions as true. The list's two lines are stored in order.
                Assert.Equal(new object[] { PipedriveToken, DefaultSearch.Person, 5, true, false, true },
                    new object[] { us.APIToken, us.DefaultSearch, us.DefaultTaskDays, us.UpdateCRMOnAutoSave, us.AllStatus, us.StatusInclusions });
                Assert.Equal(new[] { "Won", "Ordered" }, us.DocStatusList);
            }
        }

        [Fact]
        public void AnActivityAddedFromUpdateCRMIsInTheCRMAndItsList()
        {
            using (var program = new Program(_crm.Url, Quote("SoldToCMCompanyRecID", "1", "SoldToCMContactRecID", "1", "SoldToCMOppRecID", "1", "IntegrationData", LinkedToPipedrive)))
            {
                var seen = new List<string>();
                // The form's private activity table is filtered by subject, and the check holds
                // only when exactly one row matches.
                Func<UpdateCRM, bool> listed = f => Field<System.Data.DataTable>(f, "_DisplayActivities").Select("Subject = 'Call about the quote'").Length == 1;
                Dialogs.Drive(() => QW.RaiseAfterSaveDocumentEx((short)SelleTo.QWAdvanced.SaveAction.Manual, 0, ""),
                    When<UpdateCRM>(f => Control<Label>(f, "lblMessage").Text == "Deal loaded", f =>
                    {
                        Control<TabControl>(f, "tabUpdCRM").SelectedTab = Control<TabPage>(f, "tabActivities");
                        Click(f, "btnAddActivity");
                    }),
                    When<AddUpdateActivity>(f => Control<Label>(f, "lblMessage").Text == "", f =>
                    {
                        // A new activity opens with ActivityID 0 and the quote's deal 1.
                        Assert.Equal((0, 1), (f.ActivityID, f.DealId));
                        Control<TextBox>(f, "txtActivitySubject").Text = "Call about the quote";
                        Click(f, "btnAddActivityAndClose");
                    }),
                    Message(seen),
                    When<UpdateCRM>(f => f.Enabled && listed(f), f => Click(f, "btnCancel")));

                JToken activity = Pipedrive("activities", "deal_id=1").Single(a => (string)a["subject"] == "Call about the quote");
                // The activity saved on the server has type call, user 1 and is not done.
                Assert.Equal(new object[] { "call", 1, false }, new object[] { (string)activity["type"], (int)activity["user_id"], (bool)activity["done"] });
            }
        }

        [Fact]
        public void UpdateCRMChangesTheQuotesDealAndLosesItWithATypedReason()
        {
            using (var program = new Program(_crm.Url, Quote("SoldToCMCompanyRecID", "1", "SoldToCMContactRecID", "1", "SoldToCMOppRecID", "1", "IntegrationData", LinkedToPipedrive)))
            {
                var seen = new List<string>();
                Dialogs.Drive(() => QW.RaiseAfterSaveDocumentEx((short)SelleTo.QWAdvanced.SaveAction.Manual, 0, ""),
                    When<UpdateCRM>(f => Control<Label>(f, "lblMessage").Text == "Deal loaded", f => Click(f, "btnChangeDeal")),
                    When<UpdateCRM>(f => Control<ComboBox>(f, "cmbDealTitle").Visible, f =>
                    {
                        // Deal 9 replaces deal 1. The header check below shows that the quote now
                        // points at it.
                        Control<ComboBox>(f, "cmbDealTitle").SelectedValue = 9;
                        Click(f, "btnSaveDeal");
                    }),
                    Message(seen),
                    When<UpdateCRM>(f => Control<Button>(f, "btnChangeDeal").Visible && Control<Button>(f, "btnUpdate").Enabled, f =>
                    {
                        Control<RadioButton>(f, "rbLost").Checked = true;
                        // The lost reason is typed as free text, not picked from the combo box's
                        // list.
                        Control<ComboBox>(f, "cmbLostReason").Text = "Chose a local supplier";
                        Click(f, "btnUpdate");
                    }));

                Assert.Equal(new[] { "Deal changed successfully" }, seen);
                Assert.Equal("9", program.Header("SoldToCMOppRecID"));
                JToken deal = Pipedrive("deals/9");
                // The status and reason are read from deal 9 on the server, not from the form.
                Assert.Equal(new[] { "lost", "Chose a local supplier" }, new[] { (string)deal["status"], (string)deal["lost_reason"] });
            }
        }

        [Fact]
        public void TheLicenceManagerRefusesALicenceFileWhoseSignatureDoesNotVerify()
        {
            using (var program = new Program(_crm.Url, Quote()))
            {
                var controller = new LicenseController(program.App, 2, "VeldaTro");
                // The controller is set into the private field, so the License Manager opened from
                // the menu works with it and its state can be checked afterwards.
                program.Set("_LicenseController", controller);
                // The file dialog opens on a folder of its own, so Mono's dialog lists one file.
                string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "VeldaTro-" + Guid.NewGuid().ToString("N"))).FullName;
                string file = Path.Combine(folder, "licence.xml");
                File.WriteAllText(file, "<SignedLicense><LicenseInfo><Key>VT-0001</Key><ProductCode>VeldaTro</ProductCode><QWSerial>1204-8831-7760</QWSerial>" +
                    "<LicenseCount>5</LicenseCount><LicenseType>Subscription</LicenseType><ExpiryDate>31/12/2099</ExpiryDate></LicenseInfo>" +
                    "<Signature>" + Convert.ToBase64String(new byte[96]) + "</Signature></SignedLicense>");
                string message = null;
                try
                {
                    Dialogs.Drive(() => Field<ToolStripMenuItem>(program.Manager, "tsmiLicenseManager").PerformClick(),
                        When<LicenseManager>(f => true, f =>
                        {
                            // The dialog's folder is set before Load is clicked. That folder holds
                            // only the licence file.
                            Field<OpenFileDialog>(f, "dlgGetLicenseFile").InitialDirectory = folder;
                            Click(f, "btnLoadLicenseFile");
                        }),
                        ChooseFile(() => Application.OpenForms.OfType<LicenseManager>().Select(f => Field<OpenFileDialog>(f, "dlgGetLicenseFile")).FirstOrDefault(), file),
                        When<LicenseManager>(f => Control<Label>(f, "lblMessage").Text.Contains("failed"), f =>
                        {
                            message = Control<Label>(f, "lblMessage").Text;
                            Click(f, "btnClose");
                        }));
                }
                finally
                {
                    // The temporary folder and the licence file in it are deleted even if the
                    // drive fails.
                    Directory.Delete(folder, true);
                }
                // LoadLicense keeps the refused file (as SelleToTests shows); read back, it is refused again.
                Assert.Equal("Your license failed to load - Invalid", message);
                // The same controller that loaded the file now reports Invalid and Red.
                Assert.Equal((LicenseController.eLicenseState.Invalid, LicenseController.eLicenseStatus.Red), (controller.LicenseState, controller.LicenseStatus));
                // A new controller, built after the load, comes out Invalid and Red as well.
                var next = new LicenseController(program.App, 2, "VeldaTro");
                Assert.Equal((LicenseController.eLicenseState.Invalid, LicenseController.eLicenseStatus.Red), (next.LicenseState, next.LicenseStatus));
            }
        }

        /// <summary>
        /// Raises a save; when UpdateCRM opens, reads its quote total once loaded and cancels it.
        /// Null when none opens.
        /// </summary>
        private static string Saved(SelleTo.QWAdvanced.SaveAction action, bool opens)
        {
            string total = null;
            // When no dialog is expected, an empty step list is passed, so total stays null. When
            // UpdateCRM opens, its quote total is read as soon as the deal loads, and the form is
            // then cancelled.
            Dialogs.Drive(() => QW.RaiseAfterSaveDocumentEx((short)action, 0, ""), opens
                ? new[] { When<UpdateCRM>(f => Control<Label>(f, "lblMessage").Text == "Deal loaded", f => { total = Control<TextBox>(f, "txtQuoteTotal").Text; Click(f, "btnCancel"); }) }
                : new Func<bool>[0]);
            return total;
        }

        [Fact]
        public void ASavedQuoteOpensUpdateCRMOnlyForTheStatusesAndSavesTheUserChose()
        {
            using (var program = new Program(_crm.Url, Quote("SoldToCMCompanyRecID", "1", "SoldToCMContactRecID", "1", "IntegrationData", LinkedToPipedrive)))
            {
                // The user settings are stored before the saves below: the token, status
                // inclusions on, and the status list Won and Ordered.
                var us = new UserSettings(program.App, "Pipedrive") { APIToken = PipedriveToken, AllStatus = false, StatusInclusions = true, DocStatusList = new[] { "Won", "Ordered" } };
                us.Save();
                Action<string> status = s => program.App.DocFunctions.SetDocumentHeaderValue("DocStatus", s, false);
                var manual = SelleTo.QWAdvanced.SaveAction.Manual;

                status("Open");
                // Status Open is not in the list, so with inclusions on no dialog opens.
                Saved(manual, false);
                status("ORDERED");
                // The status "ORDERED" matches the listed "Ordered" although the case differs, so
                // UpdateCRM opens.
                Saved(manual, true);

                us.StatusInclusions = false;
                us.Save();
                // With StatusInclusions false and AllStatus still false, the list now holds the
                // statuses to skip. ORDERED is skipped, and Open then opens the dialog.
                Saved(manual, false);
                status("Open");
                Saved(manual, true);

                // An automatic save opens nothing until the private _UpdateCRMOnAutoSave flag is
                // set to true; after that it opens UpdateCRM.
                Saved(SelleTo.QWAdvanced.SaveAction.Automatic, false);
                program.Set("_UpdateCRMOnAutoSave", true);
                Saved(SelleTo.QWAdvanced.SaveAction.Automatic, true);
            }
        }

        [Fact]
        public void UpdateCRMsQuoteTotalFollowsTheDealValueSetting()
        {
            using (var program = new Program(_crm.Url, Quote("SoldToCMCompanyRecID", "1", "SoldToCMContactRecID", "1", "IntegrationData", LinkedToPipedrive, "CustomNumber01", "1234.5")))
            {
                Func<DealValueSettingValue, string> total = setting =>
                {
                    // The setting is saved before each save event. The CustomField case reads
                    // CustomNumber01, set to 1234.5 in the quote header.
                    var settings = new VeldaTroSettings(program.App) { DealValueSetting = setting, DealValueCustomField = "CustomNumber01" };
                    settings.Save();
                    return Saved(SelleTo.QWAdvanced.SaveAction.Manual, true);
                };
                // Formatting with the current culture's C2 format makes the expected text match
                // whatever culture the test runs under.
                Func<double, string> money = v => string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:C2}", v);
                // Traced: ExcludeTax shows SubTotal 2450, IncludeTax shows GrandTotal 2695, and
                // CustomField shows 1234.5 from CustomNumber01.
                Assert.Equal(new[] { money(2450), money(2695), money(1234.5) },
                    new[] { DealValueSettingValue.ExcludeTax, DealValueSettingValue.IncludeTax, DealValueSettingValue.CustomField }.Select(total));
            }
        }

        [Fact]
        public void ValidContactIDsAreTwoNumbers()
        {
            using (var data = new QuoteWerksData("<QuoteWerks />"))
            {
                CRMManager crm = CrmManagers.Create(data.Connect(), "Pipedrive", _crm.Url, "", "", PipedriveToken);
                // Traced: ("1","1") and ("0","7") pass. An empty company id fails, and so do the
                // combined "12/34" and the non-number "Anna".
                Assert.Equal(new[] { true, true, false, false, false },
                    new[] { ("1", "1"), ("0", "7"), ("", "7"), ("", "12/34"), ("1", "Anna") }.Select(ids => crm.ValidContactIDs(ids.Item1, ids.Item2)));
            }
        }

        [Fact]
        public void APreviewIsNamedFromItsLayoutTypeAndTheNewestPreviewOfThisHourOrTheLastIsUploaded()
        {
            using (var program = new Program(_crm.Url, Quote("SoldToCMOppRecID", "3")))
            {
                // Two previews are stamped with this hour, and the one whose rest text is
                // "-50-00_2" is treated as the newest.
                var made = new List<string> { PreviewFile(DateTime.UtcNow, "-10-00_1", "older"), PreviewFile(DateTime.UtcNow, "-50-00_2", "the newest") };
                Action<int> preview = layout => Dialogs.Drive(() => QW.RaiseBeforePreviewAction(0, "", 0, (short)layout, ""),
                    When<AddFileToDeal>(f => Control<Button>(f, "btnClose").Enabled, f => Click(f, "btnClose")));
                // The expected prefixes follow the same order as the layouts 0, 1, 2, 3, 4 and 9
                // below, so layout 9 gives the last prefix.
                string[] types = { "QUOTE", "ORDER", "INVOICE", "SALES_ORDER", "PURCHASE_ORDER", "UKNOWN" };
                try
                {
                    // Each of the six previews uploads the newest file of this hour.
                    foreach (int layout in new[] { 0, 1, 2, 3, 4, 9 }) preview(layout);
                    made.ForEach(File.Delete);
                    // Once this hour's files are deleted, only a file stamped an hour earlier is
                    // left, and the next preview must upload that one.
                    made.Add(PreviewFile(DateTime.UtcNow.AddHours(-1), "-59-59_3", "last hour"));
                    preview((int)SelleTo.QWAdvanced.DocumentLayoutType.Quote);
                }
                finally
                {
                    // All previews and named copies are deleted; File.Delete skips files that are
                    // already gone.
                    made.Concat(types.Select(t => Path.Combine(Path.GetTempPath(), t + "_QWQ1001.pdf"))).ToList().ForEach(File.Delete);
                }
                // Traced: six files sized 10 ("the newest".Length), one per layout prefix, then
                // QUOTE_QWQ1001.pdf sized 9 ("last hour".Length), giving seven in all.
                Assert.Equal(types.Select(t => t + "_QWQ1001.pdf " + "the newest".Length).Concat(new[] { "QUOTE_QWQ1001.pdf " + "last hour".Length }),
                    Pipedrive("files", "deal_id=3").Select(f => (string)f["file_name"] + " " + (long)f["file_size"]));
            }
        }
    }
}
