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
    public partial class ProgramTests
    {
        /// <summary>
        /// On Odoo the search finishes before the lookup handler returns: switching the lookup to
        /// Person searches the quote's contact, and its result stays listed to be added.
        /// </summary>
        [Fact]
        public void ContactLookupOnOdooKeepsTheResultOfTheSearchThatSwitchingToPersonRuns()
        {
            using (var program = new Program(_crm.Url, Quote("SoldToCompany", "Brightwater Ltd", "SoldToContact", "Jane Smith")))
            {
                new VeldaTroSettings(program.App) { CompanyId = 1 }.Save();
                CRMManager odoo = CrmManagers.Create(program.App, "Odoo", _crm.Url, OdooManagerTests.Database, OdooManagerTests.Login, OdooManagerTests.ApiKey);
                Assert.True(odoo.RPCConnectionOK());
                program.Set("_CRMManager", odoo);

                Dialogs.Drive(() => QW.RaiseBeforeContactSelection((short)SelleTo.QWAdvanced.ContactLookupType.Sold, (short)SelleTo.QWAdvanced.BeforeContactSelectionSource.LookupButton),
                    When<ContactLookup>(f => Control<DataGridView>(f, "dgvContactList").RowCount == 2, f => Control<RadioButton>(f, "rbPerson").Checked = true),
                    When<ContactLookup>(f => Control<DataGridView>(f, "dgvContactList").RowCount == 1 && !Field<bool>(f, "_loadingDealsTable"), f =>
                    {
                        Click(f, "btnSoldTo");
                        Click(f, "btnClose");
                    }));

                Assert.Equal(new[] { "Brightwater Ltd", "Jane Smith", "3", "4" },
                    new[] { "Company", "Contact", "CMCompanyRecID", "CMContactRecID" }.Select(h => program.Header("SoldTo" + h)));
            }
        }
    }
}
