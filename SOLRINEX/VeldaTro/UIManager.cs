/*
 * Builds window titles and opens help pages for one window, identified by a key, using the entry
 * assembly's version number. Either UIManager constructor stores the key and derives the version
 * strings once. Per-window text comes from CRMManager resource lookups keyed by prefix plus window
 * key. Two small classes follow; one holds an address mapping table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SelleTo;
using System.Reflection;
using System.Diagnostics;
using SOLRINEX.CRMManager;
using System.Resources;
using System.Drawing;
using SOLRINEX.VeldaTro.App_LocalResources;


namespace SOLRINEX.VeldaTro
{
	using CRMManager = SOLRINEX.CRMManager.CRMManager;
	public class UIManager
	{
		#region "Private"

		private string build;
		private string version;
		private string versionURLParameter;
        private string windowKey;

		private CRMManager crmManager;

		private string productName = LocalResources.txtAppName;

		#endregion

		#region "Constructor"


		public UIManager(string WindowKey)
		{
			 SetupUIManager(WindowKey);
		}

		public UIManager(string WindowKey, CRMManager cRMManager)
		{
			crmManager = cRMManager;
			SetupUIManager(WindowKey);
		}

		private void SetupUIManager (string WindowKey)
		{
			windowKey = WindowKey;

			Assembly currentAssembly = Assembly.GetEntryAssembly();
			build = currentAssembly.GetName().Version.ToString();
			version = build.Substring(0,build.LastIndexOf('.'));
			versionURLParameter = version.Substring(0, version.LastIndexOf('.')).Replace(".", "-");
		}

		#endregion


		#region "Properties"

		public bool EventSourceOK { get; set; }

		public string WindowTitle
		{
            get
            {
                // Without a CRMManager from the constructor, the title has no per-window suffix.
                if (crmManager != null)
                {
                    return productName + " (" + version + ") - " + crmManager.ResourceHandler("Title_" + windowKey);
                }
                else
                {
                    return productName + " (" + version + ")";
                }
                
            }
        }

		#endregion

        public void DisplayHelp(CRMManager cRMManager)
        {
			try
			{
				// Uses the manager passed here, not the constructor's; an empty result means no
				// help page.
				string helpURL = cRMManager.ResourceHandler("Help_" + windowKey);

				if (helpURL != "")
				{
					// For version 1.2.3 the URL ends with ?v=1-2.
					Process.Start(helpURL + "?v=" + versionURLParameter);
				}
				else
				{
					MessageController.ShowMessage("No help is available at this time", "");
				}

			}
			catch (Exception e)
			{
				// The event log is written only when the caller has set EventSourceOK; the message
				// box appears either way.
				if (EventSourceOK)
				{
					SOLRINEXFunctions.WriteToEventLog(productName, e.ToString(), EventLogEntryType.Error, 2053);
                }

                MessageController.ShowMessage("Unexpected Error(2053) in " + windowKey + ":" + e.Message,
                    SystemIcons.Error, productName);
            }
        }
    }

    public class AddressMappingSettings
    {
        public AddressMappingSettings()
        {
        }

        /// <summary>
        /// Starts with no columns or rows.
        /// </summary>
        public DataTable AddressMappingTable = new DataTable();
    }



    public class AddressFieldMapping
	{
        public AddressFieldMapping()
        {
        }

    }

}
