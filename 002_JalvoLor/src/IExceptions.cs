namespace JalvoLor
{
	/// <summary>
	/// This interface defines the error codes which may be requested
	/// when accessing the address book.
	/// </summary>
	public interface IExceptions
	{
		/// <summary>
		/// Each method returns a code to store, rather than throwing an exception.
		/// </summary>
		int throw_EXTADDR_E_NOTFOUND();
		int throw_EXTADDR_E_DBACCESS();
		int throw_EXTADDR_E_ALREADYEXISTS();
		int throw_EXTADDR_E_REMOVAL_NOT_AUTHORIZED();
		int throw_EXTADDR_E_INDEX_BEYOND_DATABASELIMIT();
		int throw_EXTADDR_E_CATEGORY_NOT_EXISTS();
	}
}
