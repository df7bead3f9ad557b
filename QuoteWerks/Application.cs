#pragma warning disable CS1591

namespace QuoteWerks {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Takes no arguments, so a handler learns only that the event fired.
    /// </summary>
    public delegate void __Application_AfterAppExitEventHandler();
    
    /// <summary>
    /// iResult is passed both ways, so a handler can replace the result code the host sees.
    /// </summary>
    public delegate void __Application_AfterConvertDocumentEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short iResult);
    
    /// <summary>
    /// Takes no arguments; the handler gets no data about the document.
    /// </summary>
    public delegate void __Application_AfterOpenDocumentEventHandler();
    
    /// <summary>
    /// Every argument is input only, so the action code, result code and XML text can be read but
    /// not changed.
    /// </summary>
    public delegate void __Application_AfterSaveDocumentExEventHandler([System.Runtime.InteropServices.InAttribute()] short iSaveAction, [System.Runtime.InteropServices.InAttribute()] short iResult, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sXMLData);

    /// <summary>
    /// iType is input only, while iSource goes back to the host, so a handler can swap the contact
    /// source.
    /// </summary>
    public delegate void __Application_BeforeContactSelectionEventHandler([System.Runtime.InteropServices.InAttribute()] short iType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short iSource);
    
    /// <summary>
    /// Both arguments go back to the host, so a handler may change the destination type or set
    /// bCancel before the conversion runs.
    /// </summary>
    public delegate void __Application_BeforeConvertDocumentEventHandler([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short iDestinationType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool bCancel);

    /// <summary>
    /// iAction, iSource and iLayoutType are input only; bCancel can be set to stop the preview.
    /// </summary>
    public delegate void __Application_BeforePreviewActionEventHandler([System.Runtime.InteropServices.InAttribute()] short iAction, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sReference, [System.Runtime.InteropServices.InAttribute()] short iSource, [System.Runtime.InteropServices.InAttribute()] short iLayoutType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sLayoutFileName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool bCancel);

    /// <summary>
    /// The recipient lists, sender and subject are in/out references, so the handler's values are
    /// used by the host when the e-mail is built.
    /// </summary>
    public delegate void __Application_BeforeEmailRecipientSelectionEventHandler([System.Runtime.InteropServices.InAttribute()] short iRecipientType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string sTOList, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string sFrom, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string sCCList, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string sBCCList, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string sSubject, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool bSuppressQWAction);
}
