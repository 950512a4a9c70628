/*
 * Declares what the database layer hands out for each contact: field setters and getters, a
 * category that picks business or home fields, binding calls that attach an object to an Act
 * framework, and Update, Delete and Error.
 */
namespace JalvoLor
{
	// Interface for DALTEDOR contact
	public interface ISDCContact
	{
		// Methods to set Act fields
		void set_Name(string sValue);
		void set_Title(string sValue);
		void set_Company(string sValue);
		void set_Department(string sValue);
		void set_Address1(string sValue);
		void set_Address2(string sValue);
		void set_Address3(string sValue);
		void set_City(string sValue);
		void set_State(string sValue);
		void set_Zip(string sValue);
		void set_Country(string sValue);
		void set_Email(string sValue);
		/// <summary>
		/// Changing the category switches which fields later address, email and phone calls use.
		/// </summary>
		void set_Category(int iValue);
		void set_Phone(string sValue);

		// Methods to get Act fields
		string get_Name();
		string get_Title();
		string get_Company();
		string get_Department();
		string get_Address1();
		string get_Address2();
		string get_Address3();
		string get_City();
		string get_State();
		string get_Zip();
		string get_Country();
		string get_Email();
		string get_Phone();
		int get_Category();
		string get_UniqueID();

		/// <summary>
		/// Field setters change the contact object only; Update passes those changes on.
		/// </summary>
		void Update();

		void ModifyContact(string sField, string sValue);
		
		// Allow creation by created class
		void CreateDALTEDORContact(Act.Framework.ActFramework actFM, int inCat);
		/// <summary>
		/// Two overloads bind to a contact, one by unique ID string and one by position in the
		/// framework's contact list.
		/// </summary>
		void GetDALTEDORContact(Act.Framework.ActFramework actFM, string uniqueID, int inCat);
		void GetDALTEDORContact(Act.Framework.ActFramework actFM, int index, int inCat);

		void Delete();

		// Error handling
		int Error();
	}
}
