// Stand-in for the Act.Framework CRM SDK, which no registry serves: only the members JalvoLor
// calls. A database is one XML file of this stand-in's own format:
// <ActDatabase><User name="..." password="..."/><Contact id="GUID"><Field name="TBL_CONTACT.X">value</Field></Contact></ActDatabase>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Act.Framework.Contacts;

namespace Act.Framework
{
	public class ActFramework
	{
		public ActFramework()
		{
			Contacts = new ContactManager(this);
		}

		public bool IsLoggedOn { get; private set; }

		public ContactManager Contacts { get; }

		internal string DatabaseFile { get; private set; }

		internal XDocument Document { get; private set; }

		/// <summary>Opens the database file; a missing file or wrong credentials leave IsLoggedOn false.</summary>
		public void LogOn(string databaseFile, string userName, string password)
		{
			IsLoggedOn = false;
			XDocument document;
			try
			{
				document = XDocument.Load(databaseFile);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is System.Xml.XmlException || e is ArgumentException)
			{
				return;
			}
			bool known = document.Root.Elements("User").Any(u =>
				string.Equals((string)u.Attribute("name"), userName, StringComparison.OrdinalIgnoreCase)
				&& (string)u.Attribute("password") == (password ?? ""));
			if (!known)
				return;
			Document = document;
			DatabaseFile = databaseFile;
			IsLoggedOn = true;
		}

		public void LogOff()
		{
			IsLoggedOn = false;
			Document = null;
		}

		internal void Save()
		{
			Document.Save(DatabaseFile);
		}
	}
}

namespace Act.Framework.Contacts
{
	public class ContactManager
	{
		private readonly ActFramework framework;

		internal ContactManager(ActFramework framework)
		{
			this.framework = framework;
		}

		/// <summary>A new contact has its ID at once; it is stored by Contact.Update().</summary>
		public Contact CreateContact()
		{
			return framework.IsLoggedOn ? new Contact(framework, Guid.NewGuid(), null) : null;
		}

		/// <summary>Every stored contact in file order; null while logged off.</summary>
		public ContactList GetContacts(object sortCriteria)
		{
			if (!framework.IsLoggedOn)
				return null;
			return new ContactList(framework.Document.Root.Elements("Contact")
				.Select(e => new Contact(framework, new Guid((string)e.Attribute("id")), e)));
		}

		public ContactList GetContactsByID(object sortCriteria, Guid[] ids)
		{
			ContactList all = GetContacts(sortCriteria);
			return all == null ? null : new ContactList(all.Where(c => ids.Contains(c.ID)));
		}

		/// <summary>Removes a stored contact and writes the file at once.</summary>
		public void DeleteContact(Contact contact)
		{
			XElement element = contact == null || !framework.IsLoggedOn ? null : Contact.Find(framework, contact.ID);
			if (element == null)
				return;
			element.Remove();
			framework.Save();
		}

		/// <summary>A descriptor for any "TBL_CONTACT." field.</summary>
		public ContactFieldDescriptor GetContactFieldDescriptor(string fieldName, bool useDisplayName)
		{
			return new ContactFieldDescriptor(fieldName);
		}
	}

	public class ContactList : List<Contact>
	{
		internal ContactList(IEnumerable<Contact> contacts) : base(contacts)
		{
		}
	}

	public class Contact
	{
		private const string FullNameField = "TBL_CONTACT.FULLNAME";
		private const string CompanyField = "TBL_CONTACT.COMPANY";
		private readonly ActFramework framework;
		private readonly Dictionary<string, string> stored = new Dictionary<string, string>();
		private readonly Dictionary<string, string> pending = new Dictionary<string, string>();

		internal Contact(ActFramework framework, Guid id, XElement element)
		{
			this.framework = framework;
			ID = id;
			if (element != null)
				foreach (XElement field in element.Elements("Field"))
					stored[(string)field.Attribute("name")] = field.Value;
		}

		public Guid ID { get; }

		public string FullName
		{
			get { return this[FullNameField]; }
			set { this[FullNameField] = value; }
		}

		public string Company
		{
			get { return this[CompanyField]; }
			set { this[CompanyField] = value; }
		}

		/// <summary>The pending value of a field, else its stored one.</summary>
		internal string this[string field]
		{
			get
			{
				string value;
				return pending.TryGetValue(field, out value) || stored.TryGetValue(field, out value) ? value : null;
			}
			set { pending[field] = value; }
		}

		/// <summary>Commits the pending values, adds the contact if it is new, and writes the file.</summary>
		public void Update()
		{
			XElement element = Find(framework, ID);
			if (element == null)
			{
				element = new XElement("Contact", new XAttribute("id", ID));
				framework.Document.Root.Add(element);
			}
			foreach (KeyValuePair<string, string> change in pending)
			{
				stored[change.Key] = change.Value;
				element.Elements("Field").Where(f => (string)f.Attribute("name") == change.Key).Remove();
				if (change.Value != null)
					element.Add(new XElement("Field", new XAttribute("name", change.Key), change.Value));
			}
			pending.Clear();
			framework.Save();
		}

		internal static XElement Find(ActFramework framework, Guid id)
		{
			return framework.Document.Root.Elements("Contact").FirstOrDefault(e => new Guid((string)e.Attribute("id")) == id);
		}
	}

	public class ContactFieldDescriptor
	{
		private readonly string fieldName;

		internal ContactFieldDescriptor(string fieldName)
		{
			this.fieldName = fieldName;
		}

		public object GetValue(Contact contact)
		{
			return contact[fieldName];
		}

		public void SetValue(Contact contact, object value)
		{
			contact[fieldName] = (string)value;
		}
	}
}
