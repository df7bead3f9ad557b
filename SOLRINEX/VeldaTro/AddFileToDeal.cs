/*
 * Shows a dialog that, once on screen, asks the CRM manager to attach a PDF to a deal and shows
 * the outcome in its label. The constructor only stores the inputs. The work starts in the Shown
 * handler, which keeps Close disabled until the upload returns or throws. Close then disposes the
 * token source and clears the manager's token.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SOLRINEX.VeldaTro.App_LocalResources;

namespace SOLRINEX.VeldaTro
{
    using CRMManager = SOLRINEX.CRMManager.CRMManager;

    /// <summary>
    /// Uploads a document's PDF to its deal when shown, and reports the result until closed.
    /// </summary>
    public partial class AddFileToDeal : Form
    {
        private QuoteWerks.Application _QWApp;
        private CRMManager _CRMManager;
        private int _DealId;
        private string _FilePath;
        private string _DocumentType;
        private UIManager uIManager = new UIManager("AddFileToDeal");
        /// <summary>
        /// Its token goes to the upload, and it is disposed only when the dialog is closed.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        public AddFileToDeal(QuoteWerks.Application QWApp, CRMManager cRMManager, int DealId, string FilePath, string DocumentType)
        {
            InitializeComponent();
            Icon = (Icon)LocalResources.ResourceManager.GetObject("MelroRio");
            Text = uIManager.WindowTitle;
            _QWApp = QWApp;
            _CRMManager = cRMManager;
            _DealId = DealId;
            _FilePath = FilePath;
            _DocumentType = DocumentType;
        }

        private async void AddFileToDeal_Shown(object sender, EventArgs e)
        {
            lblMessage.Text = "Adding " + Path.GetFileName(_FilePath) + " to the deal...";
            // Close stays disabled while the upload is awaited, so the token source cannot be
            // disposed while the upload still holds its token.
            btnClose.Enabled = false;
            try
            {
                // A false result and an exception both leave a failure message. Underscores in the
                // document type become spaces, so Sales_Order reads as Sales Order.
                lblMessage.Text = await _CRMManager.AddFileToDeal(_DealId, _FilePath, cancellationTokenSource.Token)
                    ? "The " + _DocumentType.Replace("_", " ") + " PDF was added to the deal."
                    : "The " + _DocumentType.Replace("_", " ") + " PDF was not added to the deal.";
            }
            catch (Exception ex)
            {
                lblMessage.Text = "The PDF was not added to the deal: " + ex.Message;
            }
            btnClose.Enabled = true;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            cancellationTokenSource.Dispose();
            _CRMManager.ClearCancellationToken();
            Close();
        }
    }
}
