/*
 * Integration tests for the document, line-item, licensing, installation and message-dialog
 * wrappers. Each test writes an XML data file through QuoteWerksData and connects the way the
 * program does. It then checks what the wrappers read and write, and for writes it opens a second
 * connection or object to confirm the change was stored. Every test disposes its data object so
 * the environment variable and temp file do not leak into the next test.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SelleTo;
using Xunit;
using static SelleTo.LicenseController;

namespace VeldaTro.Tests
{
    public class SelleToTests
    {
        private const string SiteKey = "QWRL-7Q2K9D4MX8P15T6B3N0H2J-SITE01";
        private const string PCKey = "QWRL-7Q2K9D4MX8P15T6B3N0H2J-PC02";

        /// <summary>
        /// A main installation (non-subscription serial) with three QuoteWerks users and the given
        /// remote licence keys.
        /// </summary>
        private static string Licensing(string remoteLicenses) =>
            "<QuoteWerks InstallationPath='C:\\QuoteWerks'><Users LoggedInUser='Sam' /><Macros>" +
            "<Macro Name='&amp;APP_LicensingPrimarySerialNumber'>1204-8831-7760</Macro>" +
            "<Macro Name='&amp;APP_LicensingNumberOfUsers'>3</Macro>" +
            "<Macro Name='&amp;APP_LicensingPrimaryLicenseKey'>QWPL-4H8K2M6N9P3R5T7V1X0Z-AB</Macro>" +
            "<Macro Name='&amp;APP_LicensingRemoteLicenses'>" + remoteLicenses + "</Macro>" +
            "<Macro Name='&amp;SYS_InstallUniqueID'>M3C9D2A7F1E</Macro></Macros></QuoteWerks>";

        /// <summary>
        /// Round-trips three value kinds: text, double and date, including a date field that is
        /// present but empty.
        /// </summary>
        [Fact]
        public void DocumentHeader_reads_and_writes_text_number_and_date_values()
        {
            // The subtotal is formatted with the current culture, so the stored text matches the
            // culture the test runs under rather than a fixed decimal separator.
            using (var data = new QuoteWerksData("<QuoteWerks><Document><Header>" +
                "<Field Name='DocNo'>QWQ1001</Field><Field Name='SubTotal'>" + 2450.5.ToString() + "</Field>" +
                "<Field Name='DocDate'>2025-06-02</Field><Field Name='ExpirationDate'></Field></Header></Document></QuoteWerks>"))
            {
                var dh = new DocumentHeader(data.Connect());
                Assert.Equal("QWQ1001", dh.DocNo);
                Assert.Equal(2450.5, dh.SubTotal);
                Assert.Equal(new DateTime(2025, 6, 2), dh.DocDate);
                // An empty ExpirationDate element must read back as null rather than a default
                // date.
                Assert.Null(dh.ExpirationDate);

                dh.SoldToCompany = "Contoso Ltd";
                dh.TotalCost = 1800.25;
                dh.ExpirationDate = new DateTime(2025, 7, 2);

                // A new connection sees what the first one wrote.
                var again = new DocumentHeader(data.Connect());
                Assert.Equal("Contoso Ltd", again.SoldToCompany);
                Assert.Equal(1800.25, again.TotalCost);
                Assert.Equal(new DateTime(2025, 7, 2), again.ExpirationDate);
            }
        }

        /// <summary>
        /// Starts from an empty root, so the document has no items before the add and exactly one
        /// after it.
        /// </summary>
        [Fact]
        public void DocumentItems_adds_a_line_item()
        {
            using (var data = new QuoteWerksData("<QuoteWerks />"))
            {
                var app = data.Connect();
                var items = new DocumentItems(app);
                // A freshly constructed wrapper reports no changes until something is added.
                Assert.False(items.LineItemsChanged);

                int row = items.AddLineItemToDocument(2, "24-port managed switch", 600, 825, 900, "", "Fabrikam", "FB-SW24", "", true,
                    QuoteWerks.qwLineTypeConstants.qwLineTypeProductService, QuoteWerks.qwLineAttributeConstants.qwLineAttributeNone, false, 0);

                Assert.Equal(1, items.LineItemCount);
                Assert.True(items.LineItemsChanged);
                var item = new DocumentItem(app, (short)row);
                Assert.Equal("24-port managed switch", item.Description);
                Assert.Equal("FB-SW24", item.ManufacturerPartNumber);
            }
        }

        /// <summary>
        /// Covers two failure paths: no stored licence at all, and a loaded licence whose signature
        /// fails.
        /// </summary>
        [Fact]
        public void LicenseController_is_red_without_a_licence_and_invalid_with_a_signature_that_does_not_verify()
        {
            using (var data = new QuoteWerksData(Licensing("")))
            {
                var app = data.Connect();
                // The controller is built on an installation with an empty remote-licence list, so
                // there is nothing to validate and the state starts at None.
                var controller = new LicenseController(app, 2, "VeldaTro");
                Assert.Equal(eLicenseState.None, controller.LicenseState);
                Assert.Equal(eLicenseStatus.Red, controller.LicenseStatus);

                var file = new XmlDocument();
                // The Signature element holds 128 repeated characters, which are not expected to
                // verify against the LicenseInfo block. LoadLicense must therefore reject the file
                // even though the serial matches the Licensing data.
                file.LoadXml("<SignedLicense><LicenseInfo><Key>VT-0001</Key><ProductCode>VeldaTro</ProductCode><QWSerial>1204-8831-7760</QWSerial>" +
                    "<LicenseCount>5</LicenseCount><LicenseType>Subscription</LicenseType><ExpiryDate>31/12/2099</ExpiryDate></LicenseInfo>" +
                    "<Signature>" + new string('A', 128) + "</Signature></SignedLicense>");
                Assert.False(controller.LoadLicense(file, controller.Installation));
                Assert.Equal(eLicenseState.Invalid, controller.LicenseState);
                Assert.Equal(eLicenseStatus.Red, controller.LicenseStatus);

                // The file is stored even though it failed, and a stored licence is checked the same way.
                Assert.Contains("VT-0001", app.SystemSettingRead("VeldaTro", "LicenseDetails"));
                // A second controller on a fresh connection reads the stored LicenseDetails back
                // and must reach the same Invalid/Red result.
                var next = new LicenseController(data.Connect(), 2, "VeldaTro");
                Assert.Equal(eLicenseState.Invalid, next.LicenseState);
                Assert.Equal(eLicenseStatus.Red, next.LicenseStatus);
            }
        }

        [Fact]
        public void Installation_saves_remote_licences_and_reads_them_back_merged_with_QuoteWerks()
        {
            using (var data = new QuoteWerksData(Licensing(SiteKey + "," + PCKey)))
            {
                var installation = new Installation(data.Connect(), "VeldaTro");
                Assert.True(installation.HasRemoteLicenses);
                Assert.Equal(new[] { SiteKey, PCKey }, installation.RemoteLicenses.Select(rl => rl.QWRemoteLicense));
                // Remote licences with no saved data start with the text "Not Created".
                Assert.All(installation.RemoteLicenses, rl => Assert.Equal("Not Created", rl.AppRemoteLicense));

                RemoteLicense site = installation.FindRemoteLicense(SiteKey);
                site.AppRemoteLicense = "VT-REMOTE-1";
                site.LicenseDetails = "<SignedLicense />";
                site.AppPrimaryLicenseReset = true;
                Assert.True(installation.Save());

                // QuoteWerks now reports PC02 gone and PC03 new.
                var app = data.Connect();
                string pc3 = PCKey.Replace("PC02", "PC03");
                XmlDocument qw = new XmlDocument();
                qw.Load(data.Path);
                // The XPath uses a plain ampersand because loading the file turned the &amp;
                // entity into one.
                qw.SelectSingleNode("//Macro[@Name='&APP_LicensingRemoteLicenses']").InnerText = SiteKey + "," + pc3;
                qw.Save(data.Path);

                // The connection was made before the file was rewritten, so this assertion relies
                // on Installation reading the remote-licence list when it is constructed.
                var again = new Installation(app, "VeldaTro");
                Assert.Equal(new[] { SiteKey, pc3 }, again.RemoteLicenses.Select(rl => rl.QWRemoteLicense));
                RemoteLicense read = again.FindRemoteLicense(SiteKey);
                Assert.Equal("VT-REMOTE-1", read.AppRemoteLicense);
                Assert.Equal("<SignedLicense />", read.LicenseDetails);
                Assert.True(read.AppPrimaryLicenseReset);
                Assert.Equal("Not Created", again.FindRemoteLicense(pc3).AppRemoteLicense);
            }
        }

        [Fact]
        public void MessageController_shows_the_message_and_returns_the_pressed_button()
        {
            using (var data = new QuoteWerksData("<QuoteWerks />"))
            {
                string shown = null;
                // A Windows Forms timer ticks on the UI thread, so it keeps firing while
                // ShowMessage runs its modal loop. It polls every 100 ms until a visible
                // MessageDisplay exists.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    MessageDisplay msg = Application.OpenForms.OfType<MessageDisplay>().FirstOrDefault(f => f.Visible);
                    if (msg == null) return;
                    timer.Stop();
                    // Controls.Find searches nested children; indexing [0] throws if the named
                    // panel or label is missing, which fails the test.
                    Button[] buttons = msg.Controls.Find("pnlButtons", true)[0].Controls.OfType<Button>().Where(b => b.Visible).ToArray();
                    // Button captions are sorted so the expected text does not depend on the
                    // button layout.
                    shown = msg.Text + ": " + msg.Controls.Find("lblMessage", true)[0].Text + " [" + string.Join(" ", buttons.Select(b => b.Text).OrderBy(t => t)) + "]";
                    // Clicking No closes the dialog, which lets ShowMessage return with that
                    // button's result.
                    buttons.First(b => b.Text == "No").PerformClick();
                };
                timer.Start();

                DialogResult result = MessageController.ShowMessage("Update the CRM deal?", MessageBoxButtons.YesNo, "VeldaTro");

                // Disposed after ShowMessage returns, because the tick handler had to keep running
                // during the modal call.
                timer.Dispose();
                Assert.Equal("VeldaTro: Update the CRM deal? [No Yes]", shown);
                Assert.Equal(DialogResult.No, result);
            }
        }
    }
}
