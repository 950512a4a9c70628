/*
 * Defines the enums an ODBC profile uses: the fields it can map to table columns, the unit a
 * weight is read in, and the kind of data source. Members get their numbers in declaration order,
 * so inserting one shifts the values of every member after it.
 */
namespace TalveVo.DataProviders.Odbc
{
	/// <summary>
	/// The fields an ODBC profile maps to table columns. Profile files store them by name.
	/// </summary>
	public enum OdbcFieldId
	{
		OrderId,
		OrderDate,
		Status,
		Mailpiece,
		MailClass,
		TrackingService,
		PackageValue,
		Weight,
		Length,
		Width,
		Height,
		PrintedMessage,
		RecipientFullName,
		RecipientFirstName,
		RecipientLastName,
		RecipientCompany,
		RecipientAddress1,
		RecipientAddress2,
		RecipientCity,
		RecipientState,
		RecipientZip,
		RecipientCountry,
		RecipientEmail,
		RecipientPhone,
		ReturnAddressFreeForm,
		ReturnAddressName,
		ReturnAddressCompany,
		ReturnAddressLine1,
		ReturnAddressLine2,
		ReturnAddressCity,
		ReturnAddressState,
		ReturnAddressZip,
		CostCode,
		InsuranceFee,
		InsuredValue,
		MailDate,
		PostageAmount,
		PrintDate,
		TrackingNumber,
		TransactionId
	}

	public enum WeightUnit
	{
		Ounces,
		Pounds
	}

	/// <summary>
	/// Undefined is declared first, so it is the value 0 that a field of this type holds before
	/// anything is assigned to it.
	/// </summary>
	public enum OdbcDataSourceType
	{
		Undefined,
		CsvFile,
		MsExcel,
		MsAccess,
		MsAccess2007,
		Advanced
	}
}
