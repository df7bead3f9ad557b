/*
 * Wraps one line item of a document held by the host application object as a set of string
 * properties, each of which reads or writes one named field of that line. An instance keeps only
 * the application object and a row index. Every getter calls LineItemGetValue and every setter
 * calls LineItemSetValue on the application's ItemFunctions, passing the row and the field name as
 * a string literal. Nothing is cached, so each read returns whatever the host reports at that
 * moment, including changes made elsewhere. Reading the same property twice therefore makes two
 * separate calls.
 */
using System;

namespace SelleTo
{
    /// <summary>
    /// This is a lightweight handle, not a copy of the item. Creating one only assigns two fields,
    /// and all data stays in the host. Two instances built with the same application object and row
    /// read and change the same line, so a write through one is seen by a later read through the
    /// other.
    /// </summary>
    public class DocumentItem
    {
        /// <summary>
        /// Row index passed to every get and set call. It is assigned once in the constructor and
        /// never changed afterwards. If lines are inserted, removed or reordered in the document,
        /// this handle keeps addressing the same index, not the same item. Being Int16, it cannot
        /// hold a row number above 32767.
        /// </summary>
        private Int16 iRow;
        /// <summary>
        /// Application object whose ItemFunctions member performs every read and write. It is not
        /// checked for null, so a null argument is not noticed at construction. It only shows up as
        /// a NullReferenceException on the first property get or set.
        /// </summary>
        private QuoteWerks.Application _QWApp;
        /// <summary>
        /// Stores both arguments without validating either. An out-of-range or negative row is
        /// accepted here and passed to the host on every later property access. Any failure
        /// therefore appears at that access, not when the object is created.
        /// </summary>
        public DocumentItem(QuoteWerks.Application QWApp, Int16 Row)
        {
            _QWApp = QWApp;
            this.iRow = Row;
        }
        /// <summary>
        /// Every property follows the same pattern. The getter returns LineItemGetValue(iRow, name)
        /// and the setter calls LineItemSetValue(iRow, name, value), where name is a literal equal
        /// to the property's own name. The literal, not the C# name, selects the host field.
        /// Renaming a property changes nothing for the host, but editing or mistyping the literal
        /// silently points it at a different or unknown field, with no compile-time error.
        /// </summary>
        public string AlternateExtendedCost
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AlternateExtendedCost"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AlternateExtendedCost", value); }
        }
        public string AlternateExtendedList
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AlternateExtendedList"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AlternateExtendedList", value); }
        }
        /// <summary>
        /// The Alternate properties use their own literals, separate from ExtendedPrice, UnitPrice
        /// and the other plain-named properties further down. Reading or writing one never touches
        /// its counterpart in this class's code.
        /// </summary>
        public string AlternateExtendedPrice
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AlternateExtendedPrice"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AlternateExtendedPrice", value); }
        }
        public string AlternateSalesTax
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AlternateSalesTax"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AlternateSalesTax", value); }
        }
        public string AlternateShippingAmount
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AlternateShippingAmount"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AlternateShippingAmount", value); }
        }
        /// <summary>
        /// Cost, list and price values come back as text, so any arithmetic needs the caller to
        /// parse them first. For example, multiplying a unit value by a quantity means parsing both
        /// strings, and a value that is not a valid number makes that parse fail.
        /// </summary>
        public string AlternateUnitCost
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AlternateUnitCost"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AlternateUnitCost", value); }
        }
        public string AlternateUnitList
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AlternateUnitList"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AlternateUnitList", value); }
        }
        public string AlternateUnitPrice
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AlternateUnitPrice"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AlternateUnitPrice", value); }
        }
        /// <summary>
        /// Date-named fields like this one are exchanged as strings in whatever format the host
        /// returns. A string written here is forwarded unchanged, because this class does no date
        /// parsing or validation.
        /// </summary>
        public string BackOrderedDate
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "BackOrderedDate"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "BackOrderedDate", value); }
        }
        /// <summary>
        /// The quantity is held as text, so comparing two quantities as strings orders them
        /// character by character: "10" sorts before "9". Parse to a number before comparing or
        /// summing.
        /// </summary>
        public string BackOrderedQty
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "BackOrderedQty"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "BackOrderedQty", value); }
        }
        public string BackOrderExpectedDate
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "BackOrderExpectedDate"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "BackOrderExpectedDate", value); }
        }
        /// <summary>
        /// Read through the same string getter as every other field. Any numeric or percentage
        /// meaning must be applied by the caller after parsing the returned text.
        /// </summary>
        public string CloseProbability
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CloseProbability"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CloseProbability", value); }
        }
        /// <summary>
        /// Both accessors pass "CMOppRecID" to the host exactly as written, so the literal's
        /// spelling and letter case must stay unchanged for the getter and setter to keep reaching
        /// the same field.
        /// </summary>
        public string CMOppRecID
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CMOppRecID"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CMOppRecID", value); }
        }
        /// <summary>
        /// The setter forwards the value exactly as given. Empty strings, leading or trailing
        /// spaces and line breaks are neither trimmed nor rejected by this class.
        /// </summary>
        public string Comment
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "Comment"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "Comment", value); }
        }
        public string CostModifier
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CostModifier"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CostModifier", value); }
        }
        /// <summary>
        /// The five CustomDate properties differ only in the numeric suffix of their literal.
        /// Adding another one means copying a get/set pair and changing both literals together. A
        /// pair whose literals disagree would read one field and write another.
        /// </summary>
        public string CustomDate01
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomDate01"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomDate01", value); }
        }
        public string CustomDate02
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomDate02"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomDate02", value); }
        }
        public string CustomDate03
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomDate03"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomDate03", value); }
        }
        public string CustomDate04
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomDate04"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomDate04", value); }
        }
        public string CustomDate05
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomDate05"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomDate05", value); }
        }
        /// <summary>
        /// This class places no length limit on memo text. The setter hands the string straight to
        /// LineItemSetValue, and the getter returns the full string the host gives back.
        /// </summary>
        public string CustomMemo01
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomMemo01"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomMemo01", value); }
        }
        public string CustomMemo02
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomMemo02"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomMemo02", value); }
        }
        public string CustomMemo03
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomMemo03"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomMemo03", value); }
        }
        public string CustomMemo04
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomMemo04"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomMemo04", value); }
        }
        public string CustomMemo05
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomMemo05"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomMemo05", value); }
        }
        /// <summary>
        /// Numeric-named fields are still strings. When writing a number, the caller must format it
        /// first, and formatting with the current culture can produce a comma separator, turning
        /// 1.5 into "1,5". That text is sent to the host unchanged.
        /// </summary>
        public string CustomNumber01
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomNumber01"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomNumber01", value); }
        }
        public string CustomNumber02
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomNumber02"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomNumber02", value); }
        }
        public string CustomNumber03
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomNumber03"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomNumber03", value); }
        }
        public string CustomNumber04
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomNumber04"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomNumber04", value); }
        }
        public string CustomNumber05
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomNumber05"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomNumber05", value); }
        }
        /// <summary>
        /// CustomText01 through CustomText20 are twenty properties built on the same pattern.
        /// Because each access is a live call, a loop that reads all twenty makes twenty separate
        /// calls to LineItemGetValue.
        /// </summary>
        public string CustomText01
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText01"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText01", value); }
        }
        public string CustomText02
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText02"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText02", value); }
        }
        public string CustomText03
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText03"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText03", value); }
        }
        public string CustomText04
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText04"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText04", value); }
        }
        public string CustomText05
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText05"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText05", value); }
        }
        public string CustomText06
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText06"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText06", value); }
        }
        public string CustomText07
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText07"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText07", value); }
        }
        public string CustomText08
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText08"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText08", value); }
        }
        public string CustomText09
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText09"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText09", value); }
        }
        public string CustomText10
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText10"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText10", value); }
        }
        public string CustomText11
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText11"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText11", value); }
        }
        public string CustomText12
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText12"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText12", value); }
        }
        public string CustomText13
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText13"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText13", value); }
        }
        public string CustomText14
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText14"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText14", value); }
        }
        public string CustomText15
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText15"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText15", value); }
        }
        public string CustomText16
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText16"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText16", value); }
        }
        public string CustomText17
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText17"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText17", value); }
        }
        public string CustomText18
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText18"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText18", value); }
        }
        public string CustomText19
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText19"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText19", value); }
        }
        public string CustomText20
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "CustomText20"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "CustomText20", value); }
        }
        /// <summary>
        /// Each read of Description is a fresh host call. Code that needs the value several times
        /// while the line is not being changed can keep it in a local variable instead of reading
        /// the property again.
        /// </summary>
        public string Description
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "Description"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "Description", value); }
        }
        /// <summary>
        /// This property has a setter like all the others. The class makes no identifier field
        /// read-only, so writes to DocID or ID are forwarded the same way as writes to ordinary
        /// text fields.
        /// </summary>
        public string DocID
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "DocID"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "DocID", value); }
        }
        /// <summary>
        /// The extended values are read and written independently of UnitCost, UnitPrice and
        /// QtyTotal. Nothing in this class computes one from the others or updates one when another
        /// is set.
        /// </summary>
        public string ExtendedCost
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "ExtendedCost"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "ExtendedCost", value); }
        }
        public string ExtendedDescription
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "ExtendedDescription"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "ExtendedDescription", value); }
        }
        public string ExtendedList
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "ExtendedList"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "ExtendedList", value); }
        }
        public string ExtendedPrice
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "ExtendedPrice"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "ExtendedPrice", value); }
        }
        /// <summary>
        /// ExtendedWeight and UnitWeight are separate fields. Like the cost and price pairs, this
        /// class does not derive one from the other or from any quantity.
        /// </summary>
        public string ExtendedWeight
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "ExtendedWeight"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "ExtendedWeight", value); }
        }
        /// <summary>
        /// Despite the Date, Dbl, Lng, Memo and Text suffixes, every AddOn property is typed as
        /// string. Neither the getter nor the setter converts its value.
        /// </summary>
        public string AddOnDate01
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AddOnDate01"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AddOnDate01", value); }
        }
        public string AddOnDbl01
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AddOnDbl01"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AddOnDbl01", value); }
        }
        public string AddOnLng01
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AddOnLng01"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AddOnLng01", value); }
        }
        public string AddOnMemo01
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AddOnMemo01"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AddOnMemo01", value); }
        }
        public string AddOnText01
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AddOnText01"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AddOnText01", value); }
        }
        public string AddOnText02
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AddOnText02"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AddOnText02", value); }
        }
        /// <summary>
        /// The formula text is stored and returned as text. Nothing in this class evaluates it or
        /// checks its syntax before passing it to the host.
        /// </summary>
        public string Formula
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "Formula"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "Formula", value); }
        }
        public string GroupTag
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "GroupTag"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "GroupTag", value); }
        }
        public string ID
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "ID"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "ID", value); }
        }
        public string InternalPartNumber
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "InternalPartNumber"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "InternalPartNumber", value); }
        }
        /// <summary>
        /// ItemType is returned as the host's raw text. Code that branches on it must compare
        /// against the exact strings the host produces and must choose its own case and culture
        /// rules for that comparison.
        /// </summary>
        public string ItemType
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "ItemType"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "ItemType", value); }
        }
        public string LineAttributes
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "LineAttributes"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "LineAttributes", value); }
        }
        /// <summary>
        /// This property reads a field of the line, while iRow is the index used to address the
        /// line. Nothing here keeps the two equal, and setting LineNumber does not move this handle
        /// to another row.
        /// </summary>
        public string LineNumber
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "LineNumber"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "LineNumber", value); }
        }
        public string LineType
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "LineType"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "LineType", value); }
        }
        public string Manufacturer
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "Manufacturer"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "Manufacturer", value); }
        }
        public string ManufacturerPartNumber
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "ManufacturerPartNumber"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "ManufacturerPartNumber", value); }
        }
        public string Notes
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "Notes"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "Notes", value); }
        }
        public string OrderDate
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "OrderDate"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "OrderDate", value); }
        }
        public string PONumber
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "PONumber"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "PONumber", value); }
        }
        public string PriceModifier
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "PriceModifier"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "PriceModifier", value); }
        }
        public string PriceProfile
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "PriceProfile"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "PriceProfile", value); }
        }
        /// <summary>
        /// QtyBase, QtyGroupMultiplier, QtyMultiplier1 to QtyMultiplier4 and QtyTotal are seven
        /// separate fields. This class never multiplies them together, and setting one of them does
        /// not update QtyTotal in this class's code.
        /// </summary>
        public string QtyBase
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "QtyBase"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "QtyBase", value); }
        }
        public string QtyGroupMultiplier
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "QtyGroupMultiplier"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "QtyGroupMultiplier", value); }
        }
        public string QtyMultiplier1
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "QtyMultiplier1"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "QtyMultiplier1", value); }
        }
        public string QtyMultiplier2
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "QtyMultiplier2"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "QtyMultiplier2", value); }
        }
        public string QtyMultiplier3
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "QtyMultiplier3"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "QtyMultiplier3", value); }
        }
        public string QtyMultiplier4
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "QtyMultiplier4"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "QtyMultiplier4", value); }
        }
        public string QtyTotal
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "QtyTotal"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "QtyTotal", value); }
        }
        public string ReceivedDate
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "ReceivedDate"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "ReceivedDate", value); }
        }
        /// <summary>
        /// Even this field has a setter, so writing it passes a string to LineItemSetValue exactly
        /// like any editable field. This class does not block it.
        /// </summary>
        public string RecLastModified
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "RecLastModified"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "RecLastModified", value); }
        }
        public string Result
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "Result"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "Result", value); }
        }
        /// <summary>
        /// SalesTax, TaxCode and TaxRate are three independent string fields. This class performs
        /// no tax calculation between them, so changing TaxRate does not recompute SalesTax here.
        /// </summary>
        public string SalesTax
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "SalesTax"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "SalesTax", value); }
        }
        public string SerialNumber
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "SerialNumber"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "SerialNumber", value); }
        }
        public string ShippingAmount
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "ShippingAmount"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "ShippingAmount", value); }
        }
        public string SONumber
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "SONumber"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "SONumber", value); }
        }
        public string Tag
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "Tag"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "Tag", value); }
        }
        public string TaxCode
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "TaxCode"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "TaxCode", value); }
        }
        public string TaxRate
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "TaxRate"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "TaxRate", value); }
        }
        public string UnitCost
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "UnitCost"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "UnitCost", value); }
        }
        public string UnitList
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "UnitList"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "UnitList", value); }
        }
        /// <summary>
        /// The unit-of-measure and unit-of-pricing names and their factor fields are read and
        /// written separately. Any factor must be parsed and applied by the caller, since this
        /// class never combines a factor with a quantity or price.
        /// </summary>
        public string UnitOfMeasure
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "UnitOfMeasure"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "UnitOfMeasure", value); }
        }
        public string UnitOfMeasureFactor
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "UnitOfMeasureFactor"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "UnitOfMeasureFactor", value); }
        }
        public string UnitOfPricing
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "UnitOfPricing"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "UnitOfPricing", value); }
        }
        public string UnitOfPricingFactor
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "UnitOfPricingFactor"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "UnitOfPricingFactor", value); }
        }
        public string UnitPrice
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "UnitPrice"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "UnitPrice", value); }
        }
        public string UnitWeight
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "UnitWeight"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "UnitWeight", value); }
        }
        public string Vendor
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "Vendor"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "Vendor", value); }
        }
        public string VendorPartNumber
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "VendorPartNumber"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "VendorPartNumber", value); }
        }
        /// <summary>
        /// URL and file-name fields such as ItemURL, PictureFile and SpecSheetFile are plain
        /// strings to this class. It does not open, fetch or check the path or address it forwards.
        /// </summary>
        public string ItemURL
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "ItemURL"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "ItemURL", value); }
        }   
        public string VendorSourcing
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "VendorSourcing"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "VendorSourcing", value); }
        }
        public string PictureFile
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "PictureFile"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "PictureFile", value); }
        }
        /// <summary>
        /// The recurring-billing fields below are handled one by one like all the others. Setting
        /// RecurringStartDate, for instance, does not check it against RecurringEndDate, so any
        /// ordering between them is not enforced here.
        /// </summary>
        public string RecurringBillingCycle
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "RecurringBillingCycle"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "RecurringBillingCycle", value); }
        }
        public string DynamicStorageDI
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "DynamicStorageDI"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "DynamicStorageDI", value); }
        }
        public string RecurringStartDate
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "RecurringStartDate"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "RecurringStartDate", value); }
        }
        public string RecurringEndDate
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "RecurringEndDate"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "RecurringEndDate", value); }
        }
        public string RecurringCycleBasis
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "RecurringCycleBasis"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "RecurringCycleBasis", value); }
        }
        public string RecurringFirstPaymentIncluded
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "RecurringFirstPaymentIncluded"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "RecurringFirstPaymentIncluded", value); }
        }
        /// <summary>
        /// The group name is passed as-is. This class does not check which other lines share the
        /// same value or whether those lines are affected when it changes.
        /// </summary>
        public string ExclusiveOptionGroup
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "ExclusiveOptionGroup"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "ExclusiveOptionGroup", value); }
        }
        public string SpecSheetFile
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "SpecSheetFile"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "SpecSheetFile", value); }
        }
        public string TicketNumber
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "TicketNumber"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "TicketNumber", value); }
        }
        /// <summary>
        /// The colour is returned and written as text. The caller must convert it to and from any
        /// colour type, since no conversion happens here.
        /// </summary>
        public string HighlightColor
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "HighlightColor"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "HighlightColor", value); }
        }
        public string VideoURLDataDI
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "VideoURLDataDI"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "VideoURLDataDI", value); }
        }
        public string StyleCode
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "StyleCode"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "StyleCode", value); }
        }
        /// <summary>
        /// ExtendedShippingAmount and AlternateExtendedShippingAmount are distinct fields, just
        /// like the unit ShippingAmount pair above. Writing one leaves the others untouched in this
        /// class's code.
        /// </summary>
        public string ExtendedShippingAmount
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "ExtendedShippingAmount"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "ExtendedShippingAmount", value); }
        }
        public string AlternateExtendedShippingAmount
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "AlternateExtendedShippingAmount"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "AlternateExtendedShippingAmount", value); }
        }
        public string DistributorSONumber
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "DistributorSONumber"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "DistributorSONumber", value); }
        }
        public string Category
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "Category"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "Category", value); }
        }
        public string DocumentLevelLineItemUniqueID
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "DocumentLevelLineItemUniqueID"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "DocumentLevelLineItemUniqueID", value); }
        }
        /// <summary>
        /// GUID-named fields are plain strings here. Using one as a System.Guid needs Guid.Parse or
        /// Guid.TryParse, and text that is not in a GUID format makes Guid.Parse throw a
        /// FormatException.
        /// </summary>
        public string DocRecGUID
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "DocRecGUID"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "DocRecGUID", value); }
        }
        public string VendorRFQItemRecGUID
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "VendorRFQItemRecGUID"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "VendorRFQItemRecGUID", value); }
        }
        public string VendorRFQItemInfo
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "VendorRFQItemInfo"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "VendorRFQItemInfo", value); }
        }
        /// <summary>
        /// This is a separate literal from LineNumber, so the two properties address two different
        /// host fields. Reading one tells nothing about the other's value unless the host keeps
        /// them related.
        /// </summary>
        public string LineNumberActual
        {
            get { return _QWApp.ItemFunctions.LineItemGetValue(iRow, "LineNumberActual"); }
            set { _QWApp.ItemFunctions.LineItemSetValue(iRow, "LineNumberActual", value); }
        }
    }
}
