/*
 * Checks that UpdateCRM can still be used after its AddUpdateActivity dialog goes away, whether
 * the dialog is closed with its close box or because saving the activity failed. FailingActivity
 * builds one reusable run of steps. It loads deal 1, opens the dialog and types a subject. It then
 * swaps the CRM manager's token so the save is refused, records the error text, and finally
 * records whether UpdateCRM is enabled before restoring the token. Two such runs can be chained on
 * the same CRM manager and lists, and the tests assert on what those lists gathered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SOLRINEX.VeldaTro;
using Xunit;
using static VeldaTro.Tests.Dialogs;
using CRMManager = SOLRINEX.CRMManager.CRMManager;
using QW = QuoteWerksStandIn.QuoteWerksApplication;

namespace VeldaTro.Tests
{
    /// <summary>
    /// AddUpdateActivity opened from UpdateCRM when saving its activity fails.
    /// </summary>
    public partial class ProgramTests
    {
        /// <summary>
        /// Adds an activity from UpdateCRM's Activities tab with the button given while Pipedrive
        /// refuses the token (as when it is renewed meanwhile), so saving throws. Whether UpdateCRM is
        /// usable again after the error goes to enabled (then it is enabled, so the test goes on).
        /// </summary>
        private Func<bool>[] FailingActivity(CRMManager crm, string button, List<string> seen, List<bool> enabled) => new[]
        {
            When<UpdateCRM>(f => f.Enabled && Control<Label>(f, "lblMessage").Text == "Deal loaded", f =>
            {
                Control<TabControl>(f, "tabUpdCRM").SelectedTab = Control<TabPage>(f, "tabActivities");
                Click(f, "btnAddActivity");
            }),
            When<AddUpdateActivity>(f => Control<Label>(f, "lblMessage").Text == "", f =>
            {
                Control<TextBox>(f, "txtActivitySubject").Text = "Call about the quote";
                // The token is swapped only after the dialog has finished loading (its message
                // label is empty), so the dialog loads normally and only the save meets the
                // refused token.
                crm.APIToken = "a renewed token";
                Click(f, button);
            }),
            Message(seen),
            When<UpdateCRM>(f => Application.OpenForms.OfType<AddUpdateActivity>().Count() == 0, f =>
            {
                // UpdateCRM's enabled state is read before the next line changes it. Forcing it
                // back to true lets the following steps drive the form even when this reading is
                // false; a false reading then fails only the final assertion.
                enabled.Add(f.Enabled);
                f.Enabled = true;
                // The good token is restored so that a second chained run, or the closing Cancel,
                // works against a CRM that accepts requests again.
                crm.APIToken = PipedriveToken;
            }),
        };

        [Fact]
        public void ClosingTheActivityDialogWithItsCloseBoxLeavesUpdateCRMUsable()
        {
            // Company, contact and deal ids of 1 plus the Pipedrive link make a manual save open
            // UpdateCRM on deal 1, which shows "Deal loaded".
            using (var program = new Program(_crm.Url, Quote("SoldToCMCompanyRecID", "1", "SoldToCMContactRecID", "1", "SoldToCMOppRecID", "1", "IntegrationData", LinkedToPipedrive)))
            {
                bool? enabled = null;
                Dialogs.Drive(() => QW.RaiseAfterSaveDocumentEx((short)SelleTo.QWAdvanced.SaveAction.Manual, 0, ""),
                    When<UpdateCRM>(f => Control<Label>(f, "lblMessage").Text == "Deal loaded", f =>
                    {
                        Control<TabControl>(f, "tabUpdCRM").SelectedTab = Control<TabPage>(f, "tabActivities");
                        Click(f, "btnAddActivity");
                    }),
                    When<AddUpdateActivity>(f => Control<Label>(f, "lblMessage").Text == "", f => f.Close()),
                    When<UpdateCRM>(f => Application.OpenForms.OfType<AddUpdateActivity>().Count() == 0, f =>
                    {
                        // This stays null if the step never runs, and Assert.True on a null bool?
                        // fails, so a dialog that never closes fails the test as well.
                        enabled = f.Enabled;
                        f.Enabled = true;
                        Click(f, "btnCancel");
                    }));

                Assert.True(enabled);
            }
        }

        [Fact]
        public void AnActivityThatFailsToSaveLeavesUpdateCRMUsable()
        {
            using (var program = new Program(_crm.Url, Quote("SoldToCMCompanyRecID", "1", "SoldToCMContactRecID", "1", "SoldToCMOppRecID", "1", "IntegrationData", LinkedToPipedrive)))
            {
                var seen = new List<string>();
                var enabled = new List<bool>();
                Dialogs.Drive(() => QW.RaiseAfterSaveDocumentEx((short)SelleTo.QWAdvanced.SaveAction.Manual, 0, ""),
                    FailingActivity(program.Crm, "btnAddActivityAndNew", seen, enabled).Concat(FailingActivity(program.Crm, "btnAddActivityAndClose", seen, enabled))
                    .Concat(new[] { When<UpdateCRM>(f => true, f => Click(f, "btnCancel")) }).ToArray());

                // Split(':')[0] keeps the text before the first colon, so "Unexpected Error(2028):
                // ..." becomes "Unexpected Error(2028)". The order ties code 2028 to the AndNew
                // button and 2027 to the AndClose button.
                Assert.Equal(new[] { "Unexpected Error(2028)", "Unexpected Error(2027)" }, seen.Select(m => m.Split(':')[0]));
                // There is one reading per chained run, and both must show UpdateCRM enabled when
                // the program leaves it.
                Assert.Equal(new[] { true, true }, enabled);
            }
        }
    }
}
