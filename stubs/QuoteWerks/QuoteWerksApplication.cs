// Stand-in for QuoteWerks' automation object "QuoteWerks.Application" (QuoteWerks itself is not
// part of this repository). Each CreateObject makes a new instance; all of them share the data
// file (DataFile). It has no window and holds no licence of the program. Tests and tries raise
// QuoteWerks' events with the static Raise methods, on every live instance.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using QuoteWerks;

namespace QuoteWerksStandIn
{
    [ProgId("QuoteWerks.Application")]
    public class QuoteWerksApplication : QuoteWerks.Application
    {
        private static readonly List<WeakReference> _Instances = new List<WeakReference>();

        public QuoteWerksApplication()
        {
            lock (_Instances)
            {
                _Instances.Add(new WeakReference(this));
            }
        }

        #region Settings and macros
        public string SystemSettingRead(string sProductName, string sKeyName)
        {
            return DataFile.Get("SystemSettings/Setting", "Product", sProductName, "Key", sKeyName) ?? "";
        }

        public void SystemSettingWrite(string sProductName, string sKeyName, string sValue)
        {
            DataFile.Set("SystemSettings/Setting", sValue, "Product", sProductName, "Key", sKeyName);
        }

        public void SystemSettingDelete(string sProductName, string sKeyName)
        {
            DataFile.Delete("SystemSettings/Setting", "Product", sProductName, "Key", sKeyName);
        }

        public string UserSettingRead(string sUserName, string sProductName, string sKeyName)
        {
            return DataFile.Get("UserSettings/Setting", "User", sUserName, "Product", sProductName, "Key", sKeyName) ?? "";
        }

        public void UserSettingWrite(string sUserName, string sProductName, string sKeyName, string sValue)
        {
            DataFile.Set("UserSettings/Setting", sValue, "User", sUserName, "Product", sProductName, "Key", sKeyName);
        }

        public void UserSettingDelete(string sUserName, string sProductName, string sKeyName)
        {
            DataFile.Delete("UserSettings/Setting", "User", sUserName, "Product", sProductName, "Key", sKeyName);
        }

        /// <summary>
        /// A stored macro, else "&amp;DH_" followed by a header field name gives that field of the
        /// open document; an unknown macro comes back unchanged.
        /// </summary>
        public string GetMacro(string sMacro)
        {
            string value = DataFile.Get("Macros/Macro", "Name", sMacro);
            if (value == null && sMacro.StartsWith("&DH_"))
            {
                value = DataFile.Get("Document/Header/Field", "Name", sMacro.Substring(4));
            }
            return value ?? sMacro;
        }
        #endregion

        public string InstallationPath
        {
            get { return DataFile.Read(root => root.GetAttribute("InstallationPath")); }
        }

        public string VersionMajor
        {
            get { return DataFile.Read(root => root.GetAttribute("VersionMajor")); }
        }

        public _DocFunctions DocFunctions { get { return new DocFunctions(); } }

        public _ItemFunctions ItemFunctions { get { return new ItemFunctions(); } }

        public _Users Users { get { return new Users(); } }

        #region Events
        public event __Application_AfterAppExitEventHandler AfterAppExit;
        public event __Application_AfterSaveDocumentExEventHandler AfterSaveDocumentEx;
        public event __Application_AfterOpenDocumentEventHandler AfterOpenDocument;
        public event __Application_BeforeContactSelectionEventHandler BeforeContactSelection;
        public event __Application_BeforePreviewActionEventHandler BeforePreviewAction;
        public event __Application_BeforeEmailRecipientSelectionEventHandler BeforeEmailRecipientSelection;
        public event __Application_BeforeConvertDocumentEventHandler BeforeConvertDocument;
        public event __Application_AfterConvertDocumentEventHandler AfterConvertDocument;

        private static List<QuoteWerksApplication> LiveInstances()
        {
            lock (_Instances)
            {
                _Instances.RemoveAll(w => !w.IsAlive);
                return _Instances.Select(w => w.Target as QuoteWerksApplication).Where(a => a != null).ToList();
            }
        }

        public static void RaiseAfterAppExit()
        {
            foreach (QuoteWerksApplication a in LiveInstances()) a.AfterAppExit?.Invoke();
        }

        public static void RaiseAfterSaveDocumentEx(short iSaveAction, short iResult, string sXMLData)
        {
            foreach (QuoteWerksApplication a in LiveInstances()) a.AfterSaveDocumentEx?.Invoke(iSaveAction, iResult, sXMLData);
        }

        public static void RaiseAfterOpenDocument()
        {
            foreach (QuoteWerksApplication a in LiveInstances()) a.AfterOpenDocument?.Invoke();
        }

        /// <summary>
        /// Returns iSource as the handlers leave it.
        /// </summary>
        public static short RaiseBeforeContactSelection(short iType, short iSource)
        {
            foreach (QuoteWerksApplication a in LiveInstances()) a.BeforeContactSelection?.Invoke(iType, ref iSource);
            return iSource;
        }

        /// <summary>
        /// Returns bCancel as the handlers leave it.
        /// </summary>
        public static bool RaiseBeforePreviewAction(short iAction, string sReference, short iSource, short iLayoutType, string sLayoutFileName)
        {
            bool bCancel = false;
            foreach (QuoteWerksApplication a in LiveInstances()) a.BeforePreviewAction?.Invoke(iAction, sReference, iSource, iLayoutType, sLayoutFileName, ref bCancel);
            return bCancel;
        }

        /// <summary>
        /// The lists, sender and subject come back as the handlers leave them; returns
        /// bSuppressQWAction.
        /// </summary>
        public static bool RaiseBeforeEmailRecipientSelection(short iRecipientType, ref string sTOList, ref string sFrom, ref string sCCList, ref string sBCCList, ref string sSubject)
        {
            bool bSuppressQWAction = false;
            foreach (QuoteWerksApplication a in LiveInstances()) a.BeforeEmailRecipientSelection?.Invoke(iRecipientType, ref sTOList, ref sFrom, ref sCCList, ref sBCCList, ref sSubject, ref bSuppressQWAction);
            return bSuppressQWAction;
        }

        /// <summary>
        /// iDestinationType comes back as the handlers leave it; returns bCancel.
        /// </summary>
        public static bool RaiseBeforeConvertDocument(ref short iDestinationType)
        {
            bool bCancel = false;
            foreach (QuoteWerksApplication a in LiveInstances()) a.BeforeConvertDocument?.Invoke(ref iDestinationType, ref bCancel);
            return bCancel;
        }

        /// <summary>
        /// Returns iResult as the handlers leave it.
        /// </summary>
        public static short RaiseAfterConvertDocument(short iResult)
        {
            foreach (QuoteWerksApplication a in LiveInstances()) a.AfterConvertDocument?.Invoke(ref iResult);
            return iResult;
        }
        #endregion
    }
}
