namespace TalveVo
{
	using System;
	using System.Runtime.InteropServices;
	using TalveVo.DataProviders.Odbc;

	/// <summary>
	/// The kind of profile. The numbers are the host's (SmuiApi passes them to the native library).
	/// </summary>
	[ComVisible(true)]
	public enum ProfileType
	{
		None,
		Odbc,
		ManualEntry,
		WebStoreAmazon,
		WebStoreEbay,
		WebStoreGoogle,
		WebStorePayPal,
		WebStoreYahoo,
		WebStoreOther,
		WebStorePhpZenCart,
		WebStorePhpXCart,
		WebStorePhpMagento,
		WebStorePhpOSCommerce,
		WebStoreEtsy,
		Xml
	}

	/// <summary>
	/// Where a profile's orders come from. None is the default, invalid value.
	/// </summary>
	[ComVisible(true)]
	public enum ProviderType
	{
		None,
		Odbc,
		Xml,
		WebStore,
		Manual
	}

	[Flags]
	[ComVisible(true)]
	public enum ProfileStatus
	{
		Invalid = 0,
		Enabled = 1,
		OrderDateNotMapped = 2,
		AppendOnly = 4,
		RequiresLogin = 8
	}

	[ComVisible(true)]
	public enum OrderUpdateType
	{
		Printed,
		Unprinted,
		Canceled,
		Uncanceled
	}

	/// <summary>
	/// The host's mail class numbers.
	/// </summary>
	internal enum MailClass
	{
		MAIL_CLASS_UNKNOWN,
		MAIL_CLASS_FIRST_CLASS,
		MAIL_CLASS_PRIORITY,
		MAIL_CLASS_EXPRESS,
		MAIL_CLASS_PARCEL_POST,
		MAIL_CLASS_MEDIA_MAIL,
		MAIL_CLASS_BOUND_PRINTED_MATTER,
		MAIL_CLASS_LIBRARY_MAIL,
		MAIL_CLASS_INTL_MATTER_FOR_BLIND,
		MAIL_CLASS_PRESORT_FIRST_CLASS,
		MAIL_CLASS_PRESORT_STANDARD,
		MAIL_CLASS_STANDARD,
		MAIL_CLASS_INTL_FIRST_CLASS,
		MAIL_CLASS_INTL_PRIORITY,
		MAIL_CLASS_INTL_EXPRESS
	}

	/// <summary>
	/// The host's mail class ids, as it passes them to SetMailClassList.
	/// </summary>
	internal enum MailClassMapping
	{
		SHIPPER_UNKNOWN_MAIL_CLASS,
		SHIPPER_FIRST_CLASS,
		SHIPPER_PRIORITY,
		SHIPPER_EXPRESS,
		SHIPPER_PARCEL_POST,
		SHIPPER_MEDIA_MAIL,
		SHIPPER_BOUND_PRINTED_MATTER,
		SHIPPER_INTL_EXPRESS,
		SHIPPER_INTL_PRIORITY,
		SHIPPER_INTL_FIRST_CLASS_FLAT,
		SHIPPER_INTL_FIRST_CLASS_PARCEL,
		SHIPPER_INTL_EXPRESS_FLAT_RATE_ENVELOPE,
		SHIPPER_INTL_EXPRESS_LEGAL_FLAT_RATE_ENVELOPE,
		SHIPPER_INTL_EXPRESS_FLAT_RATE_BOX,
		SHIPPER_INTL_PRIORITY_FLAT_RATE_ENVELOPE,
		SHIPPER_INTL_PRIORITY_SMALL_FLAT_RATE_BOX,
		SHIPPER_INTL_PRIORITY_FLAT_RATE_BOX,
		SHIPPER_INTL_PRIORITY_LARGE_FLAT_RATE_BOX,
		SHIPPER_INTL_PRIORITY_LEGAL_FLAT_RATE_ENVELOPE
	}

	internal enum OrderStatus
	{
		None,
		Printed,
		Unprinted,
		Cancelled
	}

	/// <summary>
	/// Indexes of the host's six meter-address lines (SetMeterAddress).
	/// </summary>
	internal enum MeterAddressField
	{
		NAME,
		COMPANY,
		ADDRESS,
		CITY,
		STATE,
		ZIP
	}

	/// <summary>
	/// One postback column: the field it carries, the user's column name, its type and value.
	/// </summary>
	internal class PostbackFieldTypeInfo
	{
		public OdbcFieldId DaltedorFieldName;
		public string UserFieldName;
		public Type FieldType;
		public string Value;
	}
}
