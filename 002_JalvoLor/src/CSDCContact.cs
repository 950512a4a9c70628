/*
 * Wraps one Act contact record for the address book layer. An instance does nothing useful until
 * CreateDALTEDORContact or one of the GetDALTEDORContact overloads binds it to an opened
 * ActFramework and an Act contact; only then can the getters, setters, Update and Delete work.
 * Name and company use contact properties directly. Other fields go through field descriptors
 * named "TBL_CONTACT." plus a field name, and the stored category picks business or home names for
 * address, email and phone. Failures found here store the int returned by a CExceptions method,
 * which Error then reports.
 */
using System;

namespace JalvoLor
{
	/// <summary>
	/// This enumeration defines the DALTEDOR categories
	/// </summary>
	public enum catEnums
	{
		/// <summary>
		/// Without explicit values, Act7_Home is 0 and Act7_Business is 1, which are the ints that
		/// the (catEnums) casts and get_Category map to and from.
		/// </summary>
		Act7_Home,
		Act7_Business
	}

	/// <summary>
	/// This class implements one address book record.
	/// </summary>
	public class CSDCContact : ISDCContact
	{
		/// <summary>
		/// Chooses which field family the address, email and phone accessors use; any other int
		/// cast into it makes those accessors take their error branch.
		/// </summary>
		catEnums m_iCategory;
		/// <summary>
		/// Holds the string form of the contact's Guid once a lookup or get_UniqueID has filled it;
		/// it stays null for a freshly created contact.
		/// </summary>
		string m_UniqueID;

		/// <summary>
		/// Null until a create or lookup succeeds; most accessors dereference it without a check,
		/// so they need a successful bind first.
		/// </summary>
		Act.Framework.Contacts.Contact m_actContact;
		/// <summary>
		/// The framework passed in by the last bind call; RetrieveContactFieldValue, ModifyContact
		/// and Delete test it for null before use.
		/// </summary>
		Act.Framework.ActFramework m_ACTFM;
		int m_ErrorCode;

		/// <summary>
		/// A new object defaults to the business category and error code 0, and nothing later
		/// resets the code to 0, so Error keeps showing an earlier failure until a later one
		/// replaces it.
		/// </summary>
		public CSDCContact()
		{
			m_iCategory = catEnums.Act7_Business;
			m_UniqueID = null;
			m_actContact = null;
			m_ACTFM = null;
			m_ErrorCode = 0;
		}

		/// <summary>
		/// This method creates a new Act contact in a given Act framework.
		/// </summary>
		/// <param name="actFM">Already opened Act framework</param>
		/// <param name="inCat">Category to set initially</param>
		public void CreateDALTEDORContact(Act.Framework.ActFramework actFM, int inCat)
		{
			// Store act client and open Act contact
			m_ACTFM = actFM;

			// Asks the framework for a new contact object; m_ACTFM must be non-null, or this line
			// throws before any error code can be set.
			m_actContact = m_ACTFM.Contacts.CreateContact();
			// On failure the category is left unchanged and the error code is set; the category is
			// stored only when a contact came back.
			if (m_actContact == null)
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_DBACCESS();
				return;
			}

			// Set initial category
			m_iCategory = (catEnums)inCat;
		}

		/// <summary>
		/// this method extracts the contact information from the given Act framework.
		/// </summary>
		/// <param name="actFM">Already opened Act framework</param>
		/// <param name="uniqueID">unique contact ID</param>
		/// <param name="inCat">category</param>
		public void GetDALTEDORContact(Act.Framework.ActFramework actFM, string uniqueID, int inCat)
		{
			// Store act client and open Act contact
			m_ACTFM = actFM;

			// Check if the Act framework has already been opened
			if (m_ACTFM.IsLoggedOn == true)
			{
				// GetContactsByID takes an array of Guids, so the single ID is wrapped in a
				// one-element array.
				System.Guid[] idContact = new System.Guid[1];
				Act.Framework.Contacts.ContactList colContacts = null;

				// The Guid constructor throws for a null string or one not in a Guid format, so
				// such input never reaches the lookup.
				idContact[0] = new System.Guid(uniqueID);
				colContacts = m_ACTFM.Contacts.GetContactsByID(null, idContact);
				
				// A null or empty result counts as not found, and the object keeps its previous
				// contact, category and ID.
				if (colContacts == null || colContacts.Count == 0)
				{
					CExceptions exceptions = new CExceptions();
					m_ErrorCode = exceptions.throw_EXTADDR_E_NOTFOUND();
					return;
				}

				// Store values
				m_actContact = colContacts[0];
				// Category and ID are stored only after the contact is found, so a failed lookup
				// changes none of them.
				m_iCategory = (catEnums)inCat;
				m_UniqueID = uniqueID;
			}
			else
			{
				// The framework was given but not logged on, which is recorded as a database
				// access error.
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_DBACCESS();
			}
		}

