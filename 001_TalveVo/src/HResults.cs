/*
 * Fixed numeric error codes for this component's failures, each a distinct value written in hex
 * and listed out of numeric order.
 */
namespace TalveVo
{
    /// <summary>
    /// The uint base type is needed because every value here is above int.MaxValue and would not
    /// fit an int-based enum.
    /// </summary>
    internal enum HResults : uint
    {
        TALVEVO_ORDER_DATE_NOT_MAPPED = 0x8004FCA0,
        TALVEVO_USER_CHANGED = 0x8004FC9E,
        TALVEVO_WEBSTORE_ERROR = 0x8004FC9F,
        TALVEVO_AUTHENTICATION_ERROR = 0x8004FC99,
        TALVEVO_BAD_PROFILE_FILE_FORMAT = 0x8004FC95,
        TALVEVO_DUPLICATE_PROFILE_ID = 0x8004FC96,
        TALVEVO_LOGIN_REQUIRED = 0x8004FC9C,
        TALVEVO_ODBC_CONNECTION_ERROR = 0x8004FC98,
        TALVEVO_ORDER_ID_NOT_FOUND = 0x8004FC97,
        TALVEVO_PROFILE_ID_NOT_FOUND = 0x8004FC94,
        TALVEVO_XML_IMPORT_FILE_FORMAT_ERROR = 0x8004FC9B,
        TALVEVO_XML_IMPORT_FILE_NOT_FOUND = 0x8004FC9A,
        TALVEVO_BATCH_SERVER_ERROR = 0x8004FC9D,
        TALVEVO_TIMEOUT_ERROR = 0x8004FCA1,
    }
}
