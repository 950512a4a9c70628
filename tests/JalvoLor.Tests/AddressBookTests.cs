/*
 * Tests an address-book database kept in an XML file. Each test gets a fresh temp file holding one
 * user and opens it with Logon, then checks the Error code that the database or a contact reports
 * after each call. Every call picks one of two categories, Home or Business, by an integer code,
 * and a contact keeps separate values for each. A contact built in memory reaches the file only on
 * Update, and a second CACTDataBase opened on the same file shows what was stored.
 */
using System;
using System.IO;
using JalvoLor;
using Xunit;

public class AddressBookTests : IDisposable
{
	/// <summary>
	/// Category codes passed on every AddContact, GetContact and DeleteContact call; the same
	/// record holds separate field values under each.
	/// </summary>
	const int Home = (int)catEnums.Act7_Home, Business = (int)catEnums.Act7_Business;
	readonly string file = Path.GetTempFileName();
	/// <summary>
	/// Used only to read the expected error codes, so tests compare with the exact values the
	/// database reports.
	/// </summary>
	readonly CExceptions codes = new CExceptions();

	public AddressBookTests()
	{
		// Open logs on with exactly this user name and password.
		File.WriteAllText(file, "<ActDatabase><User name='Admin' password='pw'/></ActDatabase>");
	}

	public void Dispose() => File.Delete(file);

	CACTDataBase Open()
	{
		var db = new CACTDataBase();
		db.Logon(file, "Admin", "pw");
		return db;
	}

	[Fact]
	public void LogonChecksPasswordAndFile()
	{
		var bad = new CACTDataBase();
		Assert.False(bad.IsOpen());
		bad.Logon(file, "Admin", "wrong");
		Assert.False(bad.IsOpen());
		// A wrong password leaves the database closed and sets the DBACCESS code, and a missing
		// file also leaves it closed.
		Assert.Equal(codes.throw_EXTADDR_E_DBACCESS(), bad.Error());
		bad.Logon(file + ".missing", "Admin", "pw");
		Assert.False(bad.IsOpen());

		var db = Open();
		Assert.True(db.IsOpen());
		Assert.Equal(0, db.Error());
		db.Close();
		Assert.False(db.IsOpen());
	}

	[Fact]
	public void ContactIsStoredOnlyByUpdateAndKeepsHomeAndBusinessApart()
	{
		var db = Open();
		ISDCContact contact = db.AddContact(Home);
		contact.set_Name("Grace");
		contact.set_City("Arlington");
		contact.set_Category(Business);
		// After set_Category switches to Business, this City goes to the Business half of the
		// record, so Home keeps Arlington.
		contact.set_City("Philadelphia");
		string id = contact.get_UniqueID();
		// Nothing has been written before Update, so the count is still 0.
		Assert.Equal(0, db.RecordCount());
		contact.Update();

		var other = Open();
		Assert.Equal(1, other.RecordCount());
		ISDCContact home = other.GetContact(id, Home);
		Assert.Equal(0, other.Error());
		Assert.Equal("Grace", home.get_Name());
		Assert.Equal("Arlington", home.get_City());
		Assert.Equal("Philadelphia", other.GetContactFromIndex(0, Business).get_City());
		// Email was never set under Business, so it reads back as null.
		Assert.Null(other.GetContactFromIndex(0, Business).get_Email());

		// Changing a loaded contact without Update leaves the file as it was, so a fresh Open
		// still reads the old name.
		home.set_Name("Changed");
		Assert.Equal("Grace", Open().GetContact(id, Home).get_Name());
	}

	[Fact]
	public void MissesReportTheirCodes()
	{
		var db = Open();
		db.AddContact(Business).Update();
		// Only one record exists, so index 1 is past the end.
		db.GetContactFromIndex(1, Business);
		Assert.Equal(codes.throw_EXTADDR_E_INDEX_BEYOND_DATABASELIMIT(), db.Error());
		db.GetContact(Guid.NewGuid().ToString(), Business);
		Assert.Equal(codes.throw_EXTADDR_E_NOTFOUND(), db.Error());
		db.DeleteContact(Guid.NewGuid().ToString(), Business);
		Assert.Equal(codes.throw_EXTADDR_E_NOTFOUND(), db.Error());
		// Category 7 is neither code; the error is reported on the returned contact, not on the
		// database.
		ISDCContact bad = db.GetContactFromIndex(0, 7);
		Assert.Null(bad.get_City());
		Assert.Equal(codes.throw_EXTADDR_E_CATEGORY_NOT_EXISTS(), bad.Error());
	}

	[Fact]
	public void DeleteRemovesAtOnce()
	{
		var db = Open();
		ISDCContact first = db.AddContact(Business), second = db.AddContact(Business);
		first.Update();
		second.Update();
		// Both DeleteContact and the contact's own Delete write through at once, with no Update.
		db.DeleteContact(first.get_UniqueID(), Business);
		db.GetContact(second.get_UniqueID(), Business).Delete();
		Assert.Equal(0, Open().RecordCount());
	}
}
