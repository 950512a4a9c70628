/*
 * Names the kinds of XML source file and the results of validating one.
 */
namespace TalveVo.DataProviders.Xml
{
	public enum XmlDataSourceType
	{
		Stamps,
		Endicia
	}

	public enum XmlValidationResult
	{
		Valid,
		UnknownFormat,
		InvalidXml,
		InvalidFilename,
		FileNotFound,
		FileReadError,
		AccessError,
		UnknownError
	}
}
