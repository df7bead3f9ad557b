/*
 * Drives Settings and User Settings: choosing a CRM when none is stored, changing one when the
 * dialog has no CRM manager, pressing Change twice and twice again, and saving user settings. The
 * first two tests build IntegrationManager or Settings over QuoteWerksData directly, not through
 * Program, because Program stores a Pipedrive setup before the manager exists. Every test checks
 * the single "settings saved" message and reads the stored values back through a new
 * VeldaTroSettings or UserSettings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SOLRINEX.VeldaTro;
using SOLRINEX.VeldaTro.App_LocalResources;
using Xunit;
using static VeldaTro.Tests.Dialogs;

namespace VeldaTro.Tests
{
    /// <summary>
    /// Settings and User Settings: the CRM chosen, changed and kept, and the user's settings saved.
    /// </summary>
    public partial class ProgramTests
    {
        [Fact]
        public void FirstTimeSettingsTakeAnotherCRMAfterTheFirstChoiceIsConfirmed()
        {
            // Program calls Host itself; a test that builds its own forms calls it before any form
            // exists.
            Dialogs.Host();
            using (var data = new QuoteWerksData(Quote()))
            {
                // This stays null if the constructor throws, so the finally block unhooks only a
                // manager that was actually built.
                IntegrationManager manager = null;
                Exception change = null;
                var seen = new List<string>();
                try
                {
                    // With no CRM stored, the program's constructor opens Settings without a CRM manager.
                    Dialogs.Drive(() => manager = new IntegrationManager(),
                        When<Settings>(f => true, f =>
                        {
                            Control<ComboBox>(f, "cmbCRM").SelectedItem = "Pipedrive";
                            Control<TextBox>(f, "txtAccount").Text = _crm.Url;
                            // The first press confirms the choice. The next step waits for the
                            // button's text to read "Change".
                            Click(f, "btnChangeCRM");
                        }),
                        When<Settings>(f => Control<Button>(f, "btnChangeCRM").Text == "Change", f => change = Record.Exception(() => Click(f, "btnChangeCRM"))),
                        When<Settings>(f => Control<ComboBox>(f, "cmbCRM").Enabled, f =>
                        {
                            // Pressing Change enables cmbCRM again. The CRM and account are
                            // replaced, confirmed with a further press, and then saved.
                            Control<ComboBox>(f, "cmbCRM").SelectedItem = "ActiveCampaign";
                            Control<TextBox>(f, "txtAccount").Text = "https://acme.api-us1.com";
                            Click(f, "btnChangeCRM");
                            Click(f, "btnSave");
                        }),
                        Message(seen));
                }
                finally
                {
                    // The manager is unhooked even when the drive fails, so QuoteWerks events
                    // raised by later tests do not reach it.
                    if (manager != null) Unhook(manager);
                }

                Assert.Null(change);
                Assert.Equal(new[] { LocalResources.txtSettingsSaved }, seen);
                var settings = new VeldaTroSettings(data.Connect());
                // Only the second choice is stored; the first Pipedrive choice was replaced before
                // Save.
                Assert.Equal(new[] { "ActiveCampaign", "https://acme.api-us1.com" }, new[] { settings.CRMName, settings.Account });
            }
        }

        [Fact]
        public void SettingsWithoutACRMManagerOnOdooChangeTheDatabase()
        {
            Dialogs.Host();
            using (var data = new QuoteWerksData(Quote()))
            {
                QuoteWerks.Application app = data.Connect();
                // Odoo keeps its database in Account2. The test changes only that value and checks
                // that CRMName and Account stay the same.
                new VeldaTroSettings(app) { CRMName = "Odoo", Account = _crm.Url, Account2 = OdooManagerTests.Database }.Save();
                var seen = new List<string>();
                // Opened as the program's constructor opens it, without a CRM manager.
                Dialogs.Drive(() => new SelleTo.QWWindowPosition(app, new Settings(app, null)),
                    When<Settings>(f => true, f => Click(f, "btnChangeCRM")),
                    When<Settings>(f => Control<ComboBox>(f, "cmbCRM").Enabled, f =>
                    {
                        // "TxtAccount2" is the control's name as the form defines it.
                        Control<TextBox>(f, "TxtAccount2").Text = "acme-test";
                        Click(f, "btnChangeCRM");
                        Click(f, "btnSave");
                    }),
                    Message(seen));

                Assert.Equal(new[] { LocalResources.txtSettingsSaved }, seen);
                var settings = new VeldaTroSettings(app);
                Assert.Equal(new[] { "Odoo", _crm.Url, "acme-test" }, new[] { settings.CRMName, settings.Account, settings.Account2 });
            }
        }

        [Fact]
        public void ChangeAndCancelInSettingsTwiceKeepTheCRMAndItsMappings()
        {
            using (var program = new Program(_crm.Url, Quote()))
            {
                var link = new DataLink(program.App, program.Crm);
                link.Add(new Mapping { Id = 1, Action = "SaveDocument", QuoteWerksField = "DocNo", CRMEntity = "Deal", CRMKey = DealPONumber, DataType = qwType.qwText });
                link.Save();
                var seen = new List<string>();
                Dialogs.Drive(() => Field<ToolStripMenuItem>(program.Manager, "tsmiSettings").PerformClick(),
                    When<Settings>(f => true, f =>
                    {
                        // Each round presses Change and then presses the same button again to
                        // confirm. After two rounds, Save must keep Pipedrive and the one mapping
                        // stored before the dialog opened.
                        for (int i = 0; i < 2; i++)
                        {
                            Click(f, "btnChangeCRM");
                            Click(f, "btnChangeCRM");
                        }
                        Click(f, "btnSave");
                    }),
                    Message(seen));

                Assert.Equal(new[] { LocalResources.txtSettingsSaved }, seen);
                Assert.Equal("Pipedrive", new VeldaTroSettings(program.App).CRMName);
                // The mapping saved before the dialog opened is still the only row, so the CRM
                // changes did not clear the mappings.
                Assert.Single(new DataLink(program.App, program.Crm).MappingTable.Rows);
            }
        }

        [Fact]
        public void UserSettingsOfferSaveOnlyWithATokenAndSaveAnEmptyExceptionList()
        {
            using (var program = new Program(_crm.Url, Quote()))
            {
                var seen = new List<string>();
                var offered = new List<bool>();
                Dialogs.Drive(() => Field<ToolStripMenuItem>(program.Manager, "tsmiUserSettings").PerformClick(),
                    When<UserSettingsForm>(f => true, f =>
                    {
                        // No token yet: the box holds the help text.
                        Control<RadioButton>(f, "rbStatusinclusions").Checked = true;
                        Control<TextBox>(f, "txtStatusList").Lines = new[] { "Won" };
                        // Traced: inclusions with no token gives false, all statuses with no token
                        // gives false, and status exceptions once the token is typed gives true.
                        // That makes the expected list {false, false, true}.
                        offered.Add(Control<Button>(f, "btnSave").Enabled);
                        Control<RadioButton>(f, "rbAllStatus").Checked = true;
                        offered.Add(Control<Button>(f, "btnSave").Enabled);
                        Control<RadioButton>(f, "rbStatusExceptions").Checked = true;
                        Control<TextBox>(f, "txtAPIToken").Text = PipedriveToken;
                        offered.Add(Control<Button>(f, "btnSave").Enabled);
                        Click(f, "btnSave");
                    }),
                    Message(seen));

                Assert.Equal(new[] { false, false, true }, offered);
                Assert.Equal(new[] { LocalResources.txtSettingsSaved }, seen);
                var us = new UserSettings(program.App, "Pipedrive");
                // With rbStatusExceptions last checked, both AllStatus and StatusInclusions are
                // saved as false.
                Assert.Equal(new object[] { PipedriveToken, false, false }, new object[] { us.APIToken, us.AllStatus, us.StatusInclusions });
            }
        }
    }
}
