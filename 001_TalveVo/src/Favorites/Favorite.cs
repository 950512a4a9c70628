/*
 * Builds an XML "Favorite" document from the first print item of a BoingDocument. Create looks at
 * the recipient country and picks an international or a packages subclass, then copies the order
 * and profile values onto it. A subclass's ToXml then calls the protected helpers here, which read
 * values relative to the stored item through the boing document and append elements through
 * AddChild and AddChildValue. The public order and profile fields are read by
 * CreateRootAndTypeElements and AddOrderInfo, so they must be set before ToXml runs, as Create
 * does.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace TalveVo.Favorites
{
	/// <summary>
	/// Represents various favorites such as packages or international type favorites
	/// </summary>
	public abstract class Favorite : XmlProcessing
	{
		#region Constructors

		/// <summary>
		/// Every later GetItemNode lookup is relative to the stored item, and the boing document
		/// does all node lookups.
		/// </summary>
		protected Favorite(BoingDocument boing, XmlNode item)
		{
			this.boing = boing;
			this.boingItem = item;
		}

		/// <summary>
		/// Creates an appropriate Favorite based on the contents of the Boing
		/// </summary>
		/// <param name="boing"></param>
		/// <returns></returns>
		public static Favorite Create(BoingDocument boing)
		{
			// Only the first item is used and any others are ignored; an empty array throws
			// ArgumentException.
			XmlNode[] items = boing.GetItemNodes();
			if (items.Length <= 0)
				throw new ArgumentException("Boing document contains no Print Items");

			XmlNode item = items[0];

			Favorite instance = null;

			// A missing Country node, or a blank country, counts as domestic and yields a
			// PackagesFavorite.
			if (IsInternationalAddress(boing, item))
				instance = new InternationalFavorite(boing, item);
			else
				instance = new PackagesFavorite(boing, item);

			instance.OrderID = boing.OrderID;
			instance.ProfileName = boing.ProfileName;
			instance.ProfileID = boing.ProfileID;
			instance.BridgeProfileType = boing.BridgeProfileType;

			// A null or empty identity leaves OrderIdentity null, so CreateRootAndTypeElements
			// writes no orderIdentity attribute.
			string id = boing.GetOrderIdentity(item);
			if (!string.IsNullOrEmpty(id))
				instance.OrderIdentity = id;

			return instance;
		}


		private static bool IsInternationalAddress(BoingDocument boing, XmlNode item)
		{
			XmlNode recipient = boing.GetPathNode(item, "Recipient/AddressFields/Country");
			if (recipient == null)
				return false;
			string country = recipient.InnerText;
			return !isUSA(country);
		}

		/// <summary>
		/// Only letters are kept, then each name is compared ignoring case. For example "U.S.A."
		/// becomes "USA" and matches, and "United States of America" becomes
		/// "UnitedStatesofAmerica" and matches. A value made only of punctuation, such as "...",
		/// strips to "", matches nothing and is treated as international.
		/// </summary>
		private static bool isUSA(string countryName)
		{
			// Empty is acceptable.
			if (string.IsNullOrEmpty(countryName) || countryName.Trim().Length == 0)
				return true;

			StringBuilder deBlanked = new StringBuilder();
			foreach (char c in countryName)
			{
				if (char.IsLetter(c))
					deBlanked.Append(c);
			}

			string ulaCountryName = deBlanked.ToString();
			string[] ulaNamesOfUSA = new string[] { "UnitedStates", "UnitedStatesofAmerica", "US", "USA", "USofA" };
			bool found = false;
			// The loop stops at the first match.
			for (int i = 0; i < ulaNamesOfUSA.Length && !found; i++)
			{
				found = (string.Compare(ulaCountryName, ulaNamesOfUSA[i], true) == 0);
			}
			return found;
		}


		#endregion // Constructors


		#region Cloned implementation helpers

		/// <summary>
		/// Tries a direct child first and then a path query, so callers can pass either "City" or
		/// "Sender/City".
		/// </summary>
		private XmlNode GetChild(XmlNode parent, string pathOrName)
		{
			XmlNode node = boing.GetChildNode(parent, pathOrName);
			if (node == null)
				node = boing.GetPathNode(parent, pathOrName);
			return node;
		}

		private string GetChildString(XmlNode parent, string pathOrName)
		{
			string s = null;

			XmlNode node = GetChild(parent, pathOrName);
			if (node != null)
				s = node.InnerText;

			return s;
		}

		/// <summary>
		/// Whitespace-only text counts as having no content.
		/// </summary>
		protected bool HasContent(XmlNode parent, string pathOrName)
		{
			string s = GetChildString(parent, pathOrName);
			return s != null && s.Trim().Length > 0;
		}

		/// <summary>
		/// Returns at the first path that has content; an empty argument list gives false.
		/// </summary>
		protected bool HasAny(XmlNode parent, params string[] pathsOrNames)
		{
			foreach (string po in pathsOrNames)
			{
				if (HasContent(parent, po))
					return true;
			}
			return false;
		}

		protected bool HasReturnAddressFields(XmlNode item)
		{
			return HasAny(item,
				"Sender/FirstName",
				"Sender/FullName",
				"Sender/LastName",
				"Sender/Company",
				"Sender/Address1",
				"Sender/Address2",
				"Sender/Address3",
				"Sender/Address4",
				"Sender/Address5",
				"Sender/Address6",
				"Sender/Address7",
				"Sender/City",
				"Sender/State",
				"Sender/ZIP");
		}

		protected bool HasRecipientFields()
		{
			return false;
		}

		/// <summary>
		/// Trims, uppercases and drops one trailing period, so "dr." becomes "DR". Equals is
		/// case-sensitive here, so list entries must already be uppercase.
		/// </summary>
		protected static bool MatchAbbreviation(string token, string[] abbreviations)
		{
			bool result = false;
			string s = token.Trim().ToUpper();
			if (s.EndsWith("."))
				s = s.Remove(s.Length - 1, 1);

			foreach (string a in abbreviations)
			{
				if (a.Equals(s))
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Removes every period, so "Ph.D." becomes "PHD"; this differs from MatchAbbreviation,
		/// which drops only a trailing one.
		/// </summary>
		protected static bool MatchAcronym(string token, string[] acronyms)
		{
			bool result = false;
			string s = token.Trim().ToUpper();
			s = s.Replace(".", "");

			foreach (string a in acronyms)
			{
				if (a == s)
				{
					result = true;
					break;
				}
			}
			return result;
		}


		/// <summary>
		/// Only trims and uppercases, so "ii" matches "II" but "II." does not.
		/// </summary>
		protected static bool MatchOtherToken(string token, string[] others)
		{
			bool result = false;
			string s = token.Trim().ToUpper();

			foreach (string o in others)
			{
				if (o == s)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads the element before removing it. For a List&lt;T&gt;, an out-of-range index throws
		/// before anything is removed.
		/// </summary>
		private static void RemoveInto<T>(IList<T> list, int index, ref T into)
		{
			into = list[index];
			list.RemoveAt(index);
		}

		/// <summary>
		/// An empty list adds nothing. Empty strings inside a non-empty list are skipped, so a list
		/// of only empty strings still yields an empty element.
		/// </summary>
		protected void AddAddressLines(XmlNode xmlParent, string elementName, List<string> lines)
		{
			if (lines.Count > 0)
			{
				XmlNode element = AddChild(xmlParent, elementName);

				foreach (string line in lines)
				{
					if (!string.IsNullOrEmpty(line))
						AddChildValue(element, "AddressLine", line);
				}
			}
		}

		#endregion // Cloned implementation helpers


		#region Instance storage
		protected readonly BoingDocument boing;
		protected readonly XmlNode boingItem;

		public string OrderIdentity;
		public string OrderID;

		public string ProfileName;
		public string ProfileID;
		public string BridgeProfileType;
		#endregion // Instance storage
		#region Subclass workers & helpers

		public abstract XmlDocument ToXml();

		/// <summary>
		/// The first three entries are copied by position, and the last line joins city, state and
		/// ZIP, for example "Springfield, IL 62701". MeterAddress must have entries at every index
		/// used here.
		/// </summary>
		protected static List<string> GetFormattedMeterAddress()
		{
			List<string> address = TalveVoBatch.MeterAddress;
			List<string> result = new List<string>();

			result.Add(address[0]); // FirstName
			result.Add(address[1]); // LastName
			result.Add(address[2]); // Company

			result.Add(address[(int)MeterAddressField.CITY] + ", " +  address[(int)MeterAddressField.STATE] + " " + address[(int)MeterAddressField.ZIP]);

			return result;
		}

		/// <summary>
		/// A Sender MultilineAddress takes precedence over the separate fields. Otherwise FullName
		/// wins over FirstName plus LastName. Parent is returned whether or not anything was added.
		/// </summary>
		protected XmlNode AddReturnAddress(XmlNode parent)
		{
			XmlNode item = this.GetItemNode("Sender");
			if (item == null)
				return parent;

			List<string> addressLines = new List<string>();

			XmlNode multilineAddress = this.boing.GetChildNode(item, "MultilineAddress");
			if (multilineAddress != null)
			{
				foreach (XmlNode lineNode in this.boing.GetChildNodes(multilineAddress, "Line"))
				{
					if (lineNode != null)
						this.AddIfNotEmpty(addressLines, lineNode.InnerText);
				}
			}
			else
			{
				StringBuilder line = new StringBuilder();

				string top = this.boing.GetChildString(item, "FullName");
				if (!string.IsNullOrEmpty(top))
					line.Append(top);
				else
				{
					this.AppendIfNotEmpty(line, this.boing.GetChildString(item, "FirstName"));
					// The space is added only when the builder already holds text, so a LastName
					// alone gets no leading space.
					this.AppendIfNotEmpty(line, this.boing.GetChildString(item, "LastName"), " ");
				}
				this.AddIfNotEmpty(addressLines, line.ToString());
				this.AddIfNotEmpty(addressLines, this.boing.GetChildString(item, "Company"));
				this.AddIfNotEmpty(addressLines, this.boing.GetChildString(item, "Address1"));
				this.AddIfNotEmpty(addressLines, this.boing.GetChildString(item, "Address2"));

				line = new StringBuilder();
				this.AppendIfNotEmpty(line, this.boing.GetChildString(item, "City"));
				// For example City "Austin", State "TX" and ZIP "78701" give "Austin, TX 78701",
				// and with no city the line is "TX 78701".
				this.AppendIfNotEmpty(line, this.boing.GetChildString(item, "State"), ", ");
				this.AppendIfNotEmpty(line, this.boing.GetChildString(item, "ZIP"), " ");
				this.AddIfNotEmpty(addressLines, line.ToString());
			}

			if (addressLines.Count > 0)
			{
				this.AddAddressLines(parent, "ReturnAddress", addressLines);
			}

			return parent;
		}

		/// <summary>
		/// A value containing '\n' adds one list entry per line, and empty or null text adds
		/// nothing.
		/// </summary>
		private List<string> AddIfNotEmpty(List<string> strings, string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				foreach (string line in text.Split('\n'))
				{
					strings.Add(line);
				}
			}
			return strings;
		}

		private StringBuilder AppendIfNotEmpty(StringBuilder sb, string text)
		{
			return AppendIfNotEmpty(sb, text, null);
		}

		/// <summary>
		/// The delimiter is written only between two non-empty pieces.
		/// </summary>
		private StringBuilder AppendIfNotEmpty(StringBuilder sb, string text, string delim)
		{
			if (!string.IsNullOrEmpty(text))
			{
				if (sb.Length > 0 && !string.IsNullOrEmpty(delim))
					sb.Append(delim);
				sb.Append(text);
			}
			return sb;
		}

		/// <summary>
		/// Absent fields are read as empty strings rather than null, so AddChildValueIfNotEmpty can
		/// test their Length. No Recipients element is written when there are no address lines and
		/// every field is blank.
		/// </summary>
		protected void AddRecipients(XmlNode printNode)
		{
			List<string> addressLines = new List<string>();

			XmlNode item = GetItemNode("Recipient/AddressFields");

			string namePrefix = GetChildStringIfPresent(boing, item, "NamePrefix");
			string fullName = GetChildStringIfPresent(boing, item, "FullName");
			string firstName = GetChildStringIfPresent(boing, item, "FirstName");
			string middleName = GetChildStringIfPresent(boing, item, "MiddleName");
			string lastName = GetChildStringIfPresent(boing, item, "LastName");
			string nameSuffix = GetChildStringIfPresent(boing, item, "NameSuffix");
			string company = GetChildStringIfPresent(boing, item, "Company");
			string city = GetChildStringIfPresent(boing, item, "City");
			string state = GetChildStringIfPresent(boing, item, "State");
			string zip = GetChildStringIfPresent(boing, item, "ZIP");
			string country = GetChildStringIfPresent(boing, item, "Country");
			string emailAddress = GetChildStringIfPresent(boing,item, "OrderedEmailAddresses/Address");

			// Multiline lines are kept as they are, including empty ones. Address2 is read only
			// when Address1 is present.
			XmlNode multilineAddress = boing.GetChildNode(item, "MultilineAddress");
			if (multilineAddress != null)
			{
				XmlNode[] lineNodes = boing.GetChildNodes(multilineAddress, "Line");
				foreach (XmlNode lineNode in lineNodes)
				{
					addressLines.Add(lineNode.InnerText);
				}
			}
			else
			{
				string line = boing.GetChildString(item, "Address1");
				if (!string.IsNullOrEmpty(line))
				{
					addressLines.Add(line);
					line = boing.GetChildString(item, "Address2");
					if (!string.IsNullOrEmpty(line))
						addressLines.Add(line);
				}

			}

			// Any address line, even a blank one, is enough on its own to write Recipients; the
			// fields are checked with whitespace trimmed.
			if (addressLines.Count > 0
					|| AnyNotEmpty(new string[] {namePrefix, fullName, firstName, middleName,
				        lastName, nameSuffix, company, city, state, zip, country, emailAddress}))
			{
				XmlNode recipients = AddChild(printNode, "Recipients");
				XmlNode recipient = AddChild(recipients, "Recipient");

				AddChildValue(recipient, "AddressProviderName", "Stamps.com Address Book");
				AddChildValue(recipient, "AddressProviderID", "{6EAEDB45-1142-11D3-96DD-00C04F5354B0}");
				AddChildValue(recipient, "AddressID", "##EPHEMERAL");

				XmlNode address = AddChild(recipient, "AddressFields");

				// A non-empty FullName replaces any separate FirstName and LastName values.
				if (!string.IsNullOrEmpty(fullName))
					SplitName(fullName, out firstName, out lastName);

				AddChildValueIfNotEmpty(address, "NamePrefix", namePrefix);
				AddChildValueIfNotEmpty(address, "FirstName", firstName);
				AddChildValueIfNotEmpty(address, "MiddleName", middleName);
				AddChildValueIfNotEmpty(address, "LastName", lastName);
				AddChildValueIfNotEmpty(address, "NameSuffix", nameSuffix);
				AddChildValueIfNotEmpty(address, "Company", company);
				// The lines are joined with '\n' into a single element. With no lines the join
				// gives "", and the element is skipped.
				AddChildValueIfNotEmpty(address, "MultilineAddress", String.Join("\n", addressLines.ToArray()));
				AddChildValueIfNotEmpty(address, "City", city);
				AddChildValueIfNotEmpty(address, "State", state);
				AddChildValueIfNotEmpty(address, "ZIP", zip);
				AddChildValueIfNotEmpty(address, "Country", country);
				AddChildValueIfNotEmpty(address, "EmailAddress", emailAddress);
			}
		}

		private bool AnyNotEmpty(params string[] args)
		{
			foreach (string arg in args)
			{
				if (arg != null && arg.Trim().Length > 0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns String.Empty rather than null when the child is absent.
		/// </summary>
		private string GetChildStringIfPresent(BoingDocument boing, XmlNode parent, string name)
		{
			XmlNode child = boing.GetChildNode(parent, name);
			if (child == null)
				return String.Empty;
			return child.InnerText;
		}

		/// <summary>
		/// The value must not be null, and every caller here passes a non-null string.
		/// </summary>
		private void AddChildValueIfNotEmpty(XmlNode parent, string name, string value)
		{
			if (value.Length > 0)
				AddChildValue(parent, name, value);
		}

		/// <summary>
		/// Counts tenths of an ounce: a pound is 16 oz, or 160 tenths. For example 2 lb 3 oz gives
		/// 320 + 30 = 350. Non-numeric text makes double.Parse throw, and with both nodes missing
		/// the value written is 0.
		/// </summary>
		protected void AddDisplayWeightInTenths(XmlNode parent)
		{
			double tenths = 0;

			XmlNode node = GetItemNode("WeightLb");
			if (node != null)
				tenths += double.Parse(node.InnerText) * 160;

			node = GetItemNode("WeightOz");
			if (node != null)
				tenths += double.Parse(node.InnerText) * 10;

			AddChildValue(parent, "DisplayWeightInTenths", tenths);
		}

		protected void AddWeightElements(XmlNode parent)
		{
			XmlNode node = GetItemNode("WeightLb");
			if (node != null)
				AddChildValue(parent, "WeightLbs", node.InnerText);

			node = GetItemNode("WeightOz");
			if (node != null)
				AddChildValue(parent, "WeightOzs", node.InnerText);
		}

		protected void AddMailedFrom(XmlNode parent)
		{
		}

		/// <summary>
		/// The document must have no root element yet, because an XmlDocument holds only one.
		/// Returns the inner element named by typeName, for example the PSLD element inside
		/// Favorite type="PSLD".
		/// </summary>
		protected XmlNode CreateRootAndTypeElements(XmlDocument doc, string typeName)
		{
			XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("Favorite"));
			root.SetAttribute("type", typeName);
			if (!string.IsNullOrEmpty(OrderIdentity))
				root.SetAttribute("orderIdentity", OrderIdentity);

			return AddChild(root, typeName);
		}

		protected XmlNode GetItemNode(string name)
		{
			return boing.GetChildNode(boingItem, name);
		}

		/// <summary>
		/// A null print node is ignored.
		/// </summary>
		protected void AddOrderInfo(XmlNode print)
		{
			if (print != null)
			{
				AddChildValue(print, "OrderID", OrderID);
				AddChildValue(print, "ProfileName", ProfileName);
				AddChildValue(print, "ProfileID", ProfileID);
				AddChildValue(print, "BridgeProfileType", BridgeProfileType);
			}
		}

		/// <summary>
		/// Splits at the last space and trims both halves. For example "Mary Ann Smith" gives "Mary
		/// Ann" and "Smith", "Cher" gives "Cher" and "", and "Smith " gives "Smith" and "".
		/// </summary>
		protected static void SplitName(String name, out string firstName, out string lastName)
		{
			int iLastSpace = name.LastIndexOf(' ');
			if (iLastSpace == -1)
			{
				firstName = name;
				lastName = String.Empty;
			}
			else
			{
				firstName = name.Substring(0, iLastSpace).Trim();
				lastName = name.Substring(iLastSpace).Trim();
			}
		}
		#endregion // Subclass workers & helpers

		#region Shared Static initialization

		/// <summary>
		/// Shared static map that AddRateElement consults to replace a Mailpiece's EnumValue with
		/// another integer when an entry exists.
		/// </summary>
		internal static Dictionary<Mailpiece, int> MailpieceExternalValues = new Dictionary<Mailpiece, int>();

		/// <summary>
		/// These entries are uppercase with no periods, which is the normalized form the Match
		/// helpers compare against.
		/// </summary>
		private static readonly string[] knownPrefixAbbreviations = new string[] { "MR", "MRS", "MS", "DR" };
			private static readonly string[] knownSuffixAbbreviations = new string[] { "JR", "SR", "2ND", "3RD", "4TH", "ESQ" };
			private static readonly string[] knownSuffixAcronyms = new string[] { "MD", "DDS", "PHD" };
			private static readonly string[] knownSuffixOthers = new string[] { "II", "III", "IV" };
		#endregion // Shared Static initialization

	}
}
