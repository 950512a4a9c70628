namespace TalveVo
{
	using System;

	/// <summary>
	/// Unlike the other exceptions here, this type is not marked Serializable.
	/// </summary>
	internal class BatchServerException : TalveVoException
	{
		protected BatchServerException(HResults hresult, string message, Exception innerException) : base(hresult, message, innerException)
		{
		}
		public BatchServerException(string message, Exception innerException) : this(HResults.TALVEVO_BATCH_SERVER_ERROR, message, innerException)
		{
		}

		/// <summary>
		/// Falls back to the generic message "Server Error" and the TALVEVO_BATCH_SERVER_ERROR code.
		/// </summary>
		public BatchServerException(Exception innerException) : this("Server Error", innerException)
		{
		}
	}
}
