/*
 * Exposes header fields of the current document as typed properties, each one a thin wrapper that
 * reads or writes a single field by name through the host's document functions held in _QWApp.
 * Nothing is cached: every get asks the host again and every set writes straight through, so two
 * reads can differ if the document changes between them. Text fields pass through unchanged.
 * Numeric, boolean and Guid fields are parsed from the returned string on read and formatted with
 * ToString on write, and date fields are read through GetQWDate.
 */
using QuoteWerks;
using System;

namespace SelleTo
{
public partial class DocumentHeader
{
	/// <summary>
	/// Every header value comes back as a string and is passed on as the host returns it, a null
	/// included.
	/// </summary>
	public string PaymentOptionsData
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("PaymentOptionsData");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("PaymentOptionsData", value, false);
		}
	}

	public short PeerReviewRequestedMethod
	{
		get
		{
			// short.Parse throws if the host returns null, an empty string or text outside -32768
			// to 32767, so an unset field surfaces as an exception rather than as 0.
			return short.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("PeerReviewRequestedMethod"));
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("PeerReviewRequestedMethod", value.ToString(), false);
		}
	}

	public DateTime? PeerReviewRequestedOn
	{
		get
		{
			return GetQWDate("PeerReviewRequestedOn");
		}
		set
		{
			// For a null value, Nullable ToString yields an empty string, so clearing the date
			// writes "" to the field; otherwise the date is formatted in the current culture.
			_QWApp.DocFunctions.SetDocumentHeaderValue("PeerReviewRequestedOn", value.ToString(), false);
		}
	}

	public string PreparedBy
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("PreparedBy");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("PreparedBy", value, false);
		}
	}

	public double ProfitAmount
	{
		get
		{
			// double.Parse and the setter's ToString both use the current culture, so 12.5 written
			// as "12,5" under a comma-decimal culture reads back only while that culture stays in
			// effect.
			return double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("ProfitAmount"));
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("ProfitAmount", value.ToString(), false);
		}
	}

	public string ProjectNo
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("ProjectNo");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("ProjectNo", value, false);
		}
	}

	public bool PSTIsCompounded
	{
		get
		{
			// bool.ToString writes "True" or "False" and bool.Parse ignores case, so the pair
			// round-trips; any other text, such as "1", throws.
			return bool.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("PSTIsCompounded"));
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("PSTIsCompounded", value.ToString(), false);
		}
	}

	public string PurchasingNotes
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("PurchasingNotes");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("PurchasingNotes", value, false);
		}
	}

	public DateTime? QuoteValetAcceptedOn
	{
		get
		{
			return GetQWDate("QuoteValetAcceptedOn");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("QuoteValetAcceptedOn", value.ToString(), false);
		}
	}

	public string QuoteValetDocumentID
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("QuoteValetDocumentID");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("QuoteValetDocumentID", value, false);
		}
	}

	public short QuoteValetStatusCode
	{
		get
		{
			// Same rule as PeerReviewRequestedMethod: a missing or non-numeric code throws instead
			// of defaulting.
			return short.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("QuoteValetStatusCode"));
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("QuoteValetStatusCode", value.ToString(), false);
		}
	}

	public string RecGUID
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("RecGUID");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("RecGUID", value, false);
		}
	}

	public DateTime? RecLastModified
	{
		get
		{
			return GetQWDate("RecLastModified");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("RecLastModified", value.ToString(), false);
		}
	}

	public short RefuseSync
	{
		get
		{
			return short.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("RefuseSync"));
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("RefuseSync", value.ToString(), false);
		}
	}

	public string Region
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("Region");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("Region", value, false);
		}
	}

	public Guid ReplicationID
	{
		get
		{
			// Guid.Parse accepts the 36-character hyphenated form that the setter's ToString
			// produces; an empty or malformed field throws.
			return Guid.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("ReplicationID"));
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("ReplicationID", value.ToString(), false);
		}
	}

	public string Result
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("Result");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("Result", value, false);
		}
	}

	public string RevisionMasterDocNo
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("RevisionMasterDocNo");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("RevisionMasterDocNo", value, false);
		}
	}

	public string SalesRep
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("SalesRep");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("SalesRep", value, false);
		}
	}

	public string ServiceRep
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("ServiceRep");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("ServiceRep", value, false);
		}
	}

	public DateTime? ShipDate
	{
		get
		{
			return GetQWDate("ShipDate");
		}
		set
		{
			// As with the other dates, setting ShipDate to null stores an empty string.
			_QWApp.DocFunctions.SetDocumentHeaderValue("ShipDate", value.ToString(), false);
		}
	}

	public double ShippingAmount
	{
		get
		{
			return double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("ShippingAmount"));
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("ShippingAmount", value.ToString(), false);
		}
	}

	public double ShippingCost
	{
		get
		{
			// Read independently of ShippingAmount; nothing here links the two, so setting one
			// leaves the other unchanged.
			return double.Parse(_QWApp.DocFunctions.GetDocumentHeaderValue("ShippingCost"));
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("ShippingCost", value.ToString(), false);
		}
	}

	public string ShippingPricingMethod
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("ShippingPricingMethod");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("ShippingPricingMethod", value, false);
		}
	}

	public string ShipToAddress1
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToAddress1");
		}
		set
		{
			_QWApp.DocFunctions.SetDocumentHeaderValue("ShipToAddress1", value, false);
		}
	}

	public string ShipToAddress2
	{
		get
		{
			return _QWApp.DocFunctions.GetDocumentHeaderValue("ShipToAddress2");
		}
		set
		{
			// The value, null included, is passed to the host as given.
			_QWApp.DocFunctions.SetDocumentHeaderValue("ShipToAddress2", value, false);
		}
	}
}
}
