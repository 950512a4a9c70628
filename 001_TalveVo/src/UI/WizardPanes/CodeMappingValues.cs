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
