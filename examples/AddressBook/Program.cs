/*
 * Every step prints db.Error() as eight hex digits, so 5 prints 0x00000005. The program returns 1
 * when Logon leaves the database closed, and returns 0 after closing it following the deletes.
 */
using System;
using JalvoLor;

// Logs on to an address book, adds, lists, looks up and deletes contacts, printing each Error() code.
// Usage: AddressBook.exe DATABASE.xml [USER] [PASSWORD]
class Program
{
	static int Main(string[] args)
	{
		string file = args.Length > 0 ? args[0] : "contacts.xml";
		IActDatabase db = new CACTDataBase();
		// The file, user and password fall back to built-in defaults when fewer arguments are
		// given.
		db.Logon(file, args.Length > 1 ? args[1] : "Admin", args.Length > 2 ? args[2] : "secret");
		Console.WriteLine("Logon: open={0} error=0x{1:X8}", db.IsOpen(), db.Error());
		if (!db.IsOpen())
			return 1;

		ISDCContact added = db.AddContact((int)catEnums.Act7_Business);
		added.set_Name("Grace Hopper");
		added.set_Company("Eckert-Mauchly");
		added.set_Title("Programmer");
		added.set_Address1("3747 Ridge Ave");
		added.set_City("Philadelphia");
		added.set_State("PA");
		added.set_Zip("19132");
		added.set_Email("grace@example.com");
		// After set_Category(Act7_Home), the contact gets a second Address1 and City and a Phone.
		// The listing below reads the Act7_Home view of each contact and prints those same three
		// fields.
		added.set_Category((int)catEnums.Act7_Home);
		added.set_Address1("1 Home Street");
		added.set_City("Arlington");
		added.set_Phone("555-0100");
		added.Update();
		// The id of the saved contact is reused for the lookup and for both deletes.
		string id = added.get_UniqueID();
		Console.WriteLine("Added {0}: error=0x{1:X8}", id, db.Error());

		int count = db.RecordCount();
		Console.WriteLine("{0} contacts", count);
		for (int i = 0; i <= count; i++)
		{
			ISDCContact business = db.GetContactFromIndex(i, (int)catEnums.Act7_Business);
			// Only the business fetch is checked, and the loop stops at the first index that sets
			// an error.
			if (db.Error() != 0)
			{
				Console.WriteLine("[{0}] error=0x{1:X8}", i, db.Error());
				break;
			}
			ISDCContact home = db.GetContactFromIndex(i, (int)catEnums.Act7_Home);
			Console.WriteLine("[{0}] {1} | {2} | {3} | {4}", i, business.get_UniqueID(), business.get_Name(), business.get_Company(), business.get_Title());
			Console.WriteLine("    business: {0}, {1} {2} {3} {4} {5}", business.get_Address1(), business.get_City(), business.get_State(), business.get_Zip(), business.get_Email(), business.get_Country());
			Console.WriteLine("    home:     {0}, {1} {2}", home.get_Address1(), home.get_City(), home.get_Phone());
		}

		ISDCContact found = db.GetContact(id, (int)catEnums.Act7_Business);
		Console.WriteLine("Lookup {0}: {1} error=0x{2:X8}", id, found.get_Name(), db.Error());

		db.DeleteContact(id, 0);
		Console.WriteLine("Deleted {0}: error=0x{1:X8}, {2} contacts left", id, db.Error(), db.RecordCount());
		// Deleting the same id a second time prints the code for the repeated delete.
		db.DeleteContact(id, 0);
		Console.WriteLine("Deleted again: error=0x{0:X8}", db.Error());
		db.Close();
		return 0;
	}
}
