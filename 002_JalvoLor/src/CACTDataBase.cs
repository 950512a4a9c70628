using System;

namespace JalvoLor
{
	/// <summary>
	/// This class accesses an Act type address book with a given set of methods.
	/// It represents one address book and it is the main interface to the
	/// different address book records.
	/// </summary>
	public class CACTDataBase : IActDatabase
	{
		/// <summary>
		/// Stays null until Logon runs, so Close, RecordCount and DeleteContact throw a null
		/// reference if they are called before Logon; IsOpen then reports false.
		/// </summary>
		private Act.Framework.ActFramework m_ACTFM;
		/// <summary>
		/// Holds the last code that was set. Calls that succeed do not reset it, except AddContact
		/// and the two lookups, which copy the contact's own code.
		/// </summary>
		private int m_ErrorCode;

		/// <summary>
		/// Constructor sets default Error and initializes Act framework
		/// </summary>
		public CACTDataBase()
		{
			m_ErrorCode = 0;
			m_ACTFM = null;
		}

		public bool IsOpen()
		{
			// Reports whether the framework is logged on; a database that was never opened is not
			// open.
			return m_ACTFM != null && m_ACTFM.IsLoggedOn;
		}

		public void Close()
		{
			m_ACTFM.LogOff();
		}

		/// <summary>
		/// Logon to a certain Act data base
		/// </summary>
		/// <param name="sDatabaseFile"></param>
		/// <param name="sActUserName"></param>
		/// <param name="sUserPassword"></param>
		public void Logon(string sDatabaseFile, string sActUserName, string sUserPassword)
		{
			// If instance already exists -> first close it and then open
			// the actual database
			if (m_ACTFM != null && m_ACTFM.IsLoggedOn == true)
			{
				m_ACTFM.LogOff();
			}

			// Open Database
			m_ACTFM = new Act.Framework.ActFramework();
			if (m_ACTFM == null)
			{
				// Records the out-of-memory HRESULT value. Execution carries on to the next line
				// anyway.
				m_ErrorCode = unchecked((int)0x8007000E);			// E_OUTOFMEMORY
			}

			m_ACTFM.LogOn(sDatabaseFile, sActUserName, sUserPassword);
			// LogOn gives no result of its own, so success is read back from IsLoggedOn. The
			// returned code is stored rather than thrown.
			if (m_ACTFM.IsLoggedOn == false)
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_DBACCESS();
			}
		}

		/// <summary>
		/// Adds a new Act contact record into an Act database.
		/// </summary>
		/// <param name="inCat">category</param>
		/// <returns>A valid CSDCContact object</returns>
		public ISDCContact AddContact(int inCat)
		{
			// Create empty address book record
			ISDCContact contact = new CSDCContact();
			if (contact == null)
			{
				m_ErrorCode = unchecked((int)0x8007000E);			// E_OUTOFMEMORY
			}

			// Get an Act contact for the given Act framework
			contact.CreateDALTEDORContact(m_ACTFM, inCat);
			// Overwrites any earlier error with the contact's code, so a successful create clears
			// the database-level error.
			m_ErrorCode = contact.Error();

			// The contact is returned even if creation failed. Callers must check Error() before
			// using it.
			return contact;
		}

		/// <summary>
		/// This method returns a certain address book record by its unique ID.
		/// </summary>
		/// <param name="uniqueID">unique contact ID</param>
		/// <param name="inCat">category</param>
		/// <returns>ISDCContact object</returns>
		public ISDCContact GetContact( string uniqueID, int inCat )
		{
			ISDCContact oContact = new CSDCContact();
			if (oContact == null)
			{
				m_ErrorCode = unchecked((int)0x8007000E);			// E_OUTOFMEMORY
			}

			// Get DALTEDOR contact record from Act framework
			oContact.GetDALTEDORContact(m_ACTFM, uniqueID, inCat);
			// The contact's error replaces this object's error, so zero here means the lookup
			// found the record.
			m_ErrorCode = oContact.Error();

			return oContact;
		}

		public void DeleteContact(string uniqueID, int category)
		{
			System.Guid[] idContact = new System.Guid[1];
			// The Guid constructor throws FormatException for text that is not a GUID. That
			// exception is not turned into an error code.
			idContact[0] = new System.Guid(uniqueID);

			Act.Framework.Contacts.ContactList colContacts =  m_ACTFM.Contacts.GetContactsByID(null, idContact);
			// A null or empty result is reported as not-found, and nothing is deleted.
			if (colContacts == null || colContacts.Count == 0)
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_NOTFOUND();
				return;
			}

			Act.Framework.Contacts.Contact contact = colContacts[0];
			// Deletes only the first match. The ID lookup is given a single GUID.
			m_ACTFM.Contacts.DeleteContact(contact);
		}
		/// <summary>
		/// This method returns an address book record form a certain index.
		/// </summary>
		/// <param name="index">Index into CACTDataBase</param>
		/// <param name="category">Category, either Act7_Home or Act7_Business</param>
		/// <returns>ISDCContact pointer to address book record</returns>
		public ISDCContact GetContactFromIndex(int index, int category)
		{
			ISDCContact oContact = new CSDCContact();
			if (oContact == null)
			{
				m_ErrorCode = unchecked((int)0x8007000E);			// E_OUTOFMEMORY
			}

			// Get Contact record from Act database
			oContact.GetDALTEDORContact(m_ACTFM, index, category);
			// Copies the contact's code, for example the index-beyond-limit error when the index
			// is at or past the record count.
			m_ErrorCode = oContact.Error();

			return oContact;
		}

		/// <summary>
		/// Requests latest error code
		/// </summary>
		/// <returns>Error code</returns>
		public int Error()
		{
			// Reports only this object's code. Errors raised on a contact are read from that
			// contact's own Error().
			return m_ErrorCode;
		}

		/// <summary>
		/// This method gets the total count of address book records in Act framework.
		/// </summary>
		/// <returns>Amount of records: 0 if none</returns>
		public int RecordCount()
		{
			// Loads the full contact list just to count it, so the cost grows with the size of the
			// database.
			Act.Framework.Contacts.ContactList contactsAvailable =  m_ACTFM.Contacts.GetContacts(null);
			if (contactsAvailable == null)
			{
				CExceptions exceptions = new CExceptions();
				m_ErrorCode = exceptions.throw_EXTADDR_E_NOTFOUND();
				// Zero is returned for both a failed query and an empty database. Check Error() to
				// tell the two apart.
				return 0;
			}

			return contactsAvailable.Count;
		}
	}
}
