using System;
using System.Web;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using TalveVo.Profiles;
using TalveVo.DataProviders;
using TalveVo.DataProviders.Odbc;

namespace TalveVo.UI.WizardPanes
{
    /// <summary>
    /// Keeps its working state in odbcProvider.Import (table name, name and address mode flags,
    /// code maps) while the pane is open; SaveToProfile is the step that writes that state into a
    /// target profile.
    /// </summary>
    public class MapFields: WizardPane
    {
        /// <summary>
        /// Modal dialogs opened from the Package tab buttons. Each click creates a fresh instance
        /// and disposes it when ShowDialog returns, so these fields only ever hold the most recent
        /// one.
        /// </summary>
        private AutoMatchingDone autoMatchDone = null;
        private MailPieceCodes defineMailPieceCodes = null;
        private MailClassCodes defineMailClassCodes = null;
        private DefineWeightUnit defineWeightUnit = null;
        private TrackingCodesPane defineTrackingCodes = null;
        /// <summary>
        /// Table and column lookup for whichever connection GetDataSourceInfo chose;
        /// LoadComboBoxesData and PerformAutoMatch both query its TableColumns.
        /// </summary>
        private DataSourceInfo dataSourceInfo = null;
        private StatusCodesPane defineStatusCodes = null;

        /// <summary>
        /// One entry per tab page, keyed by the page's designer Name, each pairing OdbcFieldId
        /// values with the ComboBox that maps them. It is built once by SetupTabGroupDetails and
        /// then walked by ShowProfileData, IsValid, SaveToProfile and PerformAutoMatch.
        /// </summary>
        private Dictionary<string, TabGroupDetail> tabGroupDetails = new Dictionary<string,TabGroupDetail>();
        /// <summary>
        /// Provider of the profile passed to the constructor; its Import section serves as the
        /// pane's working copy of the mapping until SaveToProfile copies it out.
        /// </summary>
        private OdbcProvider odbcProvider;

        private IContainer components = null;
        private TextBox textBox1;
        private ComboBox comboBoxDbTables;
        private Label label1;
        private Button buttonAutoMatch;
        private TabControl tabControlMapping;
        private TabPage tabPagePackage;
        private TabPage tabPageRecipient;
        private TabPage tabPageReturnAddress;
        private Label label2;
        private ComboBox comboBoxOrderId;
        private Label label4;
        private Label label8;
        private Label label7;
        private Label label6;
        private Label label5;
        private ComboBox comboBoxPrintMessage;
        private ComboBox comboBoxHeight;
        private ComboBox comboBoxWidth;
        private ComboBox comboBoxLength;
        private ComboBox comboBoxWeight;
        private ComboBox comboBoxPackageValue;
        private ComboBox comboBoxTrackingService;
        private ComboBox comboBoxMailClass;
        private ComboBox comboBoxMailPiece;
        private Label label16;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label label19;
        private Label label18;
        private Label label17;
        private ComboBox comboBoxPhone;
        private ComboBox comboBoxEmail;
        private ComboBox comboBoxCountry;
        private ComboBox comboBoxZIP;
        private ComboBox comboBoxState;
        private ComboBox comboBoxCity;
        private ComboBox comboBoxAddress2;
        private ComboBox comboBoxAddress1;
        private ComboBox comboBoxCompany;
        private ComboBox comboBoxLastName;
        private ComboBox comboBoxFirstName;
        private CheckBox checkBoxPhone;
        private ComboBox comboBoxRAZip;
        private ComboBox comboBoxRAState;
        private ComboBox comboBoxRACity;
        private ComboBox comboBoxRAAddress2;
        private ComboBox comboBoxRAAddress1;
        private ComboBox comboBoxRACompany;
        private ComboBox comboBoxRAName;
        private Label label21;
        private Label label22;
        private Label label23;
        private Label label24;
        private Label label25;
        private Label label26;
        private Label label27;
        private ComboBox comboBoxRAFullAddress;
        private Button buttonWeight;
        private Button buttonTrackingServices;
        private Button buttonMailClass;
        private Button buttonMailPiece;
        private RadioButton radioButtonFullAddress;
        private RadioButton radioButtonSeparateFields;
        private Label label3;
        private PictureBox pictureBox1;
        private RadioButton radioButtonFirstName;
        private RadioButton radioButtonFullName;
        private ComboBox comboBoxFullName;
        private Label label9;
        private Label label20;
        private ComboBox comboBoxOrderDate;
        private LinkLabel linkLabelRecommended;
        private Button buttonStatus;
        private Button buttonOrderIdOptions;
        private ComboBox comboBoxStatus;

        /// <summary>
        /// InitializeComponent has to run first because PopulateControlData fills the controls it
        /// creates. profile.Provider must be an OdbcProvider: the as-cast yields null otherwise,
        /// and the first odbcProvider access in PopulateControlData then throws.
        /// </summary>
        public MapFields(WizardPaneId paneId, TalveVo.Profiles.Profile profile, WizardOperation operation): base(paneId, profile, operation, HelpId.Pro_Shipper_Wiz_Map_Fields)
        {
            InitializeComponent();

            odbcProvider = (profile.Provider as OdbcProvider);

            PopulateControlData();
        }

        public override void PopulateControlData()
        {
            // Order matters here. The table list must be loaded before the stored table can be
            // selected, and the tab registry must exist before LoadComboBoxesData looks up the
            // selected tab.
            GetDataSourceInfo();
            SetupTabGroupDetails();

            ShowProfileData(LooseProfile);

            // With no stored table, the Auto Match button stays disabled until
            // comboBoxDbTables_SelectedIndexChanged sees a table.
            if(comboBoxDbTables.Text.Length == 0)
            {
                buttonAutoMatch.Enabled = false;
            }

            // Only radioButtonFullName has a CheckedChanged handler. Checking radioButtonFirstName
            // unchecks it and so fires the handler. When UseFullName is true, the designer already
            // has it checked and no event fires, hence the explicit ToggleFullnameControls call
            // after either branch.
            if (odbcProvider.Import.UseFullName)
            {
                radioButtonFullName.Checked = true;
            }
            else
            {
                radioButtonFirstName.Checked = true;
            }
            ToggleFullnameControls(radioButtonFullName.Checked);

            // Same pattern as the name mode: radioButtonFullAddress starts checked in the
            // designer, so only the separate-fields branch raises CheckedChanged, and the toggle
            // call below covers both.
            if(odbcProvider.Import.UseFullAddress)
            {
                radioButtonFullAddress.Checked = true;
            }
            else
            {
                radioButtonSeparateFields.Checked = true;
            }
            ToggleReturnAddressControls(radioButtonFullAddress.Checked);
        }

        private void ShowProfileData(TalveVo.Profiles.Profile profile)
        {
            // Setting SelectedIndex raises SelectedIndexChanged, which calls LoadComboBoxesData
            // when the index actually changes; the explicit call below covers the case where it
            // does not. FindStringExact gives -1 if the stored table is no longer listed, leaving
            // no table selected.
            comboBoxDbTables.SelectedIndex = comboBoxDbTables.FindStringExact(odbcProvider.Import.DataSource.TableName);

            LoadComboBoxesData();

            ComboBox tempComboBox = null;
            foreach(TabGroupDetail tgd in tabGroupDetails.Values)
            {
                // Every stored FieldMap entry is tried against every tab. TryGetValue skips ids
                // that belong to other tabs, and FindStringExact leaves a combo at -1 when the
                // saved column is missing from the current table.
                foreach (OdbcFieldId fieldId in odbcProvider.Import.FieldMap.Keys)
                {
                    tempComboBox = null;
                    if (tgd.ComboBoxNames.TryGetValue(fieldId, out tempComboBox))
                    {
                        tempComboBox.SelectedIndex = tempComboBox.FindStringExact(odbcProvider.Import.FieldMap[fieldId]);
                    }
                }
            }
        }

        /// <summary>
        /// A new-profile wizard moves on with Back and Next; any other operation edits one section
        /// and finishes with Save.
        /// </summary>
        public override NavigationButtons GetNavButtons(WizardOperation operation)
        {
            NavigationButtons navButtons = new NavigationButtons();
            if (operation == WizardOperation.OdbcNewProfile)
            {
                navButtons.Back = true;
                navButtons.Next = true;
                navButtons.Cancel = true;
                navButtons.Help = true;
                navButtons.Done = false;
                navButtons.Save = false;
            }
            else
            {
                navButtons.Save = true;
                navButtons.Cancel = true;
                navButtons.Help = true;
                navButtons.Back = false;
                navButtons.Next = false;
                navButtons.Done = false;
            }

            return navButtons;
        }

        public override WizardPaneId GetNextForm(out WizardOperation nextOperation)
        {
            // nextOperation is set to the postback step in both branches; NOFORM tells the wizard
            // that no pane follows.
            nextOperation = WizardOperation.OdbcNewProfile_PostbackDataSource;
            if (Operation == WizardOperation.OdbcNewProfile)
            {
                return WizardPaneId.OdbcPostBackDataSource;
            }
            else
            {
                return WizardPaneId.NOFORM;
            }
        }

