/*
 * Holds the version 1 settings for weight units, the return address choice, ODBC source kinds, and
 * the import and postback field ids.
 */
namespace TalveVo.Profiles.Version1
{
	/// <summary>
	/// The enums of version 1 profile files, read by name and mapped onto the current ones.
	/// </summary>
	public enum WeightUnit
	{
		Pounds,
		Ounces
	}

	/// <summary>
	/// Unlike the current ReturnAddressMode, this enum has no NotSet, so the same name has a
	/// different number: UsePostageMeterAddress is 0 here and 1 there.
	/// </summary>
	public enum ReturnAddressMode
	{
		UsePostageMeterAddress,
		UseStaticAddress
	}

	public enum OdbcDataSourceType
	{
		Undefined,
		CsvFile,
		MsExcel,
		MsAccess,
		MsAccess2007,
		Advanced
	}

	public enum ImportFieldId
	{
		RecipientFullName,
		RecipientCompany,
		RecipientAddress1,
		RecipientAddress2,
		RecipientCity,
		RecipientState,
		RecipientZip,
		RecipientCountry,
		RecipientFirstName,
		RecipientLastName,
		RecipientPhone,
		RecipientEmail,
		PrintedMessage,
		ReturnAddressFreeForm,
		ReturnAddressName,
		ReturnAddressCompany,
		ReturnAddressLine1,
		ReturnAddressLine2,
		ReturnAddressCity,
		ReturnAddressState,
		ReturnAddressZip,
		OrderId,
		Weight,
		Width,
		Height,
		Length,
		Mailpiece,
		MailClass,
		TrackingService,
		PackageValue
	}

	/// <summary>
	/// Names such as OrderId and Weight appear in ImportFieldId as well, but at different numbers
	/// (OrderId is 21 there and 6 here), so values from the two enums can't be swapped.
	/// </summary>
	public enum PostbackFieldId
	{
		TransactionId,
		TrackingNumber,
		PostageAmount,
		CostCode,
		MailDate,
		PrintDate,
		OrderId,
		RecipientFullName,
		RecipientCompany,
		RecipientAddress1,
		RecipientAddress2,
		RecipientCity,
		RecipientState,
		RecipientZip,
		RecipientCountry,
		RecipientFirstName,
		RecipientLastName,
		RecipientPhone,
		RecipientEmail,
		Weight,
		Mailpiece,
		MailClass,
		InsuranceFee,
		InsuredValue,
		Status
	}
}
