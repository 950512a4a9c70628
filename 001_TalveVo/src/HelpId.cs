namespace TalveVo
{
    /// <summary>
    /// Help topic ids for wizard pages, with numbers in the range 399 to 440 (hex and decimal
    /// literals mixed). Values are fixed ids, so changing one points a page at another topic.
    /// </summary>
    public enum HelpId
    {
        None = 0,
        Pro_Shipper_Wiz_Confirm_Connection = 0x18f,
        Pro_Shipper_Wiz_Create_New_Odbc_DataSource = 400,
        Pro_Shipper_Wiz_Define_Date_Time_Format = 0x191,
        Pro_Shipper_Wiz_Define_Date_Time_Format_LearnMore = 0x192,
        Pro_Shipper_Wiz_Mail_Class_Codes = 0x193,
        Pro_Shipper_Wiz_Mail_Piece_Codes = 0x194,
        Pro_Shipper_Wiz_Define_Tracking_Codes = 0x195,
        Pro_Shipper_Wiz_Define_Weight_Unit = 0x196,
        Pro_Shipper_Wiz_Done = 0x197,
        Pro_Shipper_Wiz_Edit_Profile = 0x198,
        Pro_Shipper_Wiz_Locate_Odbc_DataSource = 0x199,
        Pro_Shipper_Wiz_Manage_Profile = 410,
        Pro_Shipper_Wiz_Map_Fields = 0x19b,
        Pro_Shipper_Wiz_New_Profile = 0x19c,
        Pro_Shipper_Wiz_Order_Id_Options = 0x19d,
        Pro_Shipper_Wiz_Postback_Data = 0x19e,
        Pro_Shipper_Wiz_Postback_DataSource = 0x19f,
        Pro_Shipper_Wiz_Remove_Confirmation = 0x1a0,
        Pro_Shipper_Wiz_Rename_Profile = 0x1a1,
        Pro_Shipper_Wiz_Return_Address = 0x1a2,
        Pro_Shipper_Wiz_Return_Address_Graphic = 0x1a3,
        Pro_Shipper_Wiz_Return_Address_Hidden_Postage = 420,
        Pro_Shipper_Wiz_Select_Existing_Odbc = 0x1a5,
        Pro_Shipper_Wiz_Set_Odbc_DataSource = 0x1a6,
        Pro_Shipper_Wiz_Status_Codes = 0x1b2,
        Pro_Shipper_Wiz_Auto_Matching_Done = 0x1b3,
        Pro_Shipper_Wiz_Choose_Profile_Source = 0x1b4,
        Pro_Shipper_Wiz_Edit_Xml_Profile = 0x1b5,
        Pro_Shipper_Wiz_Select_WebStore_Type = 0x1b6,
        Pro_Shipper_Wiz_Select_Xml_File = 0x1b7,
        Pro_Shipper_Wiz_Recommended_for_Batch = 440,
    }
}
