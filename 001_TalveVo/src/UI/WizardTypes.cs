namespace TalveVo.UI
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;

	/// <summary>
	/// The panes of the profile wizards.
	/// </summary>
	public enum WizardPaneId
	{
		NOFORM,
		ChooseProfileType,
		Done,
		EditProfileName,
		RenameProfile,
		ReturnAddressHiddenPostage,
		ReturnAddressGraphic,
		OdbcAdvanced,
		OdbcAutoMatchingDone,
		OdbcConfirmConnection,
		OdbcCreateNewProfile,
		OdbcEditProfile,
		OdbcLocateDataSource,
		OdbcMailClassCodes,
		OdbcMailpieceCodes,
		OdbcMapFields,
		OdbcMapFieldsBatch,
		OdbcPostbackData,
		OdbcPostBackDataSource,
		OdbcSelectExisting,
		OdbcSetDataSource,
		OdbcTrackingCodes,
		OdbcWeightUnit,
		WebStoreSelectType,
		XmlEditProfile,
		XmlSelectFile
	}

	/// <summary>
	/// What a pane is doing; for an ODBC profile it also tells the import side from the postback side.
	/// </summary>
	public enum WizardOperation
	{
		None,
		OdbcNewProfile,
		OdbcNewProfile_PostbackDataSource,
		OdbcEditProfile,
		OdbcEditProfile_RenameProfile,
		OdbcEditProfile_DataOriginODBC,
		OdbcEditProfile_DataOriginMapping,
		OdbcEditProfile_DataPostbackODBC,
		OdbcEditProfile_DataPostbackMapping,
		OdbcEditProfile_ActivateProfile,
		XmlEditProfile,
		WebStoreNewProfile,
		WebStoreEditProfile,
		ManualEntryEditProfile
	}

	public enum WizardMode
	{
		New,
		Edit
	}

	public delegate void DelegateLoadDialog(WizardPaneId paneId, WizardOperation operation);

	/// <summary>
	/// Which of the frame's six buttons a pane shows.
	/// </summary>
	public class NavigationButtons
	{
		public bool Back;
		public bool Next;
		public bool Cancel;
		public bool Done;
		public bool Save;
		public bool Help;
	}

	/// <summary>
	/// One step of a wizard: its pane and the buttons it shows.
	/// </summary>
	public class WizardLevel
	{
		public WizardPane Pane;
		public NavigationButtons Buttons;
	}

	public class Crumb : WizardLevel
	{
	}

	/// <summary>
	/// The trail of panes a wizard has shown, with a cursor on the current one.
	/// </summary>
	public class CrumbManager
	{
		private readonly List<Crumb> crumbs = new List<Crumb>();
		private int cursor;

		private Crumb At(int index)
		{
			return index >= 0 && index < crumbs.Count ? crumbs[index] : null;
		}

		public Crumb Current { get { return At(cursor); } }
		public Crumb Previous { get { return At(cursor - 1); } }
		public Crumb First { get { return At(0); } }
		public Crumb Last { get { return At(crumbs.Count - 1); } }
		public int Count { get { return crumbs.Count; } }
		public IEnumerable<Crumb> Items { get { return crumbs.ToArray(); } }

		/// <summary>
		/// True when the cursor has moved past the last crumb.
		/// </summary>
		public bool AtEnd { get { return cursor >= crumbs.Count; } }

		public void Add(Crumb crumb)
		{
			crumbs.Add(crumb);
			cursor = crumbs.Count - 1;
		}

		public void GoNext()
		{
			cursor++;
		}

		public void GoBack()
		{
			cursor = Math.Max(0, cursor - 1);
		}

		public void GoFirst()
		{
			cursor = 0;
		}

		/// <summary>
		/// Drops the crumbs from the cursor on, so the next Add starts a new path there.
		/// </summary>
		public void PruneList()
		{
			PruneList(cursor);
		}

		/// <summary>
		/// Keeps the first crumbs only.
		/// </summary>
		public void PruneList(int keep)
		{
			if (keep < crumbs.Count)
			{
				crumbs.RemoveRange(keep, crumbs.Count - keep);
			}
		}
	}

	/// <summary>
	/// Shows the wait cursor until disposed.
	/// </summary>
	public class WaitCursor : IDisposable
	{
		private readonly Cursor previous = Cursor.Current;

		public WaitCursor()
		{
			Cursor.Current = Cursors.WaitCursor;
		}

		public void Dispose()
		{
			Cursor.Current = previous;
		}
	}
}