		/// <summary>
		/// this method extracts the contact information from the given Act data base.
		/// </summary>
		/// <param name="actFM">Already opened Act framework</param>
		/// <param name="index">index number</param>
		/// <param name="inCat">category</param>
		public void GetDALTEDORContact(Act.Framework.ActFramework actFM, int index, int inCat)
		{
			// Store act client and open Act contact
			m_ACTFM = actFM;

			// Check if the Act framework has already been opened
			if (m_ACTFM.IsLoggedOn == true)
			{
				// Unlike the ID overload, this sets the category before the list is fetched, so it
				// changes even when the lookup then fails.
				m_iCategory = (catEnums)inCat;

				// Get contact list of all contacts in db
				Act.Framework.Contacts.ContactList contactsAvailable =  m_ACTFM.Contacts.GetContacts(null);
				// A null list gives not found; an empty list instead reaches the index test below
				// and gives the beyond-limit code.
				if (contactsAvailable == null)
				{
					CExceptions exceptions = new CExceptions();
					m_ErrorCode = exceptions.throw_EXTADDR_E_NOTFOUND();
					return;
				}

				// The index is tested only against Count; for example, with 3 contacts the indexes
				// 0 to 2 load a contact and 3 sets the beyond-limit code.
				if (index < contactsAvailable.Count)
				{
					m_actContact = contactsAvailable[index];
					m_iCategory = (catEnums)inCat;
					// The unique ID is taken from the loaded contact's Guid, so GetContact can
					// find this same record again later.
					m_UniqueID = m_actContact.ID.ToString();
					return;
				}
				else
				{
					// Action index out of range
					CExceptions exceptions = new CExceptions();
					m_ErrorCode = exceptions.throw_EXTADDR_E_INDEX_BEYOND_DATABASELIMIT();
					return;
				}
			}
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_DBACCESS();
			}
		}

		/// <summary>
		/// Passes the change on to the Act contact's own Update; field setters only change the
		/// contact object until this is called.
		/// </summary>
		public void Update()
		{
			m_actContact.Update();
		}

		/// <summary>
		/// Name and company are set through contact properties and need no framework, unlike the
		/// descriptor-based fields.
		/// </summary>
		public void set_Name(string sName)
		{
			m_actContact.FullName = sName;
		}

		public void set_Title(string sValue)
		{
			// Title and department use the same field name whatever the category.
			this.ModifyContact("JOBTITLE", sValue);
		}

		public void set_Company(string sValue)
		{
			m_actContact.Company = sValue;
		}

		public void set_Department(string sValue)
		{
			this.ModifyContact("DEPARTMENT", sValue);
		}

		/// <summary>
		/// Example: with category Act7_Home this writes TBL_CONTACT.HOME_LINE1; with a category
		/// such as 5 set through set_Category, nothing is written and only the error code changes.
		/// </summary>
		public void set_Address1(string sValue)
		{
			if (m_iCategory == catEnums.Act7_Business)
				ModifyContact("BUSINESS_LINE1", sValue);
			else if (m_iCategory == catEnums.Act7_Home)
				ModifyContact("HOME_LINE1", sValue);
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
			}
		}

		public void set_Address2(string sValue)
		{
			if (m_iCategory == catEnums.Act7_Business)
				ModifyContact("BUSINESS_LINE2", sValue);
			else if (m_iCategory == catEnums.Act7_Home)
				ModifyContact("HOME_LINE2", sValue);
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
			}
		}

		public void set_Address3(string sValue)
		{
			if (m_iCategory == catEnums.Act7_Business)
				ModifyContact("BUSINESS_LINE3", sValue);
			else if (m_iCategory == catEnums.Act7_Home)
				ModifyContact("HOME_LINE3", sValue);
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
			}
		}

		public void set_City(string sValue)
		{
			if (m_iCategory == catEnums.Act7_Business)
				ModifyContact("BUSINESS_CITY", sValue);
			else if (m_iCategory == catEnums.Act7_Home)
				ModifyContact("HOME_CITY", sValue);
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
			}
		}

		public void set_State(string sValue)
		{
			if (m_iCategory == catEnums.Act7_Business)
				ModifyContact("BUSINESS_STATE", sValue);
			else if (m_iCategory == catEnums.Act7_Home)
				ModifyContact("HOME_STATE", sValue);
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
			}
		}

		public void set_Zip(string sValue)
		{
			if (m_iCategory == catEnums.Act7_Business)
				ModifyContact("BUSINESS_POSTALCODE", sValue);
			else if (m_iCategory == catEnums.Act7_Home)
				ModifyContact("HOME_POSTALCODE", sValue);
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
			}
		}

		public void set_Country(string sValue)
		{
			if (m_iCategory == catEnums.Act7_Business)
				ModifyContact("BUSINESS_COUNTRYNAME", sValue);
			else if (m_iCategory == catEnums.Act7_Home)
				ModifyContact("HOME_COUNTRYNAME", sValue);
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
			}
		}

		/// <summary>
		/// The home variant is PERSONAL_EMAIL, not a HOME_ name like the other home fields.
		/// </summary>
		public void set_Email(string sValue)
		{
			if (m_iCategory == catEnums.Act7_Business)
				ModifyContact("BUSINESS_EMAIL", sValue);
			else if (m_iCategory == catEnums.Act7_Home)
				ModifyContact("PERSONAL_EMAIL", sValue);
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
			}
		}

		public void set_Phone(string sValue)
		{
			if (m_iCategory == catEnums.Act7_Business)
				ModifyContact("BUSINESS_PHONE", sValue);
			else if (m_iCategory == catEnums.Act7_Home)
				ModifyContact("HOME_PHONE", sValue);
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
			}
		}

		/// <summary>
		/// Casting does not check the range, so any int is stored. Changing the category later
		/// switches which fields the same contact reads and writes.
		/// </summary>
		public void set_Category(int iValue)
		{
			m_iCategory = (catEnums)iValue;
		}

		public string get_Name()
		{
			return m_actContact.FullName;
		}

		public string get_Title()
		{
			return this.RetrieveContactFieldValue("JOBTITLE");
		}

		public string get_Company()
		{
			return m_actContact.Company;
		}

		public string get_Department()
		{
			return this.RetrieveContactFieldValue("DEPARTMENT");
		}

		/// <summary>
		/// On an unknown category this returns null and sets the error code; a caller needs Error
		/// to tell this apart from a null field value.
		/// </summary>
		public string get_Address1()
		{
			if (m_iCategory == catEnums.Act7_Business)
				return this.RetrieveContactFieldValue("BUSINESS_LINE1");
			else if (m_iCategory == catEnums.Act7_Home)
				return this.RetrieveContactFieldValue("HOME_LINE1");
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
				return null;
			}
		}

		public string get_Address2()
		{
			if (m_iCategory == catEnums.Act7_Business)
				return this.RetrieveContactFieldValue("BUSINESS_LINE2");
			else if (m_iCategory == catEnums.Act7_Home)
				return this.RetrieveContactFieldValue("HOME_LINE2");
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
				return null;
			}
		}

		public string get_Address3()
		{
			if (m_iCategory == catEnums.Act7_Business)
				return this.RetrieveContactFieldValue("BUSINESS_LINE3");
			else if (m_iCategory == catEnums.Act7_Home)
				return this.RetrieveContactFieldValue("HOME_LINE3");
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
				return null;
			}
		}

		public string get_City()
		{
			if (m_iCategory == catEnums.Act7_Business)
				return this.RetrieveContactFieldValue("BUSINESS_CITY");
			else if (m_iCategory == catEnums.Act7_Home)
				return this.RetrieveContactFieldValue("HOME_CITY");
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
				return null;
			}
		}

		public string get_State()
		{
			if (m_iCategory == catEnums.Act7_Business)
				return this.RetrieveContactFieldValue("BUSINESS_STATE");
			else if (m_iCategory == catEnums.Act7_Home)
				return this.RetrieveContactFieldValue("HOME_STATE");
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
				return null;
			}
		}

		public string get_Zip()
		{
			if (m_iCategory == catEnums.Act7_Business)
				return this.RetrieveContactFieldValue("BUSINESS_POSTALCODE");
			else if (m_iCategory == catEnums.Act7_Home)
				return this.RetrieveContactFieldValue("HOME_POSTALCODE");
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
				return null;
			}
		}

		public string get_Country()
		{
			if (m_iCategory == catEnums.Act7_Business)
				return this.RetrieveContactFieldValue("BUSINESS_COUNTRYNAME");
			else if (m_iCategory == catEnums.Act7_Home)
				return this.RetrieveContactFieldValue("HOME_COUNTRYNAME");
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
				return null;
			}
		}

		public string get_Email()
		{
			if (m_iCategory == catEnums.Act7_Business)
				return this.RetrieveContactFieldValue("BUSINESS_EMAIL");
			else if (m_iCategory == catEnums.Act7_Home)
				return this.RetrieveContactFieldValue("PERSONAL_EMAIL");
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
				return null;
			}
		}

		/// <summary>
		/// Phone follows the same business or home choice as the address fields.
		/// </summary>
		public string get_Phone()
		{
			if (m_iCategory == catEnums.Act7_Business)
				return this.RetrieveContactFieldValue("BUSINESS_PHONE");
			else if (m_iCategory == catEnums.Act7_Home)
				return this.RetrieveContactFieldValue("HOME_PHONE");
			else
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
				return null;
			}
		}

		public int get_Category()
		{
			// Returns 0 for Act7_Home and 1 for Act7_Business, or whatever int was stored through
			// set_Category.
			return (int)m_iCategory;
		}

		/// <summary>
		/// Refreshes m_UniqueID from the live contact on each call, so a contact made by
		/// CreateDALTEDORContact gets its ID here.
		/// </summary>
		public string get_UniqueID()
		{
			if (m_actContact == null)
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_NOTFOUND();
				m_UniqueID = null;
				return null;
			}

			m_UniqueID = m_actContact.ID.ToString();
			return m_UniqueID;
		}

		/// <summary>
		/// Builds the full descriptor name, for example "HOME_CITY" becomes
		/// "TBL_CONTACT.HOME_CITY", and casts the value to string, which throws if the field holds
		/// a non-string value.
		/// </summary>
		private string RetrieveContactFieldValue(string sField)
		{
			if (m_ACTFM == null)
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_DBACCESS();
				return null;
			}

			Act.Framework.Contacts.ContactFieldDescriptor fieldDesc = m_ACTFM.Contacts.GetContactFieldDescriptor("TBL_CONTACT." + sField, true);
			return (string)fieldDesc.GetValue(m_actContact);
		}

		/// <summary>
		/// Public and listed in ISDCContact, so callers can write any field name, not only those
		/// used by the setters.
		/// </summary>
		public void ModifyContact(string sField, string sValue)
		{
			if (m_ACTFM == null)
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_DBACCESS();
				return;
			}

			Act.Framework.Contacts.ContactFieldDescriptor fieldDesc = m_ACTFM.Contacts.GetContactFieldDescriptor("TBL_CONTACT." + sField, true);
			fieldDesc.SetValue(m_actContact, sValue);
		}

		/// <summary>
		/// Removes the contact from the framework, but this object keeps its reference, so the
		/// other methods still point at the deleted record.
		/// </summary>
		public void Delete()
		{
			if (m_ACTFM == null)
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_DBACCESS();
				return;
			}

			m_ACTFM.Contacts.DeleteContact(m_actContact);
		}

		/// <summary>
		/// Requests latest error code
		/// </summary>
		/// <returns>Error code</returns>
		public int Error()
		{
			// Returns the last code stored by any method of this object, or 0 if none failed.
			return m_ErrorCode;
		}
	}
}
