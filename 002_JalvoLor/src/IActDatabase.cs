namespace JalvoLor
{
	/// <summary>
	/// This interface provides an abstraction layer to access an Act type address book
	/// with different set of methods.
	/// </summary>
	public interface IActDatabase
	{
		/// <summary>
		/// Logon must run first, because every other member relies on the framework it creates.
		/// </summary>
		void Logon(string sDatabaseFile, string sActUserName, string sUserPassword);
		bool IsOpen();
		void Close();
		ISDCContact AddContact(int category);
		ISDCContact GetContact(string uniqueID, int category);
		/// <summary>
		/// The category parameter is not used in deletion.
		/// </summary>
		void DeleteContact(string uniqueID, int category);
		ISDCContact GetContactFromIndex(int index, int category);
		int RecordCount();
		/// <summary>
		/// Returns the last stored code, which may be left over from an earlier call.
		/// </summary>
		int Error();
	}
}
