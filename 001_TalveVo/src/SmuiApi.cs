/*
 * Wraps a native library of shipping functions behind static .NET methods, most of which forward
 * their arguments to a matching extern declaration and convert the result. Managed types go in as
 * plain ints: enums are cast, Mailpiece values pass their EnumValue, and window handles are
 * narrowed with ToInt32. Strings from the native side come back as pointers and are read as ANSI
 * text. The helpers share no state of their own, so calls can be made in any order. The only pure
 * managed logic is the exception message flattening and the application data path building.
 */
namespace TalveVo
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    using System.Xml;

    /// <summary>
    /// Keeps this class out of any COM type library built from the assembly, even though it is
    /// public.
    /// </summary>
    [ComVisible(false)]
    public static class SmuiApi
    {
        /// <summary>
        /// The native logging call returns an int that is cast straight to this enum, so the
        /// members are numbered 0 to 6 in declaration order. A value outside that range still casts
        /// without error and just shows as a number.
        /// </summary>
        public enum LogReturnValue
        {
            LoggingSuccess,
            UnableToOpenFile,
            NotLogging,
            NotPaused,
            AlreadyStarted,
            NoLoggingModeSpecified,
            TooManyModesSpecified
        };

        [DllImport("Smui.dll")]
        static extern void ShipperDisplayHelp(int helpId);

        public static void DisplayHelp(int helpId)
        {
            ShipperDisplayHelp(helpId);
        }

        [DllImport("Smui.dll")]
        public extern static int ShipperLogMessage(string msg, int level);

        /// <summary>
        /// Level 0 is the default level passed to the native logger.
        /// </summary>
        public static LogReturnValue LogMessage(string msg)
        {
            return LogMessage(msg, 0);
        }

        public static LogReturnValue LogMessage(string msg, int level)
        {
            return (LogReturnValue)ShipperLogMessage(msg, level);
        }

        /// <summary>
        /// Joins the message of the exception and of each inner exception, outermost first, with
        /// commas. For example, an outer "A" wrapping an inner "B" logs "Exception: A, B". A null
        /// exception still logs the bare prefix "Exception: ".
        /// </summary>
        public static LogReturnValue LogMessage(Exception ex)
        {
            StringBuilder msg = new StringBuilder();
            while (ex != null)
            {
                // The separator goes in only before the second and later messages, so no comma
                // leads the text.
                if (msg.Length > 0)
                {
                    msg.Append(", ");
                }
                msg.Append(ex.Message);
                ex = ex.InnerException;
            }
            // The prefix is inserted at position 0 after the loop, so it is not counted in the
            // Length check that decides on the first comma.
            msg.Insert(0, "Exception: ");

            return LogMessage(msg.ToString());
        }

        /// <summary>
        /// These three getters differ only in the subfolder name they pass to the shared path
        /// builder.
        /// </summary>
        public static string GetProfilesFolder()
        {
            return GetIPostageAppDataFolder("Profiles");
        }

        public static string GetFavoritesFolder()
        {
            return GetIPostageAppDataFolder("Favorites");
        }

        public static string GetTransformsFolder()
        {
            return GetIPostageAppDataFolder("Transforms");
        }

        /// <summary>
        /// Serializes the whole document to text with InnerXml and hands that text, not a file
        /// path, to the native preprocessor. The text is converted to ANSI on the way in.
        /// </summary>
        public static string PreprocessXml(XmlDocument doc)
        {
            // If the native call returns a null pointer, PtrToStringAnsi returns null, and so does
            // this method.
            IntPtr presult = ShipperPreprocessXml(doc.InnerXml);
            // force to use ANSI character set
            return Marshal.PtrToStringAnsi(presult);
        }

        /// <summary>
        /// Loading happens first, so a missing file or malformed XML throws from XmlDocument.Load
        /// before any native code runs.
        /// </summary>
        public static string PreprocessXmlFile(string fileSpec)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileSpec);

            return SmuiApi.PreprocessXml(doc);
        }

        [DllImport("Smui.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr ShipperPreprocessXml([MarshalAs(UnmanagedType.LPStr)] string fileSpec);

        /// <summary>
        /// With no MarshalAs, a bool return here and in the other extern declarations is read as a
        /// 4-byte Win32 BOOL, where any nonzero value is true.
        /// </summary>
        [DllImport("Smui.dll")]
        public extern static bool ShipperIsConnected();

        public static bool IsConnected()
        {
            return SmuiApi.ShipperIsConnected();
        }

        [DllImport("Smui.dll")]
        public extern static IntPtr ShipperGetBatchShippingAuthenticator();

        /// <summary>
        /// The native side returns a pointer to ANSI text. A null pointer becomes a null string.
        /// </summary>
        public static string GetBatchShippingAuthenticator()
        {
            IntPtr presult = ShipperGetBatchShippingAuthenticator();
            return Marshal.PtrToStringAnsi(presult);
        }

        [DllImport("Smui.dll")]
        public extern static int ShipperGetCustomerID();

        public static int GetCustomerID()
        {
            return SmuiApi.ShipperGetCustomerID();
        }

        [DllImport("Smui.dll")]
        public extern static void ShipperSetOldAndNewCustomerIDs(int oldCustomerID, int newCustomerID);

        /// <summary>
        /// Both IDs are passed through unchanged, old first. Swapping the arguments would reverse
        /// their meaning on the native side.
        /// </summary>
        public static void SetOldAndNewCustomerIDs(int oldCustomerID, int newCustomerID)
        {
            SmuiApi.ShipperSetOldAndNewCustomerIDs(oldCustomerID, newCustomerID);
        }

        [DllImport("Smui.dll")]
        public extern static ulong ShipperGetAppCaps();

        public static ulong GetAppCaps()
        {
            return SmuiApi.ShipperGetAppCaps();
        }

        [DllImport("Smui.dll")]
        public extern static bool IsShipperProfileTypeAppCapEnabled(int profileTypeEnumValue);

        /// <summary>
        /// Passes the numeric value of the ProfileType member, so the managed enum numbering must
        /// match what the native check expects.
        /// </summary>
        public static bool IsProfileAppCapEnabled(ProfileType type)
        {
            return SmuiApi.IsShipperProfileTypeAppCapEnabled((int)type);
        }

        [DllImport("Smui.dll")]
        public extern static bool IsShipperProviderTypeAppCapEnabled(int providerTypeEnumValue);

        /// <summary>
        /// Passes the numeric value of the ProviderType member, in the same way as the profile
        /// check above.
        /// </summary>
        public static bool IsProviderAppCapEnabled(ProviderType type)
        {
            return SmuiApi.IsShipperProviderTypeAppCapEnabled((int)type);
        }

        [DllImport("Smui.dll")]
        public extern static bool IsShipperEmailNotificationAppCapEnabled();

        public static bool IsEmailNotificationAppCapEnabled()
        {
            return SmuiApi.IsShipperEmailNotificationAppCapEnabled();
        }

        // This returns the current value for the Debug reg setting.
        [DllImport("Smui.dll")]
        public extern static IntPtr ShipperGetRestrictedDebugRegString(
                [MarshalAs(UnmanagedType.LPStr)]string name
            );

        /// <summary>
        /// The name is sent as ANSI text. A null pointer result is returned as null.
        /// </summary>
        public static string GetRestrictedDebugRegString(string name)
        {
            return Marshal.PtrToStringAnsi(SmuiApi.ShipperGetRestrictedDebugRegString(name));
        }

        // This returns the current value for the Debug reg setting.
        [DllImport("Smui.dll")]
        public extern static bool ShipperGetRestrictedDebugRegBool(
            [MarshalAs(UnmanagedType.LPStr)]string name);

        public static bool GetRestrictedDebugRegBool(string name)
        {
            return SmuiApi.ShipperGetRestrictedDebugRegBool(name);
        }
        
        // This returns the current value for the Debug reg setting.
        [DllImport("Smui.dll")]
        public extern static int ShipperGetRestrictedDebugRegInt(
                [MarshalAs(UnmanagedType.LPStr)]string name,
                int defaultValue);

        /// <summary>
        /// The default value goes to the native side, which decides when to return it in place of a
        /// stored setting.
        /// </summary>
        internal static int GetRestrictedDebugRegInt(string name, int defaultValue)
        {
            return SmuiApi.ShipperGetRestrictedDebugRegInt(name, defaultValue);
        }

        #region Windows App Data
        /// <summary>
        /// Builds %APPDATA%\Rensarex Internet Postage\&lt;folderName&gt; as a path only. The folder
        /// is not created or checked for existence.
        /// </summary>
        private static string GetIPostageAppDataFolder(string folderName)
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string spDataFolder = Path.Combine(appData, "Rensarex Internet Postage");
            return Path.Combine(spDataFolder, folderName);
        }

        #endregion // Windows App Data

        /// <summary>
        /// The four size checks below each send the mailpiece's EnumValue to a native predicate and
        /// return its answer unchanged.
        /// </summary>
        internal static bool IsMailpieceLarge(Mailpiece formFactor)
        {
            return SmuiApi.ShipperIsMailpieceLarge(formFactor.EnumValue);
        }

        [DllImport("Smui.dll")]
        public extern static bool ShipperIsMailpieceLarge(int mailpiece);

        internal static bool IsMailpieceSmall(Mailpiece formFactor)
        {
            return SmuiApi.ShipperIsMailpieceSmall(formFactor.EnumValue);
        }

        [DllImport("Smui.dll")]
        public extern static bool ShipperIsMailpieceSmall(int mailpiece);

        internal static bool IsMailpieceLegalSize(Mailpiece formFactor)
        {
            return SmuiApi.ShipperIsMailpieceLegalSize(formFactor.EnumValue);
        }

        [DllImport("Smui.dll")]
        public extern static bool ShipperIsMailpieceLegalSize(int mailpiece);

        internal static bool IsMailpieceFlatRate(Mailpiece formFactor)
        {
            return SmuiApi.ShipperIsMailpieceFlatRate(formFactor.EnumValue);
        }

        [DllImport("Smui.dll")]
        public extern static bool ShipperIsMailpieceFlatRate(int mailpiece);

        /// <summary>
        /// Converts in the opposite direction to GetInternationalService. The native call fills two
        /// ints, and they are wrapped here: one is cast to MailClass and the other builds a new
        /// Mailpiece.
        /// </summary>
        internal static void InternationalServiceToMailClassMailpiece(InternationalService ins, out MailClass mailClass, out Mailpiece mailpiece)
        {
            int mailClassValue;
            int mailpieceValue;
            SmuiApi.ShipperInternationalServiceToMailClassMailpiece((int)ins, out mailClassValue, out mailpieceValue);
            mailClass = (MailClass)mailClassValue;
            mailpiece = new Mailpiece(mailpieceValue);
        }

        [DllImport("Smui.dll")]
        public extern static void ShipperInternationalServiceToMailClassMailpiece(int ins, out int mailClass, out int mailpiece);

        /// <summary>
        /// Combines a mail class and a mailpiece into one InternationalService by casting the
        /// native int result.
        /// </summary>
        internal static InternationalService GetInternationalService(MailClass mc, Mailpiece ff)
        {
            return (InternationalService)SmuiApi.ShipperGetInternationalService((int)mc, ff.EnumValue);
        }

        [DllImport("Smui.dll")]
        public extern static int ShipperGetInternationalService(int mailClass, int mailpiece);

        /// <summary>
        /// The parent window handle is narrowed to an int with ToInt32 before the native call. The
        /// same is done in the progress helpers below.
        /// </summary>
        internal static bool PostbackWarningNag(IntPtr hWndParent)
        {
            return SmuiApi.ShipperPostbackWarningNag(hWndParent.ToInt32());
        }

        [DllImport("Smui.dll")]
        public extern static bool ShipperPostbackWarningNag(int hWndParent);

        /// <summary>
        /// Sends a status message and a done count for the progress window. The message is
        /// marshaled as ANSI.
        /// </summary>
        internal static void ProgressUpdateStatus(IntPtr hWndProgress, string message, int done)
        {
            SmuiApi.ShipperProgressUpdateStatus(hWndProgress.ToInt32(), message, done);
        }

        [DllImport("Smui.dll")]
        public extern static void ShipperProgressUpdateStatus(int hWndParent, [MarshalAs(UnmanagedType.LPStr)] string message, int done);

        /// <summary>
        /// Polled with the owner window handle. It returns the native answer on whether the user
        /// has asked to cancel.
        /// </summary>
        internal static bool ProgressIsCancelRequested(IntPtr ownerHandle)
        {
            return SmuiApi.ShipperProgressIsCancelRequested(ownerHandle.ToInt32());
        }

        [DllImport("Smui.dll")]
        public extern static bool ShipperProgressIsCancelRequested(int hWndParent);    

        /// <summary>
        /// Sets the total that the done counts passed to ProgressUpdateStatus are measured against.
        /// </summary>
        internal static void ProgressSetTotal(IntPtr hWndProgress, int total)
        {
            SmuiApi.ShipperProgressSetTotal(hWndProgress.ToInt32(), total);
        }

        [DllImport("Smui.dll")]
        public extern static void ShipperProgressSetTotal(int hWndProgress, int total);
    }
}
