/*
 * Exposes a COM-visible, flat API through which a native host reads shipping profiles, fetches
 * single-scan and batch orders as XML, posts print results back, and loads the lookup tables that
 * order conversion relies on. Nearly every public method follows the same path: it opens a
 * CallLogger scope that records the call and clears this instance's error text, resolves the
 * profile id with GetProfileOrThrow, and delegates to Profile or ProfileManager. Any exception is
 * flattened by SaveExceptionInfo into text the host can read through GetErrorMessage and
 * GetErrorDetails, and is then rethrown. The Set*List methods replace static tables that every
 * instance shares, including tables owned by BoingDocument and Favorite. The static constructor
 * preloads the status codes and the mail-class mappings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using TalveVo.Favorites;
using TalveVo.Profiles;
using TalveVo.UI;

namespace TalveVo
{
	#region TalveVoBatch
	/// <summary>
	/// Registered for COM under the ProgId below so a non-.NET host can create it. Failures reach
	/// that host as rethrown exceptions, and the host can then read the text saved in this
	/// instance.
	/// </summary>
	[ComVisible(true)]
    [ProgId("Stamps.com.TalveVoBatch")]
	public class TalveVoBatch : ITalveVoBatch
	{
		#region Inner Classes

		/// <summary>
		/// Scope object used by every logged API call. It passes a label such as
		/// TalveVo.GetProfileType("abc") to ScopedTimer. It also stores the API name and clears
		/// both error strings, so SaveExceptionInfo can prefix the failing call's name and text
		/// from an earlier call never carries into a later one.
		/// </summary>
		internal class CallLogger : ScopedTimer
		{
			private TalveVoBatch talveVo;
			
			/// <summary>
			/// The API name is stored on the owning instance before any work runs, because
			/// SaveExceptionInfo reads it later to prefix errorDetails.
			/// </summary>
			internal CallLogger(TalveVoBatch talveVo, string apiName, params object[] args)
				: base(string.Format("TalveVo.{0}({1})", apiName, FormatArgs(args)))
			{
				this.talveVo = talveVo;
				this.talveVo.apiName = apiName;
				this.talveVo.errorDetails = string.Empty;
				this.talveVo.errorMessage = string.Empty;
			}

			/// <summary>
			/// Renders the arguments comma-separated with no spaces. For example, (null, "id", 'x',
			/// 5, a DateTime) becomes null,"id",'x',5,[date text]. IntPtr counts as primitive, so
			/// window handles print as bare numbers, while DateTime and enums are not primitive and
			/// print inside brackets.
			/// </summary>
			private static string FormatArgs(object[] args)
			{
				StringBuilder sbArgs = new StringBuilder();

				foreach (object obj in args)
				{
					if (sbArgs.Length > 0)
					{
						sbArgs.Append(",");
					}

					// A null is checked first, because every later branch calls a method on the
					// object.
					if (obj == null)
					{
						sbArgs.Append("null");
					}
					else if (obj is string)
					{
						sbArgs.Append(Enclose(obj, "\""));
					}
					else if (obj is char)
					{
						sbArgs.Append(Enclose(obj, "'"));
					}
					else if (obj.GetType().IsPrimitive)
					{
						sbArgs.Append(obj.ToString());
					}
					else
					{
						sbArgs.Append(Enclose(obj, "[]"));
					}
				}

				return sbArgs.ToString();
			}

			/// <summary>
			/// Uses the first and last characters of delims. For "\"" both characters are the
			/// quote, while "[]" gives an opening and a closing bracket.
			/// </summary>
			private static string Enclose(object obj, string delims)
			{
				return string.Format("{0}{1}{2}", delims[0], obj.ToString(), delims[delims.Length - 1]);
			}
		}

		#endregion Inner Classes

		#region Data

		/// <summary>
		/// Text saved from the last failure: the outermost message, then the API name followed by
		/// every inner-exception message. The fields belong to this instance, so separate COM
		/// instances keep separate error text.
		/// </summary>
		private string errorDetails = string.Empty;

		private string errorMessage = string.Empty;
		
		private string apiName = string.Empty;

		/// <summary>
		/// The lookup tables below are static, so all instances share them. Each Set method
		/// replaces the whole table, and the latest call wins for every instance.
		/// </summary>
		internal static EnumeratedValues<Mailpiece> Mailpieces = new EnumeratedValues<Mailpiece>();
		internal static EnumeratedValues<MailClassMapping> MailClasses = new EnumeratedValues<MailClassMapping>();
		internal static EnumeratedValues<int> TrackingServices = new EnumeratedValues<int>();
		internal static EnumeratedValues<OrderStatus> StatusCodes = new EnumeratedValues<OrderStatus>();
		/// <summary>
		/// Mailpieces built from the odbcIds passed to SetMailpieceList, kept in a separate list
		/// apart from the Mailpieces table.
		/// </summary>
		internal static List<Mailpiece> odbcEnums = new List<Mailpiece>();
		/// <summary>
		/// Filled once by the static constructor and never changed afterwards. IsDomestic and
		/// IsInternational only test whether a key is present.
		/// </summary>
		internal static Dictionary<MailClassMapping, MailClass> DomesticMailClassMappings = new Dictionary<MailClassMapping, MailClass>();
		internal static Dictionary<MailClassMapping, InternationalService> InternationalMailClassMappings = new Dictionary<MailClassMapping, InternationalService>();
		internal static List<string> MeterAddress = new List<string>();
		internal static string ReturnAddressGraphicPath = string.Empty;
		/// <summary>
		/// OLE Automation date zero, which a COM host uses as an empty DATE. Here it serves as the
		/// sentinel for an open date bound and for a profile that was never refreshed.
		/// </summary>
		private static readonly DateTime EmptyDateTime = DateTime.FromOADate(0).Date;
		/// <summary>
		/// Joins the meter address lines with single spaces and skips null or empty lines. For
		/// example, ["A", "", null, "B"] gives "A B". The separator starts out empty so that no
		/// space appears before the first line that is kept.
		/// </summary>
		internal static string MeterAddressString
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				string delim = string.Empty;
				foreach (string address in MeterAddress)
				{
					if ((address != null) && (address.Length > 0))
					{
						sb.Append(delim);
						sb.Append(address);
						if (delim.Length == 0)
						{
							delim = " ";
						}
					}
				}
				return sb.ToString();
			}
		}
		#endregion Data
		/// <summary>
		/// Subscribes to Windows Forms' unhandled thread exceptions so that such an exception is
		/// also recorded as this instance's error text. The subscription uses apiName, which holds
		/// the name of the most recent call.
		/// </summary>
		public TalveVoBatch ()
		{
			SmuiApi.LogMessage("Creating TalveVoBatch instance");
			Application.ThreadException += Application_ThreadException_Handler;
		}

		/// <summary>
		/// Only logs the release. Finalization holds no other cleanup.
		/// </summary>
		~TalveVoBatch ()
		{
			SmuiApi.LogMessage("Releasing TalveVoBatch instance");
		}

		/// <summary>
		/// Static field initializers run before this body, so the StatusCodes assignment replaces
		/// the instance the initializer created. Dictionary.Add throws on a duplicate key, so each
		/// mapping key may appear only once across these lists. A MailClassMapping found in neither
		/// dictionary is treated as neither domestic nor international.
		/// </summary>
		static TalveVoBatch()
		{
			// Statuses
			StatusCodes = new EnumeratedValues<OrderStatus>();
			StatusCodes.UnknownValue = OrderStatus.None;
			StatusCodes.Add(OrderStatus.Printed,	"Printed",		"Printed");
			StatusCodes.Add(OrderStatus.Unprinted,	"Not Printed",	"Not Printed");
			StatusCodes.Add(OrderStatus.Cancelled,	"Cancelled",	"Cancelled");

			// Mail class mappings
			DomesticMailClassMappings.Add(MailClassMapping.SHIPPER_FIRST_CLASS, MailClass.MAIL_CLASS_FIRST_CLASS);
			DomesticMailClassMappings.Add(MailClassMapping.SHIPPER_PRIORITY, MailClass.MAIL_CLASS_PRIORITY);
			DomesticMailClassMappings.Add(MailClassMapping.SHIPPER_EXPRESS, MailClass.MAIL_CLASS_EXPRESS);
			DomesticMailClassMappings.Add(MailClassMapping.SHIPPER_PARCEL_POST, MailClass.MAIL_CLASS_PARCEL_POST);
			DomesticMailClassMappings.Add(MailClassMapping.SHIPPER_MEDIA_MAIL, MailClass.MAIL_CLASS_MEDIA_MAIL);
			DomesticMailClassMappings.Add(MailClassMapping.SHIPPER_BOUND_PRINTED_MATTER, MailClass.MAIL_CLASS_BOUND_PRINTED_MATTER);
			InternationalMailClassMappings.Add(MailClassMapping.SHIPPER_INTL_EXPRESS, InternationalService.service_intl_express_mail);
			InternationalMailClassMappings.Add(MailClassMapping.SHIPPER_INTL_PRIORITY, InternationalService.service_intl_priority_mail);
			InternationalMailClassMappings.Add(MailClassMapping.SHIPPER_INTL_FIRST_CLASS_FLAT, InternationalService.service_intl_first_class_flat);
			InternationalMailClassMappings.Add(MailClassMapping.SHIPPER_INTL_FIRST_CLASS_PARCEL, InternationalService.service_intl_first_class_parcel);
			InternationalMailClassMappings.Add(MailClassMapping.SHIPPER_INTL_EXPRESS_FLAT_RATE_ENVELOPE, InternationalService.service_intl_express_flat_rate_envelope);
			InternationalMailClassMappings.Add(MailClassMapping.SHIPPER_INTL_PRIORITY_FLAT_RATE_ENVELOPE, InternationalService.service_intl_priority_flat_rate_envelope);
			InternationalMailClassMappings.Add(MailClassMapping.SHIPPER_INTL_PRIORITY_SMALL_FLAT_RATE_BOX, InternationalService.service_intl_priority_small_flat_rate_box);
			InternationalMailClassMappings.Add(MailClassMapping.SHIPPER_INTL_PRIORITY_FLAT_RATE_BOX, InternationalService.service_intl_priority_flat_rate_box);
			InternationalMailClassMappings.Add(MailClassMapping.SHIPPER_INTL_PRIORITY_LARGE_FLAT_RATE_BOX, InternationalService.service_intl_priority_large_flat_rate_box);
			InternationalMailClassMappings.Add(MailClassMapping.SHIPPER_INTL_PRIORITY_LEGAL_FLAT_RATE_ENVELOPE, InternationalService.service_intl_priority_legal_flat_rate_envelope);
			InternationalMailClassMappings.Add(MailClassMapping.SHIPPER_INTL_EXPRESS_LEGAL_FLAT_RATE_ENVELOPE, InternationalService.service_intl_express_legal_flat_rate_envelope);
			InternationalMailClassMappings.Add(MailClassMapping.SHIPPER_INTL_EXPRESS_FLAT_RATE_BOX, InternationalService.service_intl_express_flat_rate_box);
		}
		private void Application_ThreadException_Handler(object sender, ThreadExceptionEventArgs e)
		{
			this.SaveExceptionInfo(e.Exception, this);
		}

		/// <summary>
		/// Walks the inner-exception chain. For example, in GetBatchOrders an exception "A"
		/// wrapping "B" wrapping "C" gives errorMessage "A" and errorDetails "GetBatchOrders: A: B:
		/// C". A null exception leaves both strings empty.
		/// </summary>
		private void SaveExceptionInfo(
			Exception ex,
			object obj
		)
		{
			errorDetails = string.Empty;
			errorMessage = string.Empty;
			if (ex != null)
			{
				errorMessage = ex.Message;
				errorDetails = apiName + ": " + ex.Message;
				while (ex != null && ex.InnerException != null)
				{
					errorDetails += ": " + ex.InnerException.Message;
					ex = ex.InnerException;
				}
			}
		}

		/// <summary>
		/// Returns an empty string after any call that has started since the last failure, because
		/// CallLogger clears the text at the start of each call.
		/// </summary>
		public string GetErrorMessage()
		{
			return errorMessage;
		}
	    	
		public string GetErrorDetails()
		{
			return errorDetails;
		}
		
		/// <summary>
		/// Lets the host test an exception code it received against the order-not-found code. The
		/// unchecked cast allows a constant that lies outside the int range to be compared with the
		/// signed value the host passes.
		/// </summary>
		public bool CheckOrderIDNotFoundException([In]int exceptionId)
		{
			bool orderNotFound = false;

			if (exceptionId == unchecked((int)HResults.TALVEVO_ORDER_ID_NOT_FOUND))
			{
				orderNotFound = true;
			}

			return orderNotFound;
		}

		/// <summary>
		/// Before shutdown, copies LastRefreshTime into LastRefreshTimePreviousSession for each
		/// batch profile that refreshed later than that value. Only those changed profiles are
		/// saved.
		/// </summary>
		public void BatchShutDown()
		{
			Profile[] profiles;

			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name))
			{
				try
				{
					profiles = ProfileManager.GetBatchProfiles();
					foreach (Profile profile in profiles)
					{
						if (profile.LastRefreshTime > profile.LastRefreshTimePreviousSession)
						{
							profile.LastRefreshTimePreviousSession = profile.LastRefreshTime;
							ProfileManager.SaveProfile(profile);
						}
					}
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns the profile's last refresh time in local time, or the OLE empty date when both
		/// stored times are still DateTime(0), meaning the profile has never refreshed in this or a
		/// previous session.
		/// </summary>
		public DateTime GetLastRefreshTime([In] String profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					DateTime dt = new DateTime(0);
					
					Profile profile = GetProfileOrThrow(profileId);
					
					if (profile.LastRefreshTime == dt && profile.LastRefreshTimePreviousSession == dt)
					{
						dt = EmptyDateTime;
					}
					else
					{
						// compare with OLE empty time
						// otherwise, return local time
						dt = profile.LastRefreshTime.ToLocalTime();
					}

					return dt;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public string GetAssemblyName()
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name))
			{
				try
				{
					return Assembly.GetExecutingAssembly().GetName().Name;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// The version is returned as four out parameters because a COM caller cannot receive a
		/// System.Version.
		/// </summary>
		public void GetAssemblyVersion(out int major, out int minor, out int build, out int revision)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name))
			{
				try
				{
					Version version = Assembly.GetExecutingAssembly().GetName().Version;
					major = version.Major;
					minor = version.Minor;
					build = version.Build;
					revision = version.Revision;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public string GetAssemblyFullName()
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name))
			{
				try
				{
					return Assembly.GetExecutingAssembly().GetName().FullName;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// Like the profile getters that follow, this method turns an unknown id into
		/// ProfileNotFoundException through GetProfileOrThrow, records it, and rethrows it.
		/// </summary>
		public string GetProfileDisplayName(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					return profile.Name;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public ProfileType GetProfileType(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					return profile.ProfileType;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}
		
		/// <summary>
		/// A profile with no provider reports ProviderType.None instead of failing.
		/// </summary>
		public ProviderType GetProviderType(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					if (profile.Provider != null)
					{
						return profile.Provider.ProviderType;
					}
					
					return ProviderType.None;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public ProfileStatus GetProfileStatus(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					return profile.GetStatus();
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public string GetBridgeProfileType(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					return profile.GetBridgeProfileType();
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public string[] GetDefaultReturnAddress(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					return profile.GetDefaultReturnAddress();
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public bool GetDefaultHiddenPostage(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					return profile.UseHiddenPostage;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public string GetDefaultReturnAddressGraphicPath(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					return profile.ReturnAddressGraphicPath;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public string GetDefaultSenderPhone(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					return profile.SenderPhoneNumber;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public bool GetDefaultSendEmail(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					return profile.SendEmailNotification;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}
                
		public bool SupportsPackingSlips(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					return profile.SupportsPackingSlips;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public string GetPackingSlipMessage(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					return profile.PackingSlipMessage;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}
                
		public string GetPackingSlipCompanyName(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					return profile.PackingSlipCompanyName;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}
				
		public bool GetPostbackManuallyUpdatedWebStoreOrders(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
                    return profile.PostbackManuallyUpdatedWebStoreOrders;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// Delegates entirely to ProfileManager. Any failure is recorded as error text under this
		/// call's name before it is rethrown.
		/// </summary>
		public void SynchronizeProfiles()
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name))
			{
				try
				{
					ProfileManager.SynchronizeProfiles();
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns an empty string when the profile has no provider, so the host always receives a
		/// non-null path.
		/// </summary>
		public string GetXmlImportFilePath(string profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId))
			{
				try
				{
					string filePath = string.Empty;
					Profile profile = GetProfileOrThrow(profileId);
					if (profile.Provider != null)
					{
						filePath = profile.Provider.GetXmlImportFilePath();
					}
					return filePath;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		#region Duplicated methods for in-order compatibility

		/// <summary>
		/// Turns a null lookup into ProfileNotFoundException carrying the id, so callers never
		/// receive a null profile and the error text names the missing id.
		/// </summary>
		private Profile GetProfileOrThrow(String id)
		{
			Profile profile = ProfileManager.GetProfile(id);
			if (profile == null)
			{
				throw new ProfileNotFoundException(id);
			}

			return profile;
		}

		/// <summary>
		/// Wraps the host's raw window handle so the profile manager dialog can be parented to it.
		/// The isBatch flag selects the batch or single-scan manager, and the result is cast to int
		/// for COM.
		/// </summary>
		private int LaunchProfileManagerUI(IntPtr ownerHandle, bool isBatch)
		{
			IWin32Window parent = new Win32WindowHandle(ownerHandle);
			return (int)ProfileManager.LaunchUI(parent, isBatch);
		}

		#endregion

		/// <summary>
		/// Runs the ODBC activation wizard for an existing profile, owned by the host window, and
		/// returns the wizard's result.
		/// </summary>
		public bool ActivateOdbcProfile(IntPtr ownerHandle, String profileId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, ownerHandle, profileId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);

					return ActivateOdbcProfileWizard.Run(new Win32WindowHandle(ownerHandle), profile, true);
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// Returns an empty array when ProfileManager reports no single-scan profiles.
		/// </summary>
		public string[] GetSingleScanProfileIds()
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name))
			{
				try
				{
					List<string> profileIds = new List<string>();
				
					Profile[] scanProfiles = ProfileManager.GetLatestSingleScanProfiles();
					foreach (Profile profile in scanProfiles)
					{
						// the Profile ID needs to be generated to match the previous implementation
						profile.GenerateId();
						profileIds.Add(profile.ID);
					}
				
					return profileIds.ToArray();
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}
    	
		public int LaunchSingleScanProfileManager(IntPtr ownerHandle)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, ownerHandle))
			{
				try
				{
					return LaunchProfileManagerUI(ownerHandle, false);
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}
		
		/// <summary>
		/// Converts one single-scan order into favorite XML and returns it indented.
		/// </summary>
		public string GetSingleScanOrder(string profileId, String orderId)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId, orderId))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					BoingDocument bp = profile.GetSingleScanOrder(orderId);
					Favorite favorite = Favorite.Create(bp);
					XmlDocument xmlDoc = favorite.ToXml();
					
					// Save XML if debug flag is enabled
					try
					{
						if (SmuiApi.GetRestrictedDebugRegBool("SaveShipperFavoritesToFavoritesFolder"))
						{
							string fileName = Path.GetFileName(profile.diskFileName);
							string folder = SmuiApi.GetFavoritesFolder();
							string path = Path.Combine(folder, fileName);
							xmlDoc.Save(path);
						}
				    }
					catch
					{
				    }
					
					return XmlProcessing.PrettyPrint(xmlDoc);
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}    	
		
		/// <summary>
		/// The print-result XML is logged only as the "&lt;xml /&gt;" placeholder. The profile is
		/// resolved before parsing, so an unknown id fails before the XML is read.
		/// </summary>
		public void PostbackSingleScanOrder(String profileId, String orderId, String orderIdentity, string printResultXml)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId, orderId, orderIdentity, "<xml />"))
			{
				try
				{
					// set attributes on postback document
					Profile profile = GetProfileOrThrow(profileId);
					BoingDocument bp = BoingDocument.CreateFromString(printResultXml);
					XmlNode[] itemNodes = bp.GetItemNodes();
					foreach (XmlNode itemNode in itemNodes)
					{
						// Each id is written onto every item node only when it is non-empty. An
						// empty argument leaves whatever value the posted XML already carries.
						if (!string.IsNullOrEmpty(profileId))
						{
							bp.SetProfileId(itemNode, profileId);
						}
						
						if (!string.IsNullOrEmpty(orderId))
						{
							bp.SetOrderId(itemNode, orderId);
						}
						
						if (!string.IsNullOrEmpty(orderIdentity))
						{
							bp.SetOrderIdentity(itemNode, orderIdentity);
						}						
					}

					// The stamped document is handed to the profile, together with the order id,
					// for postback.
					profile.PostbackSingleScanOrder(orderId, bp);
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public string[] GetBatchProfileIds()
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name))
			{
				try
				{
					List<string> profileIds = new List<string>();
				
					Profile[] batchProfiles = ProfileManager.GetLatestBatchProfiles();
					foreach (Profile profile in batchProfiles)
					{
						// the Profile ID needs to be generated to match the previous implementation
						profile.GenerateId();
						profileIds.Add(profile.ID);
					}
				
					return profileIds.ToArray();
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// The ProgressCallbacks object built from the owner handle goes to the profile fetch. The
		/// canceled flag is read from it only after the fetch returns. An invalid profile is
		/// rejected with ProfileFormatException before any fetch is made.
		/// </summary>
		public string GetBatchOrders(IntPtr ownerHandle, string profileId, DateTime minDateLocalTime, DateTime maxDateLocalTime, out int orderCount, out bool canceled)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId, minDateLocalTime, maxDateLocalTime))
			{
				ProgressCallbacks callbacks = new ProgressCallbacks(ownerHandle);
				Profile profile = GetProfileOrThrow(profileId);
				if (!profile.IsValid())
				{
					throw new ProfileFormatException(profileId);
				}

				string xml = GetBatchOrdersForProfile(profile, ref minDateLocalTime, ref maxDateLocalTime, callbacks, out orderCount);
				canceled = callbacks.IsCancelRequested();
				return xml;
			}
		}

		/// <summary>
		/// Maps the OLE empty-date sentinel to null, which means an unbounded side. For example,
		/// min = EmptyDateTime with max = 5 March gives a range open below and ending at 5 March.
		/// orderCount is the number of item nodes in the returned document.
		/// </summary>
		private string GetBatchOrdersForProfile(Profile profile, ref DateTime minDateLocalTime, ref DateTime maxDateLocalTime, ProgressCallbacks callbacks, out int orderCount)
		{
			try
			{
				DateTime? minDate = minDateLocalTime;
				if (minDateLocalTime == EmptyDateTime)
				{
					minDate = null;
				}
				
				DateTime? maxDate = maxDateLocalTime;
				if (maxDateLocalTime == EmptyDateTime)
				{
					maxDate = null;
				}

				BoingDocument bp = profile.GetBatchOrders(minDate, maxDate, callbacks);
				orderCount = bp.GetItemNodes().Length;
				return bp.ToString();
			}
			catch (Exception e)
			{
				this.SaveExceptionInfo(e, this);
				throw;
			}
		}

		/// <summary>
		/// Writes the document into a Boing subfolder of the profiles folder, creating the folder
		/// when it is missing and naming the file after the profile's disk file. Any I/O failure is
		/// swallowed.
		/// </summary>
		private static void SaveBoingDocumentForDebug(Profile profile, BoingDocument bp)
		{
			try
			{
				string folderPath = Path.Combine(SmuiApi.GetProfilesFolder(),"Boing");
				if (!Directory.Exists(folderPath))
				{
					Directory.CreateDirectory(folderPath);
				}
				string filePath = Path.Combine(folderPath, Path.GetFileName(profile.diskFileName));
				bp.XmlDocument.Save(filePath);
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Uses the same empty-date rule as GetBatchOrdersForProfile: each bound equal to
		/// EmptyDateTime stays null. It also applies the same validity check before reading
		/// history.
		/// </summary>
		public string[] GetBatchHistoryOrderIdentities(string profileId, DateTime minDateLocalTime, DateTime maxDateLocalTime)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId, minDateLocalTime, maxDateLocalTime))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					if (!profile.IsValid())
					{
						throw new ProfileFormatException(profileId);
					}
					DateTime? minDate = null;
					DateTime? maxDate = null;
					// The conditional keeps null when the host passed the empty date, and
					// otherwise lifts the local date into the nullable.
					minDate = (minDateLocalTime == EmptyDateTime) ? minDate : minDateLocalTime;
					maxDate = (maxDateLocalTime == EmptyDateTime) ? maxDate : maxDateLocalTime;
					return profile.GetBatchHistoryOrderIdentities(minDate, maxDate);
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public void UpdateBatchOrder(string profileId, string shipmentId, OrderUpdateType type)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, profileId, shipmentId, type))
			{
				try
				{
					Profile profile = GetProfileOrThrow(profileId);
					profile.UpdateBatchOrder(shipmentId, type);
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}


		public int LaunchBatchProfileManager(IntPtr ownerHandle)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, ownerHandle))
			{
				try
				{
					return LaunchProfileManagerUI(ownerHandle, true);
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		public int LaunchBatchNagProfileManager(IntPtr ownerHandle)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, ownerHandle))
			{
				try
				{
					IWin32Window parent = new Win32WindowHandle(ownerHandle);
					return (int)ProfileManager.LaunchBatchNagUI(parent);
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// Not tied to one profile id: the whole parsed document is handed to ProfileManager.
		/// </summary>
		public void PostbackBatchOrders(string printResultXml)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, "<xml />"))
			{
				try
				{
					BoingDocument bp = BoingDocument.CreateFromString(printResultXml);
					ProfileManager.PostbackBatchOrders(bp);
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// Always fails. The NotSupportedException passes through the shared catch, so its message
		/// becomes the error text before it is rethrown.
		/// </summary>
		public void ExportOrder(string xml)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, "<xml />"))
			{
				try
				{
					throw new NotSupportedException("Exporting orders is not supported.");
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// Rebuilds every mailpiece table from parallel arrays: displayNames[i] pairs with
		/// displayIds[i], externalIds with externalNames, boingNames with boingIds, and
		/// favoriteInts with favoriteIds. Each table is cleared before it is refilled, so an
		/// exception part way through, such as a partner array shorter than its loop bound, leaves
		/// the tables partly filled.
		/// </summary>
		public void SetMailpieceList(
			int unknownValue,
			int[] ids,
			int[] odbcIds,
			string[] displayNames,
			int[] displayIds,
			string[] externalNames,
			int[] externalIds,
			string[] boingNames,
			int[] boingIds,
			int[] favoriteIds,
			int[] favoriteInts
		)
		{
            using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, "..."))
            {
			    try
			    {
					Mailpieces.Clear();
					Mailpieces.UnknownValue = new Mailpiece(unknownValue);
					foreach (int id in ids)
					{
						Mailpiece mp = new Mailpiece(id);
						Mailpieces.AddEnum(mp);
					}

					odbcEnums.Clear();
					foreach (int odbcId in odbcIds)
					{
						Mailpiece mp = new Mailpiece(odbcId);
						odbcEnums.Add(mp);
					}

					for (int i = 0; i < displayIds.Length; i++)
					{
						int displayId = displayIds[i];
						string displayName = displayNames[i];
						Mailpiece mp = new Mailpiece(displayId);
						Mailpieces.AddDisplayName(mp, displayName);
					}

					// This loop is bounded by the names array, unlike the display loop, which is
					// bounded by its ids array. The ids array must therefore be at least as long
					// as the names array.
					for (int i = 0; i < externalNames.Length; i++)
					{
						int externalId = externalIds[i];
						string externalName = externalNames[i];
						Mailpiece mp = new Mailpiece(externalId);
						Mailpieces.AddExternalName(mp, externalName);
					}

					// Boing document static setup
					BoingDocument.Mailpieces.Clear();
					BoingDocument.Mailpieces.UnknownValue = new Mailpiece(unknownValue);
					for (int i = 0; i < boingIds.Length; i++)
					{
						int boingId = boingIds[i];
						string boingName = boingNames[i];
						Mailpiece mp = new Mailpiece(boingId);
						BoingDocument.Mailpieces.AddExternalName(mp, boingName);
					}

					// Favorite document static setup
					Favorite.MailpieceExternalValues.Clear();
					for (int i = 0; i < favoriteIds.Length; i++)
					{
						int favoriteId = favoriteIds[i];
						Mailpiece mp = new Mailpiece(favoriteId);
						Favorite.MailpieceExternalValues.Add(mp, favoriteInts[i]);
					}
                }
                catch (Exception e)
					{
				    SaveExceptionInfo(e, this);
				    throw;
				}
			}
		}

		/// <summary>
		/// Entries with an empty name are skipped entirely. Each id is cast to MailClassMapping
		/// without a range check, so an unrecognised id is stored as a plain numeric enum value.
		/// </summary>
		public void SetMailClassList(string[] names, int[] ids)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, "..."))
			{
				try
				{
					MailClasses.Clear();
					MailClasses.UnknownValue = MailClassMapping.SHIPPER_UNKNOWN_MAIL_CLASS;

					for (int i = 0; i < ids.Length; i++)
					{
						MailClassMapping mcm = (MailClassMapping)(ids[i]);
						string name = names[i];
						if (!string.IsNullOrEmpty(name))
						{
							MailClasses.AddEnum(mcm);
							MailClasses.AddDisplayName(mcm, name);
							MailClasses.AddExternalName(mcm, name);
						}
					}

					// Additional external names for international first class mail
					Dictionary<string, MailClassMapping> extraNames = new Dictionary<string, MailClassMapping>();
					extraNames.Add("First Class Mail International Large Envelope", MailClassMapping.SHIPPER_INTL_FIRST_CLASS_FLAT);
					extraNames.Add("First Class Mail International Flat", MailClassMapping.SHIPPER_INTL_FIRST_CLASS_FLAT);
					extraNames.Add("First Class Mail International Package", MailClassMapping.SHIPPER_INTL_FIRST_CLASS_PARCEL);
					extraNames.Add("First Class Mail International Parcel", MailClassMapping.SHIPPER_INTL_FIRST_CLASS_PARCEL);
					foreach (string extraName in extraNames.Keys)
					{
						if (!MailClasses.IsExternalName(extraName))
						{
							MailClasses.AddExternalName(extraNames[extraName], extraName);
						}
					}
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// Membership test only: the mapped value is discarded, so this is equivalent to
		/// ContainsKey.
		/// </summary>
		internal static bool IsDomestic(MailClassMapping mcm)
		{
			return DomesticMailClassMappings.TryGetValue(mcm, out _);
		}

		internal static bool IsInternational(MailClassMapping mcm)
		{
			return InternationalMailClassMappings.TryGetValue(mcm, out _);
		}

		/// <summary>
		/// Follows the same pattern as SetMailClassList, but the unknown value comes from the host
		/// and ids are kept as plain ints.
		/// </summary>
		public void SetTrackingServiceList(int unknownValue, string[] names, int[] ids)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, "..."))
			{
				try
				{
					TrackingServices.Clear();
					TrackingServices.UnknownValue = unknownValue;

					for (int i = 0; i < ids.Length; i++)
					{
						int tracking = ids[i];
						string name = names[i];
						if (!string.IsNullOrEmpty(name))
						{
							TrackingServices.AddEnum(tracking);
							TrackingServices.AddDisplayName(tracking, name);
							TrackingServices.AddExternalName(tracking, name);
						}
					}
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// Replaces the shared address lines that MeterAddressString joins. Because a string[]
		/// converts to object[], CallLogger receives the array itself as its argument list and logs
		/// each line as its own quoted argument.
		/// </summary>
		public void SetMeterAddress(string[] meterAddress)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, meterAddress))
			{
				try
				{
					MeterAddress.Clear();

					foreach (string address in meterAddress)
					{
						MeterAddress.Add(address);
					}
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// Stores the path in the shared static field, so it applies to every instance.
		/// </summary>
		public void SetReturnAddressGraphicPath(string graphicPath)
		{
			using (new CallLogger(this, MethodBase.GetCurrentMethod().Name, graphicPath))
			{
				try
				{
					ReturnAddressGraphicPath = graphicPath;
				}
				catch (Exception e)
				{
					SaveExceptionInfo(e, this);
					throw;
				}
			}
		}

		/// <summary>
		/// Accepts the host's notification with no effect. The method stays so the interface is
		/// complete.
		/// </summary>
		public void NotifyLoginChanged()
		{
			// do nothing
		}

		/// <summary>
		/// Same as NotifyLoginChanged: the call is accepted and ignored.
		/// </summary>
		public void NotifyAppCapChanged()
		{
			// do nothing
		}
	}
	#endregion
}