        public override bool IsValid()
        {
            HideWarning();
            if (comboBoxDbTables.SelectedIndex < 0)
            {
                ShowWarning("Please select a Database Table.");
                return false;
            }

            // Set when any combo on any tab, Order ID included, points at a column; the outer loop
            // stops as soon as one tab sets it.
            bool mappednonOrderId = false;
            ComboBox cbox = null;
            foreach (TabGroupDetail tgd in tabGroupDetails.Values)
            {
                foreach (OdbcFieldId fieldId in tgd.ComboBoxNames.Keys)
                {
                    cbox = tgd.ComboBoxNames[fieldId];
                    if (cbox.SelectedIndex > 0)
                    {
                        mappednonOrderId = true;
                    }
                }
                if (mappednonOrderId)
                {
                    break;
                }
            }

            if (!mappednonOrderId)
            {
                ShowWarning("Please map at least one of the table fields, especially the Order ID.");
                return false;
            }

            if (comboBoxOrderId.SelectedIndex <= 0)
            {
                ShowWarning("Please map the Order ID to a field in the database table.");
                return false;
            }

            // A column mapped for status, mailpiece, mail class or tracking service also needs its
            // translation codes defined through the matching dialog. An empty code map on
            // odbcProvider.Import fails validation.
            if (comboBoxStatus.SelectedIndex > 0 && odbcProvider.Import.StatusCodes.Count == 0)
            {
                ShowWarning("Please create mapping codes for Order Status by clicking on the Status button.");
                return false;
            }

            if (comboBoxMailPiece.SelectedIndex > 0 && odbcProvider.Import.MailpieceCodes.Count == 0)
            {
                ShowWarning("Please create mapping codes for the Mailpiece by clicking on the Mailpiece button.");
                return false;
            }

            if (comboBoxMailClass.SelectedIndex > 0 && odbcProvider.Import.MailClassCodes.Count == 0)
            {
                ShowWarning("Please create mapping codes for the Mail Class by clicking on the Mail Class button.");
                return false;
            }

            if (comboBoxTrackingService.SelectedIndex > 0 && odbcProvider.Import.TrackingServiceCodes.Count == 0)
            {
                ShowWarning("Please create mapping codes for the Tracking Services by clicking on the Tracking Serv. button.");
                return false;
            }

            // Order Date is required only when activating a profile in edit mode; the new-profile
            // flow accepts it unmapped.
            if (Operation == WizardOperation.OdbcEditProfile_ActivateProfile && comboBoxOrderDate.SelectedIndex <= 0)
            {
                ShowWarning("Please map the Order Date to a field in the database table.");
                return false;
            }

            return true;
        }

        private void buttonAutoMatch_Click(object sender, EventArgs e)
        {
            // Guards against a click with no table chosen by disabling the button again.
            if (comboBoxDbTables.SelectedIndex < 0)
            {
                buttonAutoMatch.Enabled = false;
                return;
            }

            // The confirmation dialog appears only when PerformAutoMatch returns true, which
            // includes a table with no columns. After duplicate column names, PerformAutoMatch has
            // already shown its own warning.
            if (PerformAutoMatch())
            {
                autoMatchDone = new AutoMatchingDone(WizardPaneId.OdbcAutoMatchingDone, LooseProfile, Operation);
                autoMatchDone.ShowDialog();
                autoMatchDone.Dispose();
            }
        }

        /// <summary>
        /// Opens the mailpiece code dialog modally on LooseProfile and Operation. IsValid later
        /// requires odbcProvider.Import.MailpieceCodes to be non-empty if a mailpiece column is
        /// mapped.
        /// </summary>
        private void buttonMailPiece_Click(object sender, EventArgs e)
        {
            defineMailPieceCodes = new MailPieceCodes(WizardPaneId.OdbcMailpieceCodes, LooseProfile, Operation);
            defineMailPieceCodes.ShowDialog();
            defineMailPieceCodes.Dispose();
        }

        private void buttonMailClass_Click(object sender, EventArgs e)
        {
            defineMailClassCodes = new MailClassCodes(WizardPaneId.OdbcMailClassCodes, LooseProfile, Operation);
            defineMailClassCodes.ShowDialog();
            defineMailClassCodes.Dispose();
        }

        private void buttonTrackingServices_Click(object sender, EventArgs e)
        {
            defineTrackingCodes = new TrackingCodesPane(WizardPaneId.OdbcTrackingCodes, LooseProfile, Operation);
            defineTrackingCodes.ShowDialog();
            defineTrackingCodes.Dispose();
        }

        /// <summary>
        /// Weight unit dialog; unlike the code dialogs, IsValid has no check tied to it.
        /// </summary>
        private void buttonWeight_Click(object sender, EventArgs e)
        {
            defineWeightUnit = new DefineWeightUnit(WizardPaneId.OdbcWeightUnit, LooseProfile, Operation);
            defineWeightUnit.ShowDialog();
            defineWeightUnit.Dispose();
        }

        /// <summary>
        /// Refills every mapping combo for the newly chosen table, which discards any mappings made
        /// against the previous one.
        /// </summary>
        private void comboBoxDbTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadComboBoxesData();
            if (comboBoxDbTables.Text.Length > 0)
            {
                buttonAutoMatch.Enabled = true;
            }
        }

        /// <summary>
        /// Raised both when this button is checked and when checking radioButtonSeparateFields
        /// unchecks it, so the flag follows the pair either way.
        /// </summary>
        private void radioButtonFullAddress_CheckedChanged(object sender, EventArgs e)
        {
            odbcProvider.Import.UseFullAddress = radioButtonFullAddress.Checked;
            ToggleReturnAddressControls(radioButtonFullAddress.Checked);
        }

        /// <summary>
        /// Same pairing for the recipient name: checking radioButtonFirstName unchecks this button
        /// and runs this handler.
        /// </summary>
        private void radioButtonFullName_CheckedChanged(object sender, EventArgs e)
        {
            odbcProvider.Import.UseFullName = radioButtonFullName.Checked;
            ToggleFullnameControls(radioButtonFullName.Checked);
        }

        /// <summary>
        /// Writes the pane's working state into the target profile: the data source, the two mode
        /// flags, the table name, a FieldMap rebuilt from the combos, and the four code maps.
        /// </summary>
        public override void SaveToProfile(TalveVo.Profiles.Profile profile)
        {
            OdbcProvider profileProvider = (profile.Provider as OdbcProvider);
            profileProvider.Import.DataSource = (OdbcDataSource)odbcProvider.Import.DataSource.Clone();

            profileProvider.Import.UseFullAddress = odbcProvider.Import.UseFullAddress;
            profileProvider.Import.UseFullName = odbcProvider.Import.UseFullName;

            // Set after the data source is replaced, so the combo's current text overrides
            // whatever table name the assigned data source carried.
            profileProvider.Import.DataSource.TableName = comboBoxDbTables.Text.Trim();

            // Only combos with a real column (index > 0) are written, keyed by field id with the
            // column name as the value. Combos reset by the name and address mode toggles sit at
            // -1 and are left out.
            profileProvider.Import.FieldMap.Clear();
            ComboBox cboTemp = null;
            foreach (TabGroupDetail tgd in tabGroupDetails.Values)
            {
                foreach (OdbcFieldId fieldId in tgd.ComboBoxNames.Keys)
                {
                    cboTemp = tgd.ComboBoxNames[fieldId];
                    if (cboTemp.SelectedIndex > 0)
                    {
                        profileProvider.Import.FieldMap.Add(fieldId, cboTemp.Text);
                    }
                }
            }

            SaveCodesFromTo(odbcProvider.Import.MailpieceCodes, ref profileProvider.Import.MailpieceCodes);
            SaveCodesFromTo(odbcProvider.Import.MailClassCodes, ref profileProvider.Import.MailClassCodes);
            SaveCodesFromTo(odbcProvider.Import.TrackingServiceCodes, ref profileProvider.Import.TrackingServiceCodes);
            SaveCodesFromTo(odbcProvider.Import.StatusCodes, ref profileProvider.Import.StatusCodes);
        }

        /// <summary>
        /// Copies each key/value pair of from into a fresh StringMap, clears the object that to
        /// referred to, then points the caller's field at the new map through ref. Building temp
        /// before the clear keeps the copy intact even when from and to are the same instance.
        /// </summary>
        private void SaveCodesFromTo(StringMap from, ref StringMap to)
        {
            StringMap temp = new StringMap();
            foreach (string key in from.Keys)
            {
                temp.Add(key, from[key]);
            }
            to.Clear();
            to = temp;
        }

