/*
 * Drives the profile wizards the way the frame's buttons do, calling GoNext, GoDone, GoSave or
 * GoCancel from inside the Windows Forms message loop. Each test then reads the saved profile back
 * through ProfileManager to check what the wizard stored. Drive queues the steps on
 * Application.Idle because wizard.Start does not return while the wizard is open, so each step
 * runs on a later idle pass with the current pane loaded. Helpers find controls by name on the
 * current pane and check the pane's class name. The last test drives CrumbManager alone, with no
 * window.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TalveVo;
using TalveVo.DataProviders.Odbc;
using TalveVo.DataProviders.Xml;
using TalveVo.Profiles;
using TalveVo.UI;
using Xunit;

/// <summary>
/// The wizards, driven as the frame's buttons drive them, on a real frame under Xvfb.
/// </summary>
public class UiTests
{
	/// <summary>
	/// Runs each step when the wizard's window is idle, then checks that the wizard closed.
	/// </summary>
	static void Drive(WizardController wizard, params Action[] steps)
	{
		// next is the index of the step to run. idleAfterSteps counts idle passes after the last
		// step, so a wizard that stays open fails after 100 passes.
		int next = 0, idleAfterSteps = 0;
		Exception failure = null;
		EventHandler idle = delegate
		{
			// The frame is looked up on each pass so that a failing step can close whichever frame
			// is open.
			WizardFrame frame = Application.OpenForms.OfType<WizardFrame>().FirstOrDefault();
			try
			{
				if (next < steps.Length)
				{
					steps[next++]();
				}
				else if (++idleAfterSteps > 100)
				{
					throw new InvalidOperationException("The wizard did not close.");
				}
			}
			catch (Exception e)
			{
				// Only the first failure is kept. Setting next to the end stops further steps, and
				// closing the frame lets Start return.
				failure = failure ?? e;
				next = steps.Length;
				if (frame != null)
				{
					frame.Close();
				}
			}
		};
		Application.Idle += idle;
		try
		{
			wizard.Start();
		}
		finally
		{
			// The handler is removed even if Start throws, so it cannot fire during later tests.
			Application.Idle -= idle;
		}
		if (failure != null)
		{
			// The failure from the message loop is rethrown on the test's thread, wrapped.
			throw new Exception("Wizard step failed", failure);
		}
		// Every step must have run; a lower count means the wizard closed early.
		Assert.Equal(steps.Length, next);
	}

	static T Find<T>(WizardController wizard, string name) where T : Control
	{
		// Searches the pane's main panel and all nested controls; Single fails if the name is
		// missing or appears twice.
		return (T)wizard.CurrentPane.MainPanel.Controls.Find(name, true).Single();
	}

	static void Select(WizardController wizard, string comboName, string item)
	{
		ComboBox combo = Find<ComboBox>(wizard, comboName);
		// FindStringExact gives -1 for a missing item, and the assert then reports that item's
		// text.
		combo.SelectedIndex = combo.FindStringExact(item);
		Assert.True(combo.SelectedIndex >= 0, item);
	}

	static void On(WizardController wizard, string paneType)
	{
		Assert.Equal(paneType, wizard.CurrentPane.GetType().Name);
	}

	static Profile Saved(string name)
	{
		// Test names carry a random suffix, so Single finds exactly the profile just saved.
		return ProfileManager.GetLatestSingleScanProfiles().Single(p => p.Name == name);
	}

	static void MakeOrdersTable()
	{
		// The table is re-created every time with one row, W1, dated today, with NULL TrackNumber.
		Host.Sql("DROP TABLE IF EXISTS wizard", "CREATE TABLE wizard (OrderID TEXT, OrderDate TEXT, FullName TEXT, TrackNumber TEXT)",
			"INSERT INTO wizard VALUES ('W1', '" + DateTime.Today.ToString("yyyy-MM-dd") + "', 'Grace Hopper', NULL)");
	}

	/// <summary>
	/// A saved ODBC profile over the wizard table with only the Order ID mapped.
	/// </summary>
	static Profile SavedOdbcProfile(string name)
	{
		MakeOrdersTable();
		Profile profile = new Profile(ProviderType.Odbc);
		OdbcProvider odbc = (OdbcProvider)profile.Provider;
		odbc.Import.DataSource.ConnectionString = "DSN=" + Host.Dsn + ";";
		odbc.Import.DataSource.TableName = "wizard";
		odbc.Import.FieldMap.Add(OdbcFieldId.OrderId, "OrderID");
		return Host.Save(profile, name);
	}

	[Fact]
	public void NewOdbcProfileIsMadeFromAnExistingDataSource()
	{
		MakeOrdersTable();
		string name = "Wizard ODBC " + Guid.NewGuid().ToString("N").Substring(0, 6);
		NewProfileWizard wizard = new NewProfileWizard(null, ProviderType.Odbc, true, WizardPaneId.OdbcSetDataSource, WizardOperation.OdbcNewProfile);
		// Order of panes: choose an existing DSN, then pick the table. GoNext on MapFields with
		// nothing mapped stays there and shows the warning; mapping Order ID and Order Date moves
		// on. A blank name keeps the name pane, and a real name moves on.
		Drive(wizard,
			() => wizard.GoNext(),
			() => { On(wizard, "SelectExistingOdbcPane"); Find<ListBox>(wizard, "listBoxDsn").SelectedItem = Host.Dsn; wizard.GoNext(); },
			() => { On(wizard, "MapFields"); Select(wizard, "comboBoxDbTables", "wizard"); wizard.GoNext(); },
			() => { On(wizard, "MapFields"); Assert.True(Find<TextBox>(wizard, "textBoxWarning").Visible); },
			() => { Select(wizard, "comboBoxOrderId", "OrderID"); Select(wizard, "comboBoxOrderDate", "OrderDate"); wizard.GoNext(); },
			() => { On(wizard, "PostBackDataSource"); wizard.GoNext(); },
			() => { On(wizard, "PostbackDataPane"); Assert.True(((Panel)Find<ComboBox>(wizard, "comboBoxStatus").Parent).VerticalScroll.Visible);
				// Before mapping, this pane is expected to show a vertical scrollbar on the status
				// combo's panel.
				Select(wizard, "comboBoxOrderId", "OrderID"); Select(wizard, "comboBoxTrackingNumber", "TrackNumber"); wizard.GoNext(); },
			() => { On(wizard, "EditProfileName"); Find<TextBox>(wizard, "textBoxName").Text = " "; wizard.GoNext(); },
			() => { On(wizard, "EditProfileName"); Find<TextBox>(wizard, "textBoxName").Text = name; wizard.GoNext(); },
			() => { On(wizard, "ReturnAddressHiddenPostage"); Assert.Null(Application.OpenForms.OfType<WizardFrame>().Single().AcceptButton); wizard.GoDone(); });

		// After GoDone the profile is stored under the typed name, with postback turned on by the
		// postback panes.
		Profile profile = Saved(name);
		OdbcProvider odbc = (OdbcProvider)profile.Provider;
		Assert.Equal("wizard", odbc.Import.DataSource.TableName);
		Assert.Equal("OrderDate", odbc.Import.FieldMap[OdbcFieldId.OrderDate]);
		Assert.True(odbc.PostbackEnabled);
		Assert.Equal("TrackNumber", odbc.Postback.FieldMap[OdbcFieldId.TrackingNumber]);
		// With Order ID and Order Date mapped, the ODBC profile is enabled.
		Assert.Equal(ProfileStatus.Enabled, profile.GetStatus());
	}

	[Fact]
	public void RenamingAnOdbcProfileMovesItsFile()
	{
		Profile profile = SavedOdbcProfile("Before");
		string oldFile = profile.diskFileName;
		string newName = "After " + Guid.NewGuid().ToString("N").Substring(0, 6);
		// LoadDialogCallback opens the rename pane; its GoDone returns to the edit pane, and the
		// second GoDone saves.
		EditOdbcProfileWizard wizard = new EditOdbcProfileWizard(null, profile, true);
		Drive(wizard,
			() => wizard.LoadDialogCallback(WizardPaneId.RenameProfile, WizardOperation.OdbcEditProfile_RenameProfile),
			() => { On(wizard, "RenameProfilePane"); Find<TextBox>(wizard, "textBoxName").Text = newName; wizard.GoDone(); },
			() => { On(wizard, "EditOdbcProfile"); wizard.GoDone(); });

		// The old file is gone, and the same ID is now saved under the new name.
		Assert.False(File.Exists(oldFile));
		Assert.Equal(profile.ID, Saved(newName).ID);
	}

	[Fact]
	public void EditingThePostbackKeepsItsMappingWhileItsSourceStays()
	{
		Profile profile = SavedOdbcProfile("Postback");
		OdbcProvider odbc = (OdbcProvider)profile.Provider;
		odbc.PostbackEnabled = true;
		odbc.Postback.DataSource = (OdbcDataSource)odbc.Import.DataSource.Clone();
		odbc.Postback.FieldMap.Add(OdbcFieldId.TrackingNumber, "TrackNumber");
		// OnClick is protected, so it is called through reflection as a user's click would call
		// it; two clicks uncheck and then recheck the box.
		MethodInfo click = typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
		EditOdbcProfileWizard wizard = new EditOdbcProfileWizard(null, profile, true);
		// After the DSN is reselected, toggling checkBoxSame off and on must keep the postback
		// field map and table.
		Drive(wizard,
			() => wizard.LoadDialogCallback(WizardPaneId.OdbcSetDataSource, WizardOperation.OdbcEditProfile_DataPostbackODBC),
			() => { On(wizard, "SetOdbcDataSource"); wizard.GoNext(); },
			() => { On(wizard, "SelectExistingOdbcPane"); Find<ListBox>(wizard, "listBoxDsn").SelectedItem = Host.Dsn; wizard.GoDone(); },
			() => { On(wizard, "EditOdbcProfile"); CheckBox same = Find<CheckBox>(wizard, "checkBoxSame");
				click.Invoke(same, new object[] { EventArgs.Empty });
				click.Invoke(same, new object[] { EventArgs.Empty });
				Assert.True(same.Checked);
				wizard.GoDone(); });

		OdbcProvider saved = (OdbcProvider)Saved(profile.Name).Provider;
		Assert.Equal("TrackNumber", saved.Postback.FieldMap[OdbcFieldId.TrackingNumber]);
		Assert.Equal("wizard", saved.Postback.DataSource.TableName);
	}

	[Fact]
	public void NewXmlProfileIsMadeFromABoingFile()
	{
		string name = "Wizard XML " + Guid.NewGuid().ToString("N").Substring(0, 6);
		// A path to a missing file keeps the wizard on SelectXmlFile; the real orders.xml then
		// moves it on.
		NewProfileWizard wizard = new NewProfileWizard(null, ProviderType.Xml, true, WizardPaneId.XmlSelectFile, WizardOperation.None);
		Drive(wizard,
			() => { Find<TextBox>(wizard, "textBoxFile").Text = Host.Sample("print-result.xml") + ".missing"; wizard.GoNext(); },
			() => { On(wizard, "SelectXmlFile"); Find<TextBox>(wizard, "textBoxFile").Text = Host.Sample("orders.xml"); wizard.GoNext(); },
			() => { Find<TextBox>(wizard, "textBoxName").Text = name; wizard.GoNext(); },
			() => wizard.GoDone());

		Profile profile = Saved(name);
		Assert.Equal(ProfileType.Xml, profile.ProfileType);
		// The profile keeps the path exactly as typed.
		Assert.Equal(Host.Sample("orders.xml"), ((XmlProvider)profile.Provider).XmlPath);
		Assert.Equal(ProfileStatus.Enabled, profile.GetStatus());
	}

	[Fact]
	public void CancellingAnXmlProfileEditLeavesItsFile()
	{
		Profile profile = new Profile(ProviderType.Xml);
		((XmlProvider)profile.Provider).XmlPath = Host.Sample("orders.xml");
		Host.Save(profile, "Edit XML");
		// Picking another file and then cancelling must leave the saved profile pointing at
		// orders.xml.
		EditXmlProfileWizard wizard = new EditXmlProfileWizard(null, profile, true);
		Drive(wizard,
			() => { Find<TextBox>(wizard, "textBoxFile").Text = Host.Sample("dazzle-orders.xml"); wizard.GoNext(); },
			() => { On(wizard, "ReturnAddressHiddenPostage"); wizard.GoCancel(); });

		Assert.Equal(Host.Sample("orders.xml"), ((XmlProvider)Saved(profile.Name).Provider).XmlPath);
	}

	[Fact]
	public void NewManualEntryProfileKeepsItsOptions()
	{
		string name = "Wizard Manual " + Guid.NewGuid().ToString("N").Substring(0, 6);
		// Starts on the name pane; the hidden-postage checkbox on the next pane must end up on the
		// saved profile.
		NewProfileWizard wizard = new NewProfileWizard(null, ProviderType.Manual, false, WizardPaneId.EditProfileName, WizardOperation.None);
		Drive(wizard,
			() => { Find<TextBox>(wizard, "textBoxName").Text = name; wizard.GoNext(); },
			() => { ((CheckBox)wizard.CurrentPane.MainPanel.Controls.Find("checkBoxHiddenPostage", true).Single()).Checked = true; wizard.GoDone(); });

		Assert.True(Saved(name).UseHiddenPostage);
	}

	[Fact]
	public void ActivatingRequiresTheOrderDate()
	{
		Profile profile = SavedOdbcProfile("Activate");
		// GoSave with no Order Date mapped keeps MapFields and shows the warning; once Order Date
		// is mapped, GoSave stores it.
		ActivateOdbcProfileWizard wizard = new ActivateOdbcProfileWizard(null, profile, true);
		Drive(wizard,
			() => { On(wizard, "MapFields"); wizard.GoSave(); },
			() => { Assert.True(Find<TextBox>(wizard, "textBoxWarning").Visible); Select(wizard, "comboBoxOrderDate", "OrderDate"); wizard.GoSave(); });

		Assert.Equal("OrderDate", ((OdbcProvider)Saved(profile.Name).Provider).Import.FieldMap[OdbcFieldId.OrderDate]);
	}

	[Fact]
	public void CrumbsGoingBackThenElsewherePruneTheOldPath()
	{
		// Going back and then forward once, PruneList followed by Add leaves only first and third:
		// the second crumb, left off the new path, is dropped. PruneList(1) then leaves first as
		// Last.
		CrumbManager crumbs = new CrumbManager();
		Crumb first = new Crumb(), second = new Crumb(), third = new Crumb();
		crumbs.Add(first);
		crumbs.Add(second);
		crumbs.GoBack();
		crumbs.GoBack();
		Assert.Same(first, crumbs.Current);
		crumbs.GoNext();
		Assert.False(crumbs.AtEnd);
		Assert.Same(first, crumbs.Previous);
		crumbs.PruneList();
		crumbs.Add(third);
		Assert.Equal(new[] { first, third }, crumbs.Items);
		crumbs.GoNext();
		Assert.True(crumbs.AtEnd);
		crumbs.PruneList(1);
		crumbs.GoFirst();
		Assert.Same(first, crumbs.Last);
	}
}
