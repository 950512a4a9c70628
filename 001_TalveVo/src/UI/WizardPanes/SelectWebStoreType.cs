/*
 * Lists the web store types returned by the batch-shipping server and lets the user pick one for a
 * new web store profile. When the working profile is saved to, it takes the chosen type id. The
 * profile being saved then receives a clone of the working profile's provider.
 */
namespace TalveVo.UI.WizardPanes
{
	using System;
	using System.Windows.Forms;
	using TalveVo.BatchShippingServer;
	using TalveVo.DataProviders.WebStores;
	using TalveVo.Profiles;

	/// <summary>
	/// Chooses the kind of web store, from the types the batch-shipping server offers.
	/// </summary>
	public class SelectWebStoreType : WizardPane
	{
		private readonly ListBox listBoxTypes;

		public SelectWebStoreType(WizardPaneId paneId, Profile looseProfile, WizardOperation operation)
			: base(paneId, looseProfile, operation, HelpId.Pro_Shipper_Wiz_Select_WebStore_Type)
		{
			listBoxTypes = PaneLayout.At(new ListBox(), 8, 44, 330);
			listBoxTypes.Name = "listBoxTypes";
			listBoxTypes.Height = 134;
			// The list shows each item's WebStoreTypeName, while SelectedItem stays the
			// WebStoreType object that SaveToProfile reads.
			listBoxTypes.DisplayMember = "WebStoreTypeName";
			PaneLayout.Fill(this, panel1, textBoxWarning, "Select Web Store Type", 345, 230,
				PaneLayout.Instructions("Select the kind of web store that holds your orders. Its setup page opens when you click Next.", 335, 36), listBoxTypes);
			try
			{
				listBoxTypes.Items.AddRange(BatchServerInterface.Instance.GetAllWebStoreTypes());
			}
			catch (BatchServerException e)
			{
				SmuiApi.LogMessage(e);
				// Only BatchServerException is caught here, and the message of its inner exception
				// is what the user sees.
				ShowWarning("The web store types could not be read from the server: " + e.InnerException.Message);
			}
		}

		public override bool IsValid()
		{
			HideWarning();
			if (listBoxTypes.SelectedIndex < 0)
			{
				ShowWarning("Please select a web store type.");
				return false;
			}
			return true;
		}

		public override NavigationButtons GetNavButtons(WizardOperation operation)
		{
			return PaneLayout.Buttons(false, true, false, false);
		}

		public override WizardPaneId GetNextForm(out WizardOperation nextOperation)
		{
			nextOperation = WizardOperation.WebStoreNewProfile;
			return WizardPaneId.ReturnAddressHiddenPostage;
		}

		/// <summary>
		/// On the working profile this sets the store type; on the profile being saved it copies
		/// the store made from it.
		/// </summary>
		public override void SaveToProfile(Profile profile)
		{
			// A reference comparison: only the working profile object itself takes this branch,
			// which relies on IsValid having confirmed a selection.
			if (profile == LooseProfile)
			{
				((WebStoreProvider)profile.Provider).StoreType = ((WebStoreType)listBoxTypes.SelectedItem).WebStoreTypeId;
			}
			else
			{
				profile.Provider = (DataProvider)LooseProfile.Provider.Clone();
				profile.Provider.UpdateProfile(profile);
			}
		}
	}
}