        /// <summary>
        /// Import-side operations read tables from the import connection and postback-side ones
        /// from the postback connection; GetTableNames(true) fills TableNames before the combo is
        /// reloaded. Clearing the items and text leaves no table selected until ShowProfileData
        /// picks one.
        /// </summary>
        private void GetDataSourceInfo()
        {
            switch (Operation)
            {
                case WizardOperation.OdbcNewProfile:
                case WizardOperation.OdbcEditProfile_ActivateProfile:
                case WizardOperation.OdbcEditProfile_DataOriginMapping:
                    dataSourceInfo = new DataSourceInfo(odbcProvider.Import.DataSource.ConnectionString);
                    dataSourceInfo.GetTableNames( true);
                    break;

                case WizardOperation.OdbcNewProfile_PostbackDataSource:
                case WizardOperation.OdbcEditProfile_DataPostbackMapping:
                    dataSourceInfo = new DataSourceInfo(odbcProvider.Postback.DataSource.ConnectionString);
                    dataSourceInfo.GetTableNames( true);
                    break;
            }

            comboBoxDbTables.Items.Clear();
            comboBoxDbTables.Text = "";
            comboBoxDbTables.Items.AddRange(dataSourceInfo.TableNames.ToArray());
        }

        /// <summary>
        /// Tabs are matched by reference to the designer's pages, and any page that is neither
        /// Package nor Recipient receives the return-address fields. DbTableName starts as the
        /// combo text, which is empty right after GetDataSourceInfo, so the first table selection
        /// always counts as a change. Each OdbcFieldId is registered on exactly one tab and must
        /// also have a suggestLists entry for PerformAutoMatch.
        /// </summary>
        private void SetupTabGroupDetails()
        {
            // set up only once, this pane may be populated again
            if (tabGroupDetails.Count > 0) return;
            
            TabGroupDetail tempTabGroupDetail = null;
            for(int n=0; n<tabControlMapping.TabPages.Count; n++)
            {
                tempTabGroupDetail = new TabGroupDetail();
                tempTabGroupDetail.DbTableName = comboBoxDbTables.Text.Trim();
                tempTabGroupDetail.Tab = tabControlMapping.TabPages[n];
                
                if(tempTabGroupDetail.Tab == tabPagePackage)
                {
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.OrderId, this.comboBoxOrderId);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.OrderDate, this.comboBoxOrderDate);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.Status, this.comboBoxStatus);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.Mailpiece, this.comboBoxMailPiece);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.MailClass, this.comboBoxMailClass);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.TrackingService, this.comboBoxTrackingService);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.PackageValue, this.comboBoxPackageValue);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.Weight, this.comboBoxWeight);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.Length, this.comboBoxLength);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.Width, this.comboBoxWidth);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.Height, this.comboBoxHeight);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.PrintedMessage, this.comboBoxPrintMessage);
                }
                else if(tempTabGroupDetail.Tab == tabPageRecipient)
                {
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.RecipientFullName, this.comboBoxFullName);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.RecipientFirstName, this.comboBoxFirstName);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.RecipientLastName, this.comboBoxLastName);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.RecipientCompany, this.comboBoxCompany);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.RecipientAddress1, this.comboBoxAddress1);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.RecipientAddress2, this.comboBoxAddress2);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.RecipientCity, this.comboBoxCity);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.RecipientState, this.comboBoxState);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.RecipientZip, this.comboBoxZIP);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.RecipientCountry, this.comboBoxCountry);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.RecipientEmail, this.comboBoxEmail);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.RecipientPhone, this.comboBoxPhone);
                }
                else
                {
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.ReturnAddressFreeForm, this.comboBoxRAFullAddress);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.ReturnAddressName, this.comboBoxRAName);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.ReturnAddressCompany, this.comboBoxRACompany);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.ReturnAddressLine1, this.comboBoxRAAddress1);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.ReturnAddressLine2, this.comboBoxRAAddress2);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.ReturnAddressCity, this.comboBoxRACity);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.ReturnAddressState, this.comboBoxRAState);
                    tempTabGroupDetail.ComboBoxNames.Add(OdbcFieldId.ReturnAddressZip, this.comboBoxRAZip);
                }

                // Keys are the designer Names. PerformAutoMatch compares against the literal
                // strings "tabPageRecipient" and "tabPageReturnAddress", so renaming a page stops
                // those branches from running.
                tabGroupDetails.Add(tabControlMapping.TabPages[n].Name, tempTabGroupDetail);
            }
        }

        /// <summary>
        /// Does nothing when no table is chosen or when the selected tab's DbTableName already
        /// equals the table. Otherwise it records the new table on odbcProvider.Import.DataSource
        /// and on every tab group, keeping all groups in step.
        /// </summary>
        private void LoadComboBoxesData()
        {
            string newTableName = comboBoxDbTables.Text.Trim();
            if (newTableName.Length == 0) return;
            TabGroupDetail tgd = tabGroupDetails[tabControlMapping.SelectedTab.Name];
            if (tgd.DbTableName == newTableName) return;
            
            tgd.DbTableName = newTableName;
            
            odbcProvider.Import.DataSource.TableName = newTableName;

            List<string> tableColumnNames = new List<string>();
            tableColumnNames.AddRange(dataSourceInfo.TableColumns(newTableName));

            if (tableColumnNames != null && tableColumnNames.Count > 0)
            {
                tableColumnNames.Insert(0, "<none>");
                string[] fieldNames = tableColumnNames.ToArray();

                foreach (TabGroupDetail groupDetail in tabGroupDetails.Values)
                {
                    groupDetail.DbTableName = newTableName;
                    foreach (ComboBox cBox in groupDetail.ComboBoxNames.Values)
                    {
                        cBox.Text = "";
                        cBox.Items.Clear();
                        cBox.Items.AddRange(fieldNames);
                    }
                }
            }
        }

        /// <summary>
        /// Lowercase keywords per field, tried in array order; PerformAutoMatch accepts the first
        /// keyword found as a substring of a normalized column name. For PackageValue,
        /// "orderamount" is tried before "value". Substring matching crosses tabs: a column
        /// normalized to "returnaddress1" contains "address1", so it can be chosen for
        /// RecipientAddress1 as well as ReturnAddressLine1.
        /// </summary>
        private Dictionary<OdbcFieldId, string[]> suggestLists = new Dictionary<OdbcFieldId, string[]>()
        { {OdbcFieldId.OrderId, new string[] {"orderid", "ordernumber", "ordernum"}},
          {OdbcFieldId.OrderDate, new string[] {"orderdate"}},
          {OdbcFieldId.Status, new string[] {"orderstatus", "status"}},
          {OdbcFieldId.Mailpiece, new string[] {"mailpiece"}},
          {OdbcFieldId.MailClass, new string[] {"mailclass"}},
          {OdbcFieldId.TrackingService, new string[] {"trackingservice", "tracking"}},
          {OdbcFieldId.PackageValue, new string[] {"orderamount", "packagevalue", "ordertotal", "total", "amount", "value"}},
          {OdbcFieldId.Weight, new string[] {"weight"}},
          {OdbcFieldId.Length, new string[] {"length"}},
          {OdbcFieldId.Width, new string[] {"width"}},
          {OdbcFieldId.Height, new string[] {"height"}},
          {OdbcFieldId.PrintedMessage, new string[] {"message"}},
          {OdbcFieldId.RecipientFullName, new string[] {"fullname"}},
          {OdbcFieldId.RecipientFirstName, new string[] {"firstname"}},
          {OdbcFieldId.RecipientLastName, new string[] {"lastname"}},
          {OdbcFieldId.RecipientCompany, new string[] {"company"}},
          {OdbcFieldId.RecipientAddress1, new string[] {"address1", "address"}},
          {OdbcFieldId.RecipientAddress2, new string[] {"address2"}},
          {OdbcFieldId.RecipientCity, new string[] {"city"}},
          {OdbcFieldId.RecipientState, new string[] {"state"}},
          {OdbcFieldId.RecipientZip, new string[] {"zipcode", "zip", "postalcode"}},
          {OdbcFieldId.RecipientCountry, new string[] {"country"}},
          {OdbcFieldId.RecipientEmail, new string[] {"email"}},
          {OdbcFieldId.RecipientPhone, new string[] {"phone"}},

          {OdbcFieldId.ReturnAddressFreeForm, new string[] {"returnaddressfulladdress", "returnfulladdress"}},
          {OdbcFieldId.ReturnAddressName, new string[] {"returnaddressname", "returnname"}},
          {OdbcFieldId.ReturnAddressCompany, new string[] {"returnaddresscompany", "returncompany"}},
          {OdbcFieldId.ReturnAddressLine1, new string[] {"returnaddress1", "returnaddress"}},
          {OdbcFieldId.ReturnAddressLine2, new string[] {"returnaddress2"}},
          {OdbcFieldId.ReturnAddressCity, new string[] {"returnaddresscity", "returncity"}},
          {OdbcFieldId.ReturnAddressState, new string[] {"returnaddressstate", "returnstate"}},
          {OdbcFieldId.ReturnAddressZip, new string[] {"returnaddresszipcode", "returnaddresszip", "returnaddresspostalcode", "returnzipcode", "returnzip", "returnpostalcode"}},
        };

        /// <summary>
        /// Works in three stages: normalize every column name, map each field to a column whose
        /// normalized name contains one of its keywords, then pick the name and return-address
        /// modes from what matched. Returns false only after warning about duplicate column names;
        /// a table with no columns returns true with nothing changed.
        /// </summary>
        public bool PerformAutoMatch()
        {
            bool success = true;
            Dictionary<string, string> fieldNamesDictionary = new Dictionary<string, string>();
            string strTableName = comboBoxDbTables.Text.Trim();
            List<string> columnNames = dataSourceInfo.TableColumns(strTableName);
            if (columnNames.Count == 0) return success;
            // Each match of \b\w*\b is a run of word characters, possibly empty, so joining all
            // matches drops spaces and punctuation; underscores count as word characters and are
            // stripped afterwards. For example, "Ship Zip-Code" lowercases to "ship zip-code",
            // matches "ship", "zip" and "code" plus empty matches, and yields "shipzipcode";
            // "Order_ID" yields "orderid".
            string pattern = @"\b\w*\b";
            foreach (string col in columnNames)
            {
                Match m = Regex.Match(col.ToLower(), pattern, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Compiled);
                if (m.Success) 
                { 
                    StringBuilder str = new StringBuilder();
                    while (m.Success)
                    {
                        foreach (System.Text.RegularExpressions.Capture c in m.Captures)
                        {
                            str.Append(c.Value);
                        }
                        m = m.NextMatch();
                    }

                    // Keys are the raw column names under the default case-sensitive comparer, so
                    // only exact repeats count as duplicates. The first one aborts the whole
                    // auto-match before any combo is changed.
                    if (!fieldNamesDictionary.ContainsKey(col))
                    {
                        fieldNamesDictionary.Add(col, str.ToString().Replace("_", ""));
                    }
                    else
                    {
                        success = false;
                        string message = "Two or more columns in your database table have the\r\nsame name. Auto-match will not work in this case.";
                        MessageBox.Show(message, "Duplicate Columns", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return success;
                    }
                }
            }

            foreach (string key in tabGroupDetails.Keys)
            {
                foreach (OdbcFieldId fieldId in tabGroupDetails[key].ComboBoxNames.Keys)
                {
                    string[] comparers = suggestLists[fieldId];

                    foreach (string comparer in comparers)
                    {
                        // stop carries the inner break out of the keyword loop, so once a column
                        // is chosen no later keyword for this field is tried. Columns are scanned
                        // in the dictionary's enumeration order, and a field with no hit keeps its
                        // current selection.
                        bool stop = false;
                        foreach (string fieldName in fieldNamesDictionary.Keys)
                        {
                            if (fieldNamesDictionary[fieldName].IndexOf(comparer) >= 0)
                            {
                                ComboBox mappingControl = tabGroupDetails[key].ComboBoxNames[fieldId];
                                // FindString selects the first item that begins with the column
                                // name, ignoring case, rather than requiring an exact match.
                                mappingControl.SelectedIndex = mappingControl.FindString(fieldName);
                                stop = true;
                                break;
                            }
                        }

                        if (stop) break;
                    }
                }

                // First and last name win if either was matched; otherwise full-name mode is
                // chosen even when no full-name column matched. Checking a radio button runs the
                // CheckedChanged path, which also updates odbcProvider.Import and the enabled
                // state of the combos.
                if (key == "tabPageRecipient")
                {
                    if (comboBoxFirstName.SelectedIndex > 0 || comboBoxLastName.SelectedIndex > 0)
                    {
                        radioButtonFirstName.Checked = true;
                        comboBoxFullName.SelectedIndex = -1;
                    }
                    else
                    {
                        radioButtonFullName.Checked = true;
                        comboBoxFirstName.SelectedIndex = -1;
                        comboBoxLastName.SelectedIndex = -1;
                    }
                }

                // A matched free-form return address takes precedence and clears the
                // separate-field matches; otherwise separate-field mode is used and the free-form
                // combo is cleared.
                if (key == "tabPageReturnAddress")
                {
                    if (comboBoxRAFullAddress.SelectedIndex > 0)
                    {
                        radioButtonFullAddress.Checked = true;
                        comboBoxRAName.SelectedIndex = -1;
                        comboBoxRACompany.SelectedIndex = -1;
                        comboBoxRAAddress1.SelectedIndex = -1;
                        comboBoxRAAddress2.SelectedIndex = -1;
                        comboBoxRACity.SelectedIndex = -1;
                        comboBoxRAState.SelectedIndex = -1;
                        comboBoxRAZip.SelectedIndex = -1;
                    }
                    else
                    {
                        radioButtonSeparateFields.Checked = true;
                        comboBoxRAFullAddress.SelectedIndex = -1;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Enables one mode's combos and disables the other's, then resets the inactive ones to -1.
        /// SaveToProfile writes only indices above 0, so those fields stay out of FieldMap.
        /// </summary>
        private void ToggleReturnAddressControls(bool fullAddress)
        {
            comboBoxRAFullAddress.Enabled = fullAddress;
            comboBoxRAName.Enabled = !fullAddress;
            comboBoxRACompany.Enabled = !fullAddress;
            comboBoxRAAddress1.Enabled = !fullAddress;
            comboBoxRAAddress2.Enabled = !fullAddress;
            comboBoxRACity.Enabled = !fullAddress;
            comboBoxRAState.Enabled = !fullAddress;
            comboBoxRAZip.Enabled = !fullAddress;

            if (fullAddress)
            {
                comboBoxRAName.SelectedIndex = -1;
                comboBoxRACompany.SelectedIndex = -1;
                comboBoxRAAddress1.SelectedIndex = -1;
                comboBoxRAAddress2.SelectedIndex = -1;
                comboBoxRACity.SelectedIndex = -1;
                comboBoxRAState.SelectedIndex = -1;
                comboBoxRAZip.SelectedIndex = -1;
            }
            else
            {
                comboBoxRAFullAddress.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Same rule for the recipient name: either the full-name combo or the first/last pair is
        /// active, and the other side is reset to -1.
        /// </summary>
        private void ToggleFullnameControls(bool fullName)
        {
            comboBoxFullName.Enabled = fullName;
            comboBoxFirstName.Enabled = !fullName;
            comboBoxLastName.Enabled = !fullName;
            if (fullName)
            {
                comboBoxFirstName.SelectedIndex = -1;
                comboBoxLastName.SelectedIndex = -1;
            }
            else
            {
                comboBoxFullName.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Opens the order-ID options dialog with this pane's FormId, LooseProfile and Operation,
        /// and disposes it once it closes.
        /// </summary>
        private void buttonOrderIdOptions_Click(object sender, EventArgs e)
        {
            OrderIdOptions orderIdOptions = new OrderIdOptions(FormId, LooseProfile, Operation);
            orderIdOptions.ShowDialog();
            orderIdOptions.Dispose();
        }

        /// <summary>
        /// IsValid requires odbcProvider.Import.StatusCodes to be non-empty whenever comboBoxStatus
        /// maps a column.
        /// </summary>
        private void buttonStatus_Click(object sender, EventArgs e)
        {
            defineStatusCodes = new StatusCodesPane(WizardPaneId.OdbcMailpieceCodes, LooseProfile, Operation);
            defineStatusCodes.ShowDialog();
            defineStatusCodes.Dispose();
        }

        private void linkLabelRecommended_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Shows the help topic for batch-recommended fields; the HelpId value is cast to the
            // int the help call takes.
            SmuiApi.DisplayHelp((int)HelpId.Pro_Shipper_Wiz_Recommended_for_Batch);
        }

        /// <summary>
        /// Releases the designer components container when disposing, then lets the base pane clean
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three tab pages and their controls; panel1 and textBoxWarning come from the
        /// base pane. All mapping combos use DropDownList, so their Text is either empty or one of
        /// the loaded items, which SaveToProfile relies on when storing column names.
        /// radioButtonFullName and radioButtonFullAddress start checked and are the only radio
        /// buttons with CheckedChanged handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MapFields));
            this.tabControlMapping = new TabControl();
            this.tabPagePackage = new TabPage();
            this.linkLabelRecommended = new LinkLabel();
            this.buttonStatus = new Button();
            this.buttonOrderIdOptions = new Button();
            this.comboBoxStatus = new ComboBox();
            this.label9 = new Label();
            this.label20 = new Label();
            this.comboBoxOrderDate = new ComboBox();
            this.label3 = new Label();
            this.buttonWeight = new Button();
            this.buttonTrackingServices = new Button();
            this.buttonMailClass = new Button();
            this.buttonMailPiece = new Button();
            this.comboBoxPrintMessage = new ComboBox();
            this.comboBoxHeight = new ComboBox();
            this.comboBoxWidth = new ComboBox();
            this.comboBoxLength = new ComboBox();
            this.comboBoxWeight = new ComboBox();
            this.comboBoxPackageValue = new ComboBox();
            this.comboBoxTrackingService = new ComboBox();
            this.comboBoxMailClass = new ComboBox();
            this.comboBoxMailPiece = new ComboBox();
            this.label8 = new Label();
            this.label7 = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.label2 = new Label();
            this.comboBoxOrderId = new ComboBox();
            this.tabPageRecipient = new TabPage();
            this.radioButtonFullName = new RadioButton();
            this.comboBoxFullName = new ComboBox();
            this.radioButtonFirstName = new RadioButton();
            this.pictureBox1 = new PictureBox();
            this.checkBoxPhone = new CheckBox();
            this.comboBoxPhone = new ComboBox();
            this.comboBoxEmail = new ComboBox();
            this.comboBoxCountry = new ComboBox();
            this.comboBoxZIP = new ComboBox();
            this.comboBoxState = new ComboBox();
            this.comboBoxCity = new ComboBox();
            this.comboBoxAddress2 = new ComboBox();
            this.comboBoxAddress1 = new ComboBox();
            this.comboBoxCompany = new ComboBox();
            this.comboBoxLastName = new ComboBox();
            this.comboBoxFirstName = new ComboBox();
            this.label19 = new Label();
            this.label18 = new Label();
            this.label17 = new Label();
            this.label16 = new Label();
            this.label15 = new Label();
            this.label14 = new Label();
            this.label13 = new Label();
            this.label12 = new Label();
            this.label11 = new Label();
            this.label10 = new Label();
            this.tabPageReturnAddress = new TabPage();
            this.radioButtonSeparateFields = new RadioButton();
            this.radioButtonFullAddress = new RadioButton();
            this.comboBoxRAFullAddress = new ComboBox();
            this.comboBoxRAZip = new ComboBox();
            this.comboBoxRAState = new ComboBox();
            this.comboBoxRACity = new ComboBox();
            this.comboBoxRAAddress2 = new ComboBox();
            this.comboBoxRAAddress1 = new ComboBox();
            this.comboBoxRACompany = new ComboBox();
            this.comboBoxRAName = new ComboBox();
            this.label21 = new Label();
            this.label22 = new Label();
            this.label23 = new Label();
            this.label24 = new Label();
            this.label25 = new Label();
            this.label26 = new Label();
            this.label27 = new Label();
            this.buttonAutoMatch = new Button();
            this.comboBoxDbTables = new ComboBox();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.panel1.SuspendLayout();
            this.tabControlMapping.SuspendLayout();
            this.tabPagePackage.SuspendLayout();
            this.tabPageRecipient.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPageReturnAddress.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControlMapping);
            this.panel1.Controls.Add(this.buttonAutoMatch);
            this.panel1.Controls.Add(this.comboBoxDbTables);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Size = new Size(450, 551);
            this.panel1.Controls.SetChildIndex(this.textBoxWarning, 0);
            this.panel1.Controls.SetChildIndex(this.textBox1, 0);
            this.panel1.Controls.SetChildIndex(this.label1, 0);
            this.panel1.Controls.SetChildIndex(this.comboBoxDbTables, 0);
            this.panel1.Controls.SetChildIndex(this.buttonAutoMatch, 0);
            this.panel1.Controls.SetChildIndex(this.tabControlMapping, 0);
            // 
            // textBoxWarning
            // 
            this.textBoxWarning.Location = new Point(0, 506);
            this.textBoxWarning.Size = new Size(450, 45);
            // 
            // tabControlMapping
            // 
            this.tabControlMapping.Controls.Add(this.tabPagePackage);
            this.tabControlMapping.Controls.Add(this.tabPageRecipient);
            this.tabControlMapping.Controls.Add(this.tabPageReturnAddress);
            this.tabControlMapping.Location = new Point(6, 98);
            this.tabControlMapping.Name = "tabControlMapping";
            this.tabControlMapping.SelectedIndex = 0;
            this.tabControlMapping.Size = new Size(432, 388);
            this.tabControlMapping.TabIndex = 4;
            this.tabControlMapping.Tag = "";
            // 
            // tabPagePackage
            // 
            this.tabPagePackage.Controls.Add(this.linkLabelRecommended);
            this.tabPagePackage.Controls.Add(this.buttonStatus);
            this.tabPagePackage.Controls.Add(this.buttonOrderIdOptions);
            this.tabPagePackage.Controls.Add(this.comboBoxStatus);
            this.tabPagePackage.Controls.Add(this.label9);
            this.tabPagePackage.Controls.Add(this.label20);
            this.tabPagePackage.Controls.Add(this.comboBoxOrderDate);
            this.tabPagePackage.Controls.Add(this.label3);
            this.tabPagePackage.Controls.Add(this.buttonWeight);
            this.tabPagePackage.Controls.Add(this.buttonTrackingServices);
            this.tabPagePackage.Controls.Add(this.buttonMailClass);
            this.tabPagePackage.Controls.Add(this.buttonMailPiece);
            this.tabPagePackage.Controls.Add(this.comboBoxPrintMessage);
            this.tabPagePackage.Controls.Add(this.comboBoxHeight);
            this.tabPagePackage.Controls.Add(this.comboBoxWidth);
            this.tabPagePackage.Controls.Add(this.comboBoxLength);
            this.tabPagePackage.Controls.Add(this.comboBoxWeight);
            this.tabPagePackage.Controls.Add(this.comboBoxPackageValue);
            this.tabPagePackage.Controls.Add(this.comboBoxTrackingService);
            this.tabPagePackage.Controls.Add(this.comboBoxMailClass);
            this.tabPagePackage.Controls.Add(this.comboBoxMailPiece);
            this.tabPagePackage.Controls.Add(this.label8);
            this.tabPagePackage.Controls.Add(this.label7);
            this.tabPagePackage.Controls.Add(this.label6);
            this.tabPagePackage.Controls.Add(this.label5);
            this.tabPagePackage.Controls.Add(this.label4);
            this.tabPagePackage.Controls.Add(this.label2);
            this.tabPagePackage.Controls.Add(this.comboBoxOrderId);
            this.tabPagePackage.Location = new Point(4, 22);
            this.tabPagePackage.Name = "tabPagePackage";
            this.tabPagePackage.Padding = new Padding(3);
            this.tabPagePackage.Size = new Size(424, 362);
            this.tabPagePackage.TabIndex = 0;
            this.tabPagePackage.Text = "Package";
            this.tabPagePackage.UseVisualStyleBackColor = true;
            // 
            // linkLabelRecommended
            // 
            this.linkLabelRecommended.AutoSize = true;
            this.linkLabelRecommended.Location = new Point(288, 70);
            this.linkLabelRecommended.Name = "linkLabelRecommended";
            this.linkLabelRecommended.Size = new Size(131, 13);
            this.linkLabelRecommended.TabIndex = 32;
            this.linkLabelRecommended.TabStop = true;
            this.linkLabelRecommended.Text = "(Recommended for Batch)";
            this.linkLabelRecommended.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelRecommended_LinkClicked);
            // 
            // buttonOrderIdOptions
            // 
            this.buttonOrderIdOptions.Location = new Point(350, 15);
            this.buttonOrderIdOptions.Name = "buttonOrderIdOptions";
            this.buttonOrderIdOptions.Size = new Size(70, 23);
            this.buttonOrderIdOptions.Text = "Options...";
            this.buttonOrderIdOptions.UseVisualStyleBackColor = true;
            this.buttonOrderIdOptions.Click += new EventHandler(this.buttonOrderIdOptions_Click);
            // 
            // buttonStatus
            // 
            this.buttonStatus.Location = new Point(24, 65);
            this.buttonStatus.Name = "buttonStatus";
            this.buttonStatus.Size = new Size(94, 23);
            this.buttonStatus.TabIndex = 29;
            this.buttonStatus.Text = "Status";
            this.buttonStatus.UseVisualStyleBackColor = true;
            this.buttonStatus.Click += new EventHandler(this.buttonStatus_Click);
            // 
            // comboBoxStatus
            // 
            this.comboBoxStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxStatus.FormattingEnabled = true;
            this.comboBoxStatus.Location = new Point(124, 67);
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.comboBoxStatus.Size = new Size(160, 21);
            this.comboBoxStatus.TabIndex = 30;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = Color.DarkBlue;
            this.label9.Location = new Point(47, 45);
            this.label9.Name = "label9";
            this.label9.Size = new Size(73, 13);
            this.label9.TabIndex = 28;
            this.label9.Text = "Order Date:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(288, 45);
            this.label20.Name = "label20";
            this.label20.Size = new Size(102, 13);
            this.label20.TabIndex = 26;
            this.label20.Text = "(Required for Batch)";
            // 
            // comboBoxOrderDate
            // 
            this.comboBoxOrderDate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxOrderDate.DropDownWidth = 160;
            this.comboBoxOrderDate.FormattingEnabled = true;
            this.comboBoxOrderDate.Location = new Point(124, 42);
            this.comboBoxOrderDate.Name = "comboBoxOrderDate";
            this.comboBoxOrderDate.Size = new Size(160, 21);
            this.comboBoxOrderDate.TabIndex = 27;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = Color.DarkBlue;
            this.label3.Location = new Point(61, 20);
            this.label3.Name = "label3";
            this.label3.Size = new Size(59, 13);
            this.label3.TabIndex = 25;
            this.label3.Text = "Order ID:";
            // 
            // buttonWeight
            // 
            this.buttonWeight.Location = new Point(24, 190);
            this.buttonWeight.Name = "buttonWeight";
            this.buttonWeight.Size = new Size(94, 23);
            this.buttonWeight.TabIndex = 15;
            this.buttonWeight.Text = "Weight";
            this.buttonWeight.UseVisualStyleBackColor = true;
            this.buttonWeight.Click += new EventHandler(this.buttonWeight_Click);
            // 
            // buttonTrackingServices
            // 
            this.buttonTrackingServices.Location = new Point(24, 140);
            this.buttonTrackingServices.Name = "buttonTrackingServices";
            this.buttonTrackingServices.Size = new Size(94, 23);
            this.buttonTrackingServices.TabIndex = 11;
            this.buttonTrackingServices.Text = "Tracking Serv.";
            this.buttonTrackingServices.UseVisualStyleBackColor = true;
            this.buttonTrackingServices.Click += new EventHandler(this.buttonTrackingServices_Click);
            // 
            // buttonMailClass
            // 
            this.buttonMailClass.Location = new Point(24, 115);
            this.buttonMailClass.Name = "buttonMailClass";
            this.buttonMailClass.Size = new Size(94, 23);
            this.buttonMailClass.TabIndex = 9;
            this.buttonMailClass.Text = "Mail Class";
            this.buttonMailClass.UseVisualStyleBackColor = true;
            this.buttonMailClass.Click += new EventHandler(this.buttonMailClass_Click);
            // 
            // buttonMailPiece
            // 
            this.buttonMailPiece.Location = new Point(24, 90);
            this.buttonMailPiece.Name = "buttonMailPiece";
            this.buttonMailPiece.Size = new Size(94, 23);
            this.buttonMailPiece.TabIndex = 7;
            this.buttonMailPiece.Text = "Mailpiece";
            this.buttonMailPiece.UseVisualStyleBackColor = true;
            this.buttonMailPiece.Click += new EventHandler(this.buttonMailPiece_Click);
            // 
            // comboBoxPrintMessage
            // 
            this.comboBoxPrintMessage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPrintMessage.FormattingEnabled = true;
            this.comboBoxPrintMessage.Location = new Point(124, 292);
            this.comboBoxPrintMessage.Name = "comboBoxPrintMessage";
            this.comboBoxPrintMessage.Size = new Size(160, 21);
            this.comboBoxPrintMessage.TabIndex = 24;
            // 
            // comboBoxHeight
            // 
            this.comboBoxHeight.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxHeight.FormattingEnabled = true;
            this.comboBoxHeight.Location = new Point(124, 267);
            this.comboBoxHeight.Name = "comboBoxHeight";
            this.comboBoxHeight.Size = new Size(160, 21);
            this.comboBoxHeight.TabIndex = 22;
            // 
            // comboBoxWidth
            // 
            this.comboBoxWidth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxWidth.FormattingEnabled = true;
            this.comboBoxWidth.Location = new Point(124, 242);
            this.comboBoxWidth.Name = "comboBoxWidth";
            this.comboBoxWidth.Size = new Size(160, 21);
            this.comboBoxWidth.TabIndex = 20;
            // 
            // comboBoxLength
            // 
            this.comboBoxLength.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLength.FormattingEnabled = true;
            this.comboBoxLength.Location = new Point(124, 217);
            this.comboBoxLength.Name = "comboBoxLength";
            this.comboBoxLength.Size = new Size(160, 21);
            this.comboBoxLength.TabIndex = 18;
            // 
            // comboBoxWeight
            // 
            this.comboBoxWeight.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxWeight.FormattingEnabled = true;
            this.comboBoxWeight.Location = new Point(124, 192);
            this.comboBoxWeight.Name = "comboBoxWeight";
            this.comboBoxWeight.Size = new Size(160, 21);
            this.comboBoxWeight.TabIndex = 16;
            // 
            // comboBoxPackageValue
            // 
            this.comboBoxPackageValue.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPackageValue.FormattingEnabled = true;
            this.comboBoxPackageValue.Location = new Point(124, 167);
            this.comboBoxPackageValue.Name = "comboBoxPackageValue";
            this.comboBoxPackageValue.Size = new Size(160, 21);
            this.comboBoxPackageValue.TabIndex = 14;
            // 
            // comboBoxTrackingService
            // 
            this.comboBoxTrackingService.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTrackingService.FormattingEnabled = true;
            this.comboBoxTrackingService.Location = new Point(124, 142);
            this.comboBoxTrackingService.Name = "comboBoxTrackingService";
            this.comboBoxTrackingService.Size = new Size(160, 21);
            this.comboBoxTrackingService.TabIndex = 12;
            // 
            // comboBoxMailClass
            // 
            this.comboBoxMailClass.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMailClass.FormattingEnabled = true;
            this.comboBoxMailClass.Location = new Point(124, 117);
            this.comboBoxMailClass.Name = "comboBoxMailClass";
            this.comboBoxMailClass.Size = new Size(160, 21);
            this.comboBoxMailClass.TabIndex = 10;
            // 
            // comboBoxMailPiece
            // 
            this.comboBoxMailPiece.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMailPiece.FormattingEnabled = true;
            this.comboBoxMailPiece.Location = new Point(124, 92);
            this.comboBoxMailPiece.Name = "comboBoxMailPiece";
            this.comboBoxMailPiece.Size = new Size(160, 21);
            this.comboBoxMailPiece.TabIndex = 8;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = Color.DarkBlue;
            this.label8.Location = new Point(13, 295);
            this.label8.Name = "label8";
            this.label8.Size = new Size(105, 13);
            this.label8.TabIndex = 23;
            this.label8.Text = "Printed Message:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = Color.DarkBlue;
            this.label7.Location = new Point(44, 270);
            this.label7.Name = "label7";
            this.label7.Size = new Size(74, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "Height (in.):";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = Color.DarkBlue;
            this.label6.Location = new Point(48, 245);
            this.label6.Name = "label6";
            this.label6.Size = new Size(70, 13);
            this.label6.TabIndex = 19;
            this.label6.Text = "Width (in.):";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = Color.DarkBlue;
            this.label5.Location = new Point(42, 220);
            this.label5.Name = "label5";
            this.label5.Size = new Size(76, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Length (in.):";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = Color.DarkBlue;
            this.label4.Location = new Point(21, 170);
            this.label4.Name = "label4";
            this.label4.Size = new Size(97, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Package Value:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(288, 20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(56, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "(Required)";
            // 
            // comboBoxOrderId
            // 
            this.comboBoxOrderId.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxOrderId.DropDownWidth = 160;
            this.comboBoxOrderId.FormattingEnabled = true;
            this.comboBoxOrderId.Location = new Point(124, 17);
            this.comboBoxOrderId.Name = "comboBoxOrderId";
            this.comboBoxOrderId.Size = new Size(160, 21);
            this.comboBoxOrderId.TabIndex = 6;
            // 
            // tabPageRecipient
            // 
            this.tabPageRecipient.Controls.Add(this.radioButtonFullName);
            this.tabPageRecipient.Controls.Add(this.comboBoxFullName);
            this.tabPageRecipient.Controls.Add(this.radioButtonFirstName);
            this.tabPageRecipient.Controls.Add(this.pictureBox1);
            this.tabPageRecipient.Controls.Add(this.checkBoxPhone);
            this.tabPageRecipient.Controls.Add(this.comboBoxPhone);
            this.tabPageRecipient.Controls.Add(this.comboBoxEmail);
            this.tabPageRecipient.Controls.Add(this.comboBoxCountry);
            this.tabPageRecipient.Controls.Add(this.comboBoxZIP);
            this.tabPageRecipient.Controls.Add(this.comboBoxState);
            this.tabPageRecipient.Controls.Add(this.comboBoxCity);
            this.tabPageRecipient.Controls.Add(this.comboBoxAddress2);
            this.tabPageRecipient.Controls.Add(this.comboBoxAddress1);
            this.tabPageRecipient.Controls.Add(this.comboBoxCompany);
            this.tabPageRecipient.Controls.Add(this.comboBoxLastName);
            this.tabPageRecipient.Controls.Add(this.comboBoxFirstName);
            this.tabPageRecipient.Controls.Add(this.label19);
            this.tabPageRecipient.Controls.Add(this.label18);
            this.tabPageRecipient.Controls.Add(this.label17);
            this.tabPageRecipient.Controls.Add(this.label16);
            this.tabPageRecipient.Controls.Add(this.label15);
            this.tabPageRecipient.Controls.Add(this.label14);
            this.tabPageRecipient.Controls.Add(this.label13);
            this.tabPageRecipient.Controls.Add(this.label12);
            this.tabPageRecipient.Controls.Add(this.label11);
            this.tabPageRecipient.Controls.Add(this.label10);
            this.tabPageRecipient.Location = new Point(4, 22);
            this.tabPageRecipient.Name = "tabPageRecipient";
            this.tabPageRecipient.Padding = new Padding(3);
            this.tabPageRecipient.Size = new Size(376, 362);
            this.tabPageRecipient.TabIndex = 1;
            this.tabPageRecipient.Text = "Recipient";
            this.tabPageRecipient.UseVisualStyleBackColor = true;
            // 
            // radioButtonFullName
            // 
            this.radioButtonFullName.AutoSize = true;
            this.radioButtonFullName.Checked = true;
            this.radioButtonFullName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonFullName.ForeColor = Color.DarkBlue;
            this.radioButtonFullName.Location = new Point(29, 20);
            this.radioButtonFullName.Name = "radioButtonFullName";
            this.radioButtonFullName.Size = new Size(85, 17);
            this.radioButtonFullName.TabIndex = 5;
            this.radioButtonFullName.TabStop = true;
            this.radioButtonFullName.Text = "Full Name:";
            this.radioButtonFullName.UseVisualStyleBackColor = true;
            this.radioButtonFullName.CheckedChanged += new EventHandler(this.radioButtonFullName_CheckedChanged);
            // 
            // comboBoxFullName
            // 
            this.comboBoxFullName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFullName.FormattingEnabled = true;
            this.comboBoxFullName.Location = new Point(124, 17);
            this.comboBoxFullName.Name = "comboBoxFullName";
            this.comboBoxFullName.Size = new Size(160, 21);
            this.comboBoxFullName.TabIndex = 6;
            // 
            // radioButtonFirstName
            // 
            this.radioButtonFirstName.AutoSize = true;
            this.radioButtonFirstName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonFirstName.ForeColor = Color.DarkBlue;
            this.radioButtonFirstName.Location = new Point(29, 43);
            this.radioButtonFirstName.Name = "radioButtonFirstName";
            this.radioButtonFirstName.Size = new Size(89, 17);
            this.radioButtonFirstName.TabIndex = 7;
            this.radioButtonFirstName.Text = "First Name:";
            this.radioButtonFirstName.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.DarkBlue;
            this.pictureBox1.Location = new Point(34, 95);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(250, 2);
            this.pictureBox1.TabIndex = 41;
            this.pictureBox1.TabStop = false;
            // 
            // checkBoxPhone
            // 
            this.checkBoxPhone.AutoSize = true;
            this.checkBoxPhone.Location = new Point(74, 334);
            this.checkBoxPhone.Name = "checkBoxPhone";
            this.checkBoxPhone.Size = new Size(236, 17);
            this.checkBoxPhone.TabIndex = 29;
            this.checkBoxPhone.Text = "Use my phone number when Phone is empty";
            this.checkBoxPhone.UseVisualStyleBackColor = true;
            // 
            // comboBoxPhone
            // 
            this.comboBoxPhone.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPhone.FormattingEnabled = true;
            this.comboBoxPhone.Location = new Point(124, 306);
            this.comboBoxPhone.Name = "comboBoxPhone";
            this.comboBoxPhone.Size = new Size(160, 21);
            this.comboBoxPhone.TabIndex = 28;
            // 
            // comboBoxEmail
            // 
            this.comboBoxEmail.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEmail.FormattingEnabled = true;
            this.comboBoxEmail.Location = new Point(124, 281);
            this.comboBoxEmail.Name = "comboBoxEmail";
            this.comboBoxEmail.Size = new Size(160, 21);
            this.comboBoxEmail.TabIndex = 26;
            // 
            // comboBoxCountry
            // 
            this.comboBoxCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCountry.FormattingEnabled = true;
            this.comboBoxCountry.Location = new Point(124, 256);
            this.comboBoxCountry.Name = "comboBoxCountry";
            this.comboBoxCountry.Size = new Size(160, 21);
            this.comboBoxCountry.TabIndex = 24;
            // 
            // comboBoxZIP
            // 
            this.comboBoxZIP.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxZIP.FormattingEnabled = true;
            this.comboBoxZIP.Location = new Point(124, 231);
            this.comboBoxZIP.Name = "comboBoxZIP";
            this.comboBoxZIP.Size = new Size(160, 21);
            this.comboBoxZIP.TabIndex = 22;
            // 
            // comboBoxState
            // 
            this.comboBoxState.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxState.FormattingEnabled = true;
            this.comboBoxState.Location = new Point(124, 206);
            this.comboBoxState.Name = "comboBoxState";
            this.comboBoxState.Size = new Size(160, 21);
            this.comboBoxState.TabIndex = 20;
            // 
            // comboBoxCity
            // 
            this.comboBoxCity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCity.FormattingEnabled = true;
            this.comboBoxCity.Location = new Point(124, 181);
            this.comboBoxCity.Name = "comboBoxCity";
            this.comboBoxCity.Size = new Size(160, 21);
            this.comboBoxCity.TabIndex = 18;
            // 
            // comboBoxAddress2
            // 
            this.comboBoxAddress2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAddress2.FormattingEnabled = true;
            this.comboBoxAddress2.Location = new Point(124, 156);
            this.comboBoxAddress2.Name = "comboBoxAddress2";
            this.comboBoxAddress2.Size = new Size(160, 21);
            this.comboBoxAddress2.TabIndex = 16;
            // 
            // comboBoxAddress1
            // 
            this.comboBoxAddress1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAddress1.FormattingEnabled = true;
            this.comboBoxAddress1.Location = new Point(124, 131);
            this.comboBoxAddress1.Name = "comboBoxAddress1";
            this.comboBoxAddress1.Size = new Size(160, 21);
            this.comboBoxAddress1.TabIndex = 14;
            // 
            // comboBoxCompany
            // 
            this.comboBoxCompany.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCompany.FormattingEnabled = true;
            this.comboBoxCompany.Location = new Point(124, 106);
            this.comboBoxCompany.Name = "comboBoxCompany";
            this.comboBoxCompany.Size = new Size(160, 21);
            this.comboBoxCompany.TabIndex = 12;
            // 
            // comboBoxLastName
            // 
            this.comboBoxLastName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLastName.FormattingEnabled = true;
            this.comboBoxLastName.Location = new Point(124, 67);
            this.comboBoxLastName.Name = "comboBoxLastName";
            this.comboBoxLastName.Size = new Size(160, 21);
            this.comboBoxLastName.TabIndex = 10;
            // 
            // comboBoxFirstName
            // 
            this.comboBoxFirstName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFirstName.FormattingEnabled = true;
            this.comboBoxFirstName.Location = new Point(124, 42);
            this.comboBoxFirstName.Name = "comboBoxFirstName";
            this.comboBoxFirstName.Size = new Size(160, 21);
            this.comboBoxFirstName.TabIndex = 8;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label19.ForeColor = Color.DarkBlue;
            this.label19.Location = new Point(71, 309);
            this.label19.Name = "label19";
            this.label19.Size = new Size(47, 13);
            this.label19.TabIndex = 27;
            this.label19.Text = "Phone:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label18.ForeColor = Color.DarkBlue;
            this.label18.Location = new Point(77, 284);
            this.label18.Name = "label18";
            this.label18.Size = new Size(41, 13);
            this.label18.TabIndex = 25;
            this.label18.Text = "Email:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = Color.DarkBlue;
            this.label17.Location = new Point(64, 259);
            this.label17.Name = "label17";
            this.label17.Size = new Size(54, 13);
            this.label17.TabIndex = 23;
            this.label17.Text = "Country:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = Color.DarkBlue;
            this.label16.Location = new Point(5, 234);
            this.label16.Name = "label16";
            this.label16.Size = new Size(113, 13);
            this.label16.TabIndex = 21;
            this.label16.Text = "ZIP / Postal Code:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = Color.DarkBlue;
            this.label15.Location = new Point(77, 209);
            this.label15.Name = "label15";
            this.label15.Size = new Size(41, 13);
            this.label15.TabIndex = 19;
            this.label15.Text = "State:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = Color.DarkBlue;
            this.label14.Location = new Point(86, 184);
            this.label14.Name = "label14";
            this.label14.Size = new Size(32, 13);
            this.label14.TabIndex = 17;
            this.label14.Text = "City:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = Color.DarkBlue;
            this.label13.Location = new Point(51, 159);
            this.label13.Name = "label13";
            this.label13.Size = new Size(67, 13);
            this.label13.TabIndex = 15;
            this.label13.Text = "Address 2:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = Color.DarkBlue;
            this.label12.Location = new Point(51, 134);
            this.label12.Name = "label12";
            this.label12.Size = new Size(67, 13);
            this.label12.TabIndex = 13;
            this.label12.Text = "Address 1:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = Color.DarkBlue;
            this.label11.Location = new Point(56, 109);
            this.label11.Name = "label11";
            this.label11.Size = new Size(62, 13);
            this.label11.TabIndex = 11;
            this.label11.Text = "Company:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = Color.DarkBlue;
            this.label10.Location = new Point(47, 70);
            this.label10.Name = "label10";
            this.label10.Size = new Size(71, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "Last Name:";
            // 
            // tabPageReturnAddress
            // 
            this.tabPageReturnAddress.Controls.Add(this.radioButtonSeparateFields);
            this.tabPageReturnAddress.Controls.Add(this.radioButtonFullAddress);
            this.tabPageReturnAddress.Controls.Add(this.comboBoxRAFullAddress);
            this.tabPageReturnAddress.Controls.Add(this.comboBoxRAZip);
            this.tabPageReturnAddress.Controls.Add(this.comboBoxRAState);
            this.tabPageReturnAddress.Controls.Add(this.comboBoxRACity);
            this.tabPageReturnAddress.Controls.Add(this.comboBoxRAAddress2);
            this.tabPageReturnAddress.Controls.Add(this.comboBoxRAAddress1);
            this.tabPageReturnAddress.Controls.Add(this.comboBoxRACompany);
            this.tabPageReturnAddress.Controls.Add(this.comboBoxRAName);
            this.tabPageReturnAddress.Controls.Add(this.label21);
            this.tabPageReturnAddress.Controls.Add(this.label22);
            this.tabPageReturnAddress.Controls.Add(this.label23);
            this.tabPageReturnAddress.Controls.Add(this.label24);
            this.tabPageReturnAddress.Controls.Add(this.label25);
            this.tabPageReturnAddress.Controls.Add(this.label26);
            this.tabPageReturnAddress.Controls.Add(this.label27);
            this.tabPageReturnAddress.Location = new Point(4, 22);
            this.tabPageReturnAddress.Name = "tabPageReturnAddress";
            this.tabPageReturnAddress.Size = new Size(376, 362);
            this.tabPageReturnAddress.TabIndex = 2;
            this.tabPageReturnAddress.Text = "Return Address";
            this.tabPageReturnAddress.UseVisualStyleBackColor = true;
            // 
            // radioButtonSeparateFields
            // 
            this.radioButtonSeparateFields.AutoSize = true;
            this.radioButtonSeparateFields.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonSeparateFields.ForeColor = Color.DarkBlue;
            this.radioButtonSeparateFields.Location = new Point(20, 44);
            this.radioButtonSeparateFields.Name = "radioButtonSeparateFields";
            this.radioButtonSeparateFields.Size = new Size(113, 17);
            this.radioButtonSeparateFields.TabIndex = 7;
            this.radioButtonSeparateFields.Text = "Separate Fields";
            this.radioButtonSeparateFields.UseVisualStyleBackColor = true;
            // 
            // radioButtonFullAddress
            // 
            this.radioButtonFullAddress.AutoSize = true;
            this.radioButtonFullAddress.Checked = true;
            this.radioButtonFullAddress.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonFullAddress.ForeColor = Color.DarkBlue;
            this.radioButtonFullAddress.Location = new Point(20, 18);
            this.radioButtonFullAddress.Name = "radioButtonFullAddress";
            this.radioButtonFullAddress.Size = new Size(98, 17);
            this.radioButtonFullAddress.TabIndex = 6;
            this.radioButtonFullAddress.TabStop = true;
            this.radioButtonFullAddress.Text = "Full Address:";
            this.radioButtonFullAddress.UseVisualStyleBackColor = true;
            this.radioButtonFullAddress.CheckedChanged += new EventHandler(this.radioButtonFullAddress_CheckedChanged);
            // 
            // comboBoxRAFullAddress
            // 
            this.comboBoxRAFullAddress.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRAFullAddress.FormattingEnabled = true;
            this.comboBoxRAFullAddress.Location = new Point(124, 17);
            this.comboBoxRAFullAddress.Name = "comboBoxRAFullAddress";
            this.comboBoxRAFullAddress.Size = new Size(160, 21);
            this.comboBoxRAFullAddress.TabIndex = 8;
            // 
            // comboBoxRAZip
            // 
            this.comboBoxRAZip.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRAZip.FormattingEnabled = true;
            this.comboBoxRAZip.Location = new Point(124, 217);
            this.comboBoxRAZip.Name = "comboBoxRAZip";
            this.comboBoxRAZip.Size = new Size(160, 21);
            this.comboBoxRAZip.TabIndex = 15;
            // 
            // comboBoxRAState
            // 
            this.comboBoxRAState.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRAState.FormattingEnabled = true;
            this.comboBoxRAState.Location = new Point(124, 192);
            this.comboBoxRAState.Name = "comboBoxRAState";
            this.comboBoxRAState.Size = new Size(160, 21);
            this.comboBoxRAState.TabIndex = 14;
            // 
            // comboBoxRACity
            // 
            this.comboBoxRACity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRACity.FormattingEnabled = true;
            this.comboBoxRACity.Location = new Point(124, 167);
            this.comboBoxRACity.Name = "comboBoxRACity";
            this.comboBoxRACity.Size = new Size(160, 21);
            this.comboBoxRACity.TabIndex = 13;
            // 
            // comboBoxRAAddress2
            // 
            this.comboBoxRAAddress2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRAAddress2.FormattingEnabled = true;
            this.comboBoxRAAddress2.Location = new Point(124, 142);
            this.comboBoxRAAddress2.Name = "comboBoxRAAddress2";
            this.comboBoxRAAddress2.Size = new Size(160, 21);
            this.comboBoxRAAddress2.TabIndex = 12;
            // 
            // comboBoxRAAddress1
            // 
            this.comboBoxRAAddress1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRAAddress1.FormattingEnabled = true;
            this.comboBoxRAAddress1.Location = new Point(124, 117);
            this.comboBoxRAAddress1.Name = "comboBoxRAAddress1";
            this.comboBoxRAAddress1.Size = new Size(160, 21);
            this.comboBoxRAAddress1.TabIndex = 11;
            // 
            // comboBoxRACompany
            // 
            this.comboBoxRACompany.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRACompany.FormattingEnabled = true;
            this.comboBoxRACompany.Location = new Point(124, 92);
            this.comboBoxRACompany.Name = "comboBoxRACompany";
            this.comboBoxRACompany.Size = new Size(160, 21);
            this.comboBoxRACompany.TabIndex = 10;
            // 
            // comboBoxRAName
            // 
            this.comboBoxRAName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRAName.FormattingEnabled = true;
            this.comboBoxRAName.Location = new Point(124, 67);
            this.comboBoxRAName.Name = "comboBoxRAName";
            this.comboBoxRAName.Size = new Size(160, 21);
            this.comboBoxRAName.TabIndex = 9;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = Color.DarkBlue;
            this.label21.Location = new Point(5, 220);
            this.label21.Name = "label21";
            this.label21.Size = new Size(113, 13);
            this.label21.TabIndex = 7;
            this.label21.Text = "ZIP / Postal Code:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = Color.DarkBlue;
            this.label22.Location = new Point(77, 195);
            this.label22.Name = "label22";
            this.label22.Size = new Size(41, 13);
            this.label22.TabIndex = 6;
            this.label22.Text = "State:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label23.ForeColor = Color.DarkBlue;
            this.label23.Location = new Point(86, 170);
            this.label23.Name = "label23";
            this.label23.Size = new Size(32, 13);
            this.label23.TabIndex = 5;
            this.label23.Text = "City:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label24.ForeColor = Color.DarkBlue;
            this.label24.Location = new Point(51, 145);
            this.label24.Name = "label24";
            this.label24.Size = new Size(67, 13);
            this.label24.TabIndex = 4;
            this.label24.Text = "Address 2:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label25.ForeColor = Color.DarkBlue;
            this.label25.Location = new Point(51, 120);
            this.label25.Name = "label25";
            this.label25.Size = new Size(67, 13);
            this.label25.TabIndex = 3;
            this.label25.Text = "Address 1:";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label26.ForeColor = Color.DarkBlue;
            this.label26.Location = new Point(56, 95);
            this.label26.Name = "label26";
            this.label26.Size = new Size(62, 13);
            this.label26.TabIndex = 2;
            this.label26.Text = "Company:";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label27.ForeColor = Color.DarkBlue;
            this.label27.Location = new Point(75, 70);
            this.label27.Name = "label27";
            this.label27.Size = new Size(43, 13);
            this.label27.TabIndex = 1;
            this.label27.Text = "Name:";
            // 
            // buttonAutoMatch
            // 
            this.buttonAutoMatch.Location = new Point(272, 65);
            this.buttonAutoMatch.Name = "buttonAutoMatch";
            this.buttonAutoMatch.Size = new Size(75, 23);
            this.buttonAutoMatch.TabIndex = 2;
            this.buttonAutoMatch.Text = "Auto Match";
            this.buttonAutoMatch.UseVisualStyleBackColor = true;
            this.buttonAutoMatch.Click += new EventHandler(this.buttonAutoMatch_Click);
            // 
            // comboBoxDbTables
            // 
            this.comboBoxDbTables.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDbTables.FormattingEnabled = true;
            this.comboBoxDbTables.Location = new Point(110, 67);
            this.comboBoxDbTables.Name = "comboBoxDbTables";
            this.comboBoxDbTables.Size = new Size(153, 21);
            this.comboBoxDbTables.TabIndex = 1;
            this.comboBoxDbTables.SelectedIndexChanged += new EventHandler(this.comboBoxDbTables_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.DarkBlue;
            this.label1.Location = new Point(3, 70);
            this.label1.Name = "label1";
            this.label1.Size = new Size(101, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Database Table:";
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Location = new Point(3, 3);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(361, 56);
            this.textBox1.TabIndex = 0;
            this.textBox1.TabStop = false;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // MapFields
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(474, 575);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "MapFields";
            this.Text = "Map Fields";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControlMapping.ResumeLayout(false);
            this.tabPagePackage.ResumeLayout(false);
            this.tabPagePackage.PerformLayout();
            this.tabPageRecipient.ResumeLayout(false);
            this.tabPageRecipient.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPageReturnAddress.ResumeLayout(false);
            this.tabPageReturnAddress.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
