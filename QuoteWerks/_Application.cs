#pragma warning disable CS1591

namespace QuoteWerks {
    
    
    /// <summary>
    /// The QuoteWerks automation object ("QuoteWerks.Application"), with the members and events
    /// this program uses. Settings and macros read as "" when they are not stored; an unknown macro
    /// comes back as its own text.
    /// </summary>
    public interface Application {
        
        string SystemSettingRead(string sProductName, string sKeyName);
        
        void SystemSettingWrite(string sProductName, string sKeyName, string sValue);
        
        void SystemSettingDelete(string sProductName, string sKeyName);
        
        string UserSettingRead(string sUserName, string sProductName, string sKeyName);
        
        void UserSettingWrite(string sUserName, string sProductName, string sKeyName, string sValue);
        
        void UserSettingDelete(string sUserName, string sProductName, string sKeyName);
        
        string GetMacro(string sMacro);
        
        /// <summary>
        /// VersionMajor comes back as text, so a caller comparing versions has to parse it first.
        /// </summary>
        string InstallationPath { get; }
        
        string VersionMajor { get; }
        
        _DocFunctions DocFunctions { get; }
        
        _ItemFunctions ItemFunctions { get; }
        
        _Users Users { get; }
        
        /// <summary>
        /// These are ordinary .NET events, attached with += and detached with -=. Each delegate
        /// type fixes the arguments its handler receives.
        /// </summary>
        event __Application_AfterAppExitEventHandler AfterAppExit;
        
        event __Application_AfterSaveDocumentExEventHandler AfterSaveDocumentEx;
        
        event __Application_AfterOpenDocumentEventHandler AfterOpenDocument;
        
        event __Application_BeforeContactSelectionEventHandler BeforeContactSelection;
        
        event __Application_BeforePreviewActionEventHandler BeforePreviewAction;
        
        event __Application_BeforeEmailRecipientSelectionEventHandler BeforeEmailRecipientSelection;
        
        event __Application_BeforeConvertDocumentEventHandler BeforeConvertDocument;
        
        event __Application_AfterConvertDocumentEventHandler AfterConvertDocument;
    }
}
