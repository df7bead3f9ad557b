/*
 * Checks UpdateCRM as a manual save of a quote linked to deal 1 opens it. The tests cover the
 * stages loaded when the deal changes to one in another pipeline, the stage offered when a
 * pipeline is chosen, a deal value typed under German culture, and a deal the CRM refuses to
 * create. Several waits use a counter: the condition "++settled > 20" raises it on every check and
 * is first true on the 21st check, giving a pending load time to land. Results are read from the
 * form's controls and private fields, from the quote header, and from the CRM server.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SOLRINEX.VeldaTro;
using Xunit;
using static VeldaTro.Tests.Dialogs;
using QW = QuoteWerksStandIn.QuoteWerksApplication;

namespace VeldaTro.Tests
{
    /// <summary>
    /// UpdateCRM opened by a saved quote, on Pipedrive: the deal tab's pipelines and stages, the
    /// deal value box and a deal the CRM does not create.
    /// </summary>
    public partial class ProgramTests
    {
        [Fact]
        public void ChangingTheDealToOneInAnotherPipelineLoadsThatPipelinesStagesOnce()
        {
            using (var program = new Program(_crm.Url, Quote("SoldToCMCompanyRecID", "1", "SoldToCMContactRecID", "1", "SoldToCMOppRecID", "1", "IntegrationData", LinkedToPipedrive)))
            {
                var seen = new List<string>();
                var loaded = new List<object>();
                object[] chosen = null;
                int settled = 0;
                Dialogs.Drive(() => QW.RaiseAfterSaveDocumentEx((short)SelleTo.QWAdvanced.SaveAction.Manual, 0, ""),
                    When<UpdateCRM>(f => Control<Label>(f, "lblMessage").Text == "Deal loaded", f => Click(f, "btnChangeDeal")),
                    When<UpdateCRM>(f => Control<ComboBox>(f, "cmbDealTitle").Visible, f =>
                    {
                        // The handler is attached only once the change-deal view is shown, so
                        // stages loaded with the first deal are not recorded. Only row additions
                        // are recorded, and each addition stores the stage's id.
                        Field<DataTable>(f, "_StageTab").RowChanged += (s, e) => { if (e.Action == DataRowAction.Add) loaded.Add(e.Row["id"]); };
                        // Deal 2 lies in another pipeline, so choosing it should load that
                        // pipeline's stages.
                        Control<ComboBox>(f, "cmbDealTitle").SelectedValue = 2;
                        Click(f, "btnSaveDeal");
                    }),
                    Message(seen),
                    // A second's quiet, so a stage load still in flight has landed.
                    When<UpdateCRM>(f => Control<ComboBox>(f, "cmbStage").Visible && Control<Button>(f, "btnUpdate").Enabled && ++settled > 20, f =>
                    {
                        // Both values are read only after the counter condition holds, so a second
                        // stage load would already have changed them.
                        chosen = new[] { Control<ComboBox>(f, "cmbPipeline").SelectedValue, Control<ComboBox>(f, "cmbStage").SelectedValue };
                        Click(f, "btnCancel");
                    }));

                Assert.Equal(new[] { "Deal changed successfully" }, seen);
                Assert.Equal(new object[] { 2, 4 }, chosen);
                // Each of pipeline 2's stages, 4 and 5, appears once. A repeated load would give
                // 4, 5, 4, 5.
                Assert.Equal(new object[] { 4, 5 }, loaded);
            }
        }

        [Fact]
        public void APipelineChosenWithTheKeyboardOffersItsStagesFromTheFirst()
        {
            using (var program = new Program(_crm.Url, Quote("SoldToCMCompanyRecID", "1", "SoldToCMContactRecID", "1", "SoldToCMOppRecID", "1", "IntegrationData", LinkedToPipedrive)))
            {
                object stage = null;
                int settled = 0;
                Dialogs.Drive(() => QW.RaiseAfterSaveDocumentEx((short)SelleTo.QWAdvanced.SaveAction.Manual, 0, ""),
                    When<UpdateCRM>(f => Control<Label>(f, "lblMessage").Text == "Deal loaded" && Control<ComboBox>(f, "cmbStage").Visible,
                        f => Control<ComboBox>(f, "cmbPipeline").SelectedValue = 2),
                    When<UpdateCRM>(f => Control<ComboBox>(f, "cmbStage").Visible && ++settled > 20, f =>
                    {
                        stage = Control<ComboBox>(f, "cmbStage").SelectedValue;
                        Click(f, "btnCancel");
                    }));

                // 4 is the first of pipeline 2's stages, 4 and 5.
                Assert.Equal(4, stage);
            }
        }

        [Fact]
        public void AGermanDealValueTypedWithADecimalCommaReachesTheDeal()
        {
            // The current culture is saved so the finally block can restore it and later tests on
            // this thread format with their own culture.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (var program = new Program(_crm.Url, Quote("SoldToCMCompanyRecID", "1", "SoldToCMContactRecID", "1", "SoldToCMOppRecID", "1", "IntegrationData", LinkedToPipedrive)))
                {
                    string shown = null;
                    Dialogs.Drive(() => QW.RaiseAfterSaveDocumentEx((short)SelleTo.QWAdvanced.SaveAction.Manual, 0, ""),
                        When<UpdateCRM>(f => Control<Label>(f, "lblMessage").Text == "Deal loaded" && Control<ComboBox>(f, "cmbStage").Visible, f =>
                        {
                            // Typed, then Update pressed: the box loses the focus to the button.
                            TextBox value = Control<TextBox>(f, "txtDealValue");
                            value.Focus();
                            value.Text = "1234,5";
                            // Moving the focus to the button is what lets the box reformat its
                            // text before it is read.
                            Control<Button>(f, "btnUpdate").Focus();
                            shown = value.Text;
                            Click(f, "btnUpdate");
                        }));

                    // Read after the focus change: "1234,5" is shown reformatted in de-DE currency
                    // format.
                    Assert.Equal("1.234,50 €", shown);
                    // The deal holds 1234.5, so the comma was read as the decimal separator. Read
                    // as a group separator it would have given 12345.
                    Assert.Equal(1234.5m, (decimal)Pipedrive("deals/1")["value"]);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ADealTheCRMDoesNotCreateIsReportedAndNothingIsSentForIt()
        {
            // The quote's contact is no longer a Pipedrive person, so Pipedrive refuses the deal.
            using (var program = new Program(_crm.Url, Quote("SoldToCMCompanyRecID", "1", "SoldToCMContactRecID", "99", "SoldToCMOppRecID", "", "IntegrationData", LinkedToPipedrive)))
            {
                var seen = new List<string>();
                string note = null;
                // The note count is taken before the save, so the last assert can show that no
                // note was added for the refused deal.
                int notes = Pipedrive("notes").Count();
                Dialogs.Drive(() => QW.RaiseAfterSaveDocumentEx((short)SelleTo.QWAdvanced.SaveAction.Manual, 0, ""),
                    When<UpdateCRM>(f => Control<Button>(f, "btnCopyName").Visible && Control<ComboBox>(f, "cmbStage").Visible, f => Click(f, "btnCopyName")),
                    When<UpdateCRM>(f => Control<Button>(f, "btnSaveDeal").Visible, f => Click(f, "btnSaveDeal")),
                    When<UpdateCRM>(f => Control<Button>(f, "btnUpdate").Enabled, f =>
                    {
                        Control<TextBox>(f, "txtNote").Text = "Sent the quote";
                        Click(f, "btnUpdate");
                    }),
                    Message(seen),
                    When<UpdateCRM>(f => Control<Button>(f, "btnCancel").Enabled, f =>
                    {
                        // The typed note is still in the box after the failed update.
                        note = Control<TextBox>(f, "txtNote").Text;
                        Click(f, "btnCancel");
                    }));

                Assert.Equal(new[] { "Deal was not created" }, seen);
                Assert.Equal("Sent the quote", note);
                // The deal id in the header stays empty, since no deal was created.
                Assert.Equal("", program.Header("SoldToCMOppRecID"));
                Assert.Equal(notes, Pipedrive("notes").Count());
            }
        }
    }
}
