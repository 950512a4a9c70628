/*
 * Names the numeric help topic ids used for wizard pages, with None as the zero value.
 */
namespace TalveVo
{
    /// <summary>
    /// Help topic ids for wizard pages, with numbers in the range 399 to 440. Values are fixed
    /// ids, so changing one points a page at another topic.
    /// </summary>
    public enum HelpId
    {
        /// <summary>
        /// None is zero, the default of any HelpId that is never assigned, and lies outside the 399
        /// to 440 range the other members use.
        /// </summary>
        None = 0,
        /// <summary>
        /// From 399 to 422 the members are numbered one apart in declaration order; each value is a
        /// fixed topic id, so a new member needs a free number rather than a shift of the others.
        /// </summary>
        Pro_Shipper_Wiz_Confirm_Connection = 399,
        Pro_Shipper_Wiz_Create_New_Odbc_DataSource = 400,
        Pro_Shipper_Wiz_Define_Date_Time_Format = 401,
        Pro_Shipper_Wiz_Define_Date_Time_Format_LearnMore = 402,
        Pro_Shipper_Wiz_Mail_Class_Codes = 403,
        Pro_Shipper_Wiz_Mail_Piece_Codes = 404,
        Pro_Shipper_Wiz_Define_Tracking_Codes = 405,
        Pro_Shipper_Wiz_Define_Weight_Unit = 406,
        Pro_Shipper_Wiz_Done = 407,
        Pro_Shipper_Wiz_Edit_Profile = 408,
        Pro_Shipper_Wiz_Locate_Odbc_DataSource = 409,
        Pro_Shipper_Wiz_Manage_Profile = 410,
        Pro_Shipper_Wiz_Map_Fields = 411,
        Pro_Shipper_Wiz_New_Profile = 412,
        Pro_Shipper_Wiz_Order_Id_Options = 413,
        Pro_Shipper_Wiz_Postback_Data = 414,
        Pro_Shipper_Wiz_Postback_DataSource = 415,
        Pro_Shipper_Wiz_Remove_Confirmation = 416,
        Pro_Shipper_Wiz_Rename_Profile = 417,
        Pro_Shipper_Wiz_Return_Address = 418,
        Pro_Shipper_Wiz_Return_Address_Graphic = 419,
        Pro_Shipper_Wiz_Return_Address_Hidden_Postage = 420,
        Pro_Shipper_Wiz_Select_Existing_Odbc = 421,
        Pro_Shipper_Wiz_Set_Odbc_DataSource = 422,
        /// <summary>
        /// The numbers jump from 422 to 434 here, so 423 to 433 have no name and a cast from one of
        /// them gives an unnamed HelpId.
        /// </summary>
        Pro_Shipper_Wiz_Status_Codes = 434,
        Pro_Shipper_Wiz_Auto_Matching_Done = 435,
        Pro_Shipper_Wiz_Choose_Profile_Source = 436,
        Pro_Shipper_Wiz_Edit_Xml_Profile = 437,
        Pro_Shipper_Wiz_Select_WebStore_Type = 438,
        Pro_Shipper_Wiz_Select_Xml_File = 439,
        Pro_Shipper_Wiz_Recommended_for_Batch = 440,
    }
}
