namespace TalveVo.UI.WizardPanes
{
	using System.Windows.Forms;
	using TalveVo.DataProviders.Odbc;
	using TalveVo.Profiles;

	/// <summary>
	/// A code-mapping dialog over one of the host's lists. Import maps hold the user's code as
	/// key and the host's external name as value; postback maps hold them the other way round.
	/// The list shows the code and the display name.
	/// </summary>
	internal class CodeMappingValues<T> : CodeMappingBaseForm
	{
		private readonly EnumeratedValues<T> values;
		protected OdbcProvider odbcProvider;

		protected CodeMappingValues(EnumeratedValues<T> values, WizardPaneId paneId, Profile profile, WizardOperation operation, HelpId helpId)
			: base(paneId, profile, operation, helpId)
		{
			this.values = values;
		}

		private string DisplayName(string externalName)
		{
			string displayName;
			return values.TryGetDisplayNameFromExternalName(externalName, out displayName) ? displayName : externalName;
		}

		private string ExternalName(string displayName)
		{
			string externalName;
			return values.TryGetExternalNameFromDisplayName(displayName, out externalName) ? externalName : displayName;
		}

		/// <summary>
		/// Words the dialog for the codes it maps, such as "Mail Class".
		/// </summary>
		protected void Describe(string codes)
		{
			textBox1.TabStop = false;
			textBox1.Text = "To add a " + codes.ToLowerInvariant() + " code, use the Add " + codes + " Code fields below.  To delete a code, select it in the table below and press the DELETE key on your keyboard.";
			groupBox1.Text = "Add " + codes + " Code";
			Text = codes + " Codes";
			listViewCodes.Columns[1].Text = codes + " Codes";
		}

		/// <summary>
		/// Writes the list to the import map, or for a postback mapping to the postback map; an
		/// existing profile is saved at once.
		/// </summary>
		protected void SaveAndClose(StringMap importMap, StringMap postbackMap)
		{
			if (IsImportMapping() || postbackMap == null)
			{
				SaveToProfileImportMap(importMap);
			}
			else
			{
				SaveToProfilePostbackMap(postbackMap);
			}
			if (!OperationIsOdbcNewProfile())
			{
				ProfileManager.SaveProfile(LooseProfile);
			}
			Close();
		}

		protected void PopulateDisplayNameCombo(T[] items)
		{
			comboBoxMapsTo.Items.Clear();
			foreach (T item in items)
			{
				string displayName;
				if (values.TryGetDisplayName(item, out displayName))
				{
					comboBoxMapsTo.Items.Add(displayName);
				}
			}
		}

		protected void PopulateImportCodeMapping(StringMap map)
		{
			foreach (string code in map.Keys)
			{
				AddToListView(code, DisplayName(map[code]));
			}
		}

		protected void PopulatePostbackCodeMapping(StringMap map)
		{
			foreach (string name in map.Keys)
			{
				AddToListView(map[name], DisplayName(name));
			}
		}

		protected void SaveToProfileImportMap(StringMap map)
		{
			map.Clear();
			foreach (ListViewItem row in listViewCodes.Items)
			{
				map[row.SubItems[0].Text] = ExternalName(row.SubItems[1].Text);
			}
		}

		protected void SaveToProfilePostbackMap(StringMap map)
		{
			map.Clear();
			foreach (ListViewItem row in listViewCodes.Items)
			{
				map[ExternalName(row.SubItems[1].Text)] = row.SubItems[0].Text;
			}
		}
	}
}
