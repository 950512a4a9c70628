namespace TalveVo
{
	using System;
	using System.Security.Permissions;


	[Serializable]
	internal class LoginRequiredException : LoginException
	{
		/// <summary>
		/// The caller supplies the message; only the HResult is fixed.
		/// </summary>
		public LoginRequiredException(string message) : base(HResults.TALVEVO_LOGIN_REQUIRED, message)
		{
		}
	}

	/// <summary>
	/// This exception is for when the server returns a different customer ID than expected
	/// </summary>
	[Serializable]
	internal class UserChangedException : LoginException
	{
		/// <summary>
		/// Both IDs are kept so a handler can compare the customer that was expected with the one
		/// the server returned.
		/// </summary>
		public readonly int OldCustomerID;
		public readonly int NewCustomerID;

		public UserChangedException(int oldCustomerID, int newCustomerID) : base(HResults.TALVEVO_USER_CHANGED, "User changed during authentication")
		{
			this.OldCustomerID = oldCustomerID;
			this.NewCustomerID = newCustomerID;
		}
	}
}
