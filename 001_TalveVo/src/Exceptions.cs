/*
 * Defines the program's exception types, each pairing a member of HResults with a message and an
 * optional inner exception. Every constructor chains down to one that passes its code to
 * TalveVoException, or to BatchServerException for WebStoreException, and TalveVoException stores
 * that code in Exception.HResult. The ODBC and XML import errors also keep the profile, and the
 * connection string or file name, that the failure concerns. Shorter overloads fill in a default
 * message or a null inner exception.
 */
using System;
using TalveVo.Profiles;

namespace TalveVo
{
    /// <summary>
    /// Subclasses can be told apart by the numeric code as well as by their type, because each one
    /// hands a distinct HResults member to this base.
    /// </summary>
    internal class TalveVoException : System.Exception
    {
        /// <summary>
        /// Protected, so only derived types construct it; the overload passes a null inner
        /// exception.
        /// </summary>
        protected TalveVoException(HResults hresult, string message)
            : this(hresult, message, null)
        {
        }

        protected TalveVoException(HResults hresult, string message, Exception innerException)
            : base(message, innerException)
        {
            // Casting the enum replaces the default HResult assigned by System.Exception with this
            // error's own code.
            this.HResult = (int)hresult;
        }

        /// <summary>
        /// Returns the value set in the constructor, the same as reading the HResult property.
        /// </summary>
        public int GetHResult()
        {
            return this.HResult;
        }
    }

    internal class OdbcConnectionException : TalveVoException
    {
        readonly Profile Profile;
        readonly string ConnectionString;

        /// <summary>
        /// The message is fixed; the profile and connection string are stored in read-only fields
        /// that are set only here.
        /// </summary>
        public OdbcConnectionException(Profile profile, string connectionString, Exception innerException)
            : base(HResults.TALVEVO_ODBC_CONNECTION_ERROR, "ODBC Connection Error", innerException)
        {
            this.Profile = profile;
            this.ConnectionString = connectionString;
        }

        public OdbcConnectionException(Profile profile, string connectionString)
            : this(profile, connectionString, null)
        {
        }
    }

    internal class AuthenticationException : TalveVoException
    {
        /// <summary>
        /// All overloads end at the two-argument constructor, defaulting the message to
        /// "Authentication Error" and the inner exception to null.
        /// </summary>
        public AuthenticationException()
            : this("Authentication Error")
        {
        }

        public AuthenticationException(string message)
            : this(message, null)
        {
        }

        public AuthenticationException(Exception innerException)
            : this("Authentication Error", innerException)
        {
        }

        public AuthenticationException(string message, Exception innerException)
            : base(HResults.TALVEVO_AUTHENTICATION_ERROR, message, innerException)
        {
        }
    }

    internal class LoginException : TalveVoException
    {
        /// <summary>
        /// Its only constructor is protected and takes no inner exception, so a derived class must
        /// choose the code and the message.
        /// </summary>
        protected LoginException(HResults hresult, string message)
            : base(hresult, message)
        {
        }
    }

    internal class XmlImportNotFoundException : TalveVoException
    {
        readonly Profile Profile;
        readonly string XmlFileName;

        /// <summary>
        /// Follows the OdbcConnectionException pattern; the code separates a missing file from the
        /// format error raised by XmlImportFormatException.
        /// </summary>
        public XmlImportNotFoundException(Profile profile, string xmlFileName, Exception innerException)
            : base(HResults.TALVEVO_XML_IMPORT_FILE_NOT_FOUND, "XML Import file not found", innerException)
        {
            Profile = profile;
            XmlFileName = xmlFileName;
        }

        public XmlImportNotFoundException(Profile profile, string xmlFileName)
            : this(profile, xmlFileName, null)
        {
        }
    }

    internal class XmlImportFormatException : TalveVoException
    {
        readonly Profile Profile;
        readonly string XmlFileName;

        public XmlImportFormatException(Profile profile, string xmlFileName, Exception innerException)
            : base(HResults.TALVEVO_XML_IMPORT_FILE_FORMAT_ERROR, "XML Import format error", innerException)
        {
            Profile = profile;
            XmlFileName = xmlFileName;
        }

        public XmlImportFormatException(Profile profile, string xmlFileName)
            : this(profile, xmlFileName, null)
        {
        }
    }

    /// <summary>
    /// Derives from BatchServerException rather than TalveVoException, so a handler catching
    /// BatchServerException also receives store errors.
    /// </summary>
    internal class WebStoreException : BatchServerException
    {
        public WebStoreException(string message)
            : this(message, null)
        {
        }

        /// <summary>
        /// The code is still drawn from HResults, passed through BatchServerException's constructor
        /// rather than TalveVoException's.
        /// </summary>
        public WebStoreException(string message, Exception innerException)
            : base(HResults.TALVEVO_WEBSTORE_ERROR, message, innerException)
        {
        }
    }

    /// <summary>
    /// Shares its name with System.TimeoutException; inside namespace TalveVo the unqualified name
    /// binds to this class, and it is not caught by a catch for the System type.
    /// </summary>
    internal class TimeoutException : TalveVoException
    {
        /// <summary>
        /// With no arguments, the message defaults to "Timeout Error" and the inner exception to
        /// null.
        /// </summary>
        public TimeoutException()
            : this("Timeout Error", null)
        {
        }

        public TimeoutException(string message)
            : this(message, null)
        {
        }

        public TimeoutException(Exception innerException)
            : this("Timeout Error", innerException)
        {
        }

        public TimeoutException(string message, Exception innerException)
            : base(HResults.TALVEVO_TIMEOUT_ERROR, message, innerException)
        {
        }
    }
}
