/*
 * Mirrors two enums of a COM host library, each tagged with its GUID so interop code can refer to
 * the same types; every nonzero member is a single bit.
 */
using System.Runtime.InteropServices;

namespace QuoteWerks
{
    /// <summary>
    /// Local copy of a COM enum of the host library, with its GUID.
    /// </summary>
    [
       Guid("7AE0CC23-1466-11D8-862D-0002B387F5BC"),
    ]
    public enum qwLineTypeConstants
    {
        qwLineTypeProductService = 1,
        qwLineTypeComment = 2,
        qwLineTypeSubTotal = 4,
        qwLineTypeGroupHeader = 8,
        qwLineTypeRunningSubTotal = 0x10,
        qwLineTypeSectionHeader = 0x20,
        qwLineTypePercentdiscount = 0x40,
        qwLineTypePercentCharge = 0x80
    }

    /// <summary>
    /// Attribute members are distinct bits, so several can be OR-ed into one value; for example,
    /// HidePrice | DontPrint gives 6.
    /// </summary>
    [
       Guid("7AE0CC24-1466-11D8-862D-0002B387F5BC"),
    ]
    public enum qwLineAttributeConstants
    {
        /// <summary>
        /// Zero means no attribute bit is set.
        /// </summary>
        qwLineAttributeNone = 0,
        qwLineAttributeExclude = 1,
        qwLineAttributeHidePrice = 2,
        qwLineAttributeDontPrint = 4,
        qwLineAttributeGroupMember = 8,
        qwLineAttributeOption = 0x10,
        qwLineAttributeAltIsOverided = 0x20,
        qwLineAttributePrintPicture = 0x40,
        qwLineAttributeIsRecurring = 0x80,
        qwLineAttributeSelectedOption = 0x100,
        qwLineAttributeHideQuantity = 0x200
    }
}
