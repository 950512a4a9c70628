/*
 * Defines exceptions for profile and order lookups, each pairing a fixed HResults code with a
 * fixed message. Most derive from ProfileException, which records the profile ID and, when given,
 * a name; OrderIdNotFoundException derives from TalveVoException directly and keeps its profile
 * and order ID private.
 */
namespace TalveVo
{
	using System;

	using TalveVo.Profiles;

	[Serializable]
	internal class ProfileException : TalveVoException
	{
		public readonly string ProfileID;
		public readonly string ProfileName;

		/// <summary>
		/// Leaves ProfileName null; only the four-argument constructor sets it.
		/// </summary>
		protected ProfileException(HResults hresult, string id, string message) : base(hresult, message)
		{
			this.ProfileID = id;
		}
		protected ProfileException(HResults hresult, string id, string name, string message) : base(hresult, message)
		{
			this.ProfileID = id;
			this.ProfileName = name;
		}
	}

	[Serializable]
	internal class ProfileNotFoundException : ProfileException
	{
		/// <summary>
		/// Passes string.Empty as the name, so ProfileName is empty rather than null here.
		/// </summary>
		public ProfileNotFoundException(string id) : this(id, string.Empty)
		{
		}
		public ProfileNotFoundException(string id, string name) : base(HResults.TALVEVO_PROFILE_ID_NOT_FOUND, id, name, "Profile not found or cannot be accessed")
		{
		}
	}

	[Serializable]
	internal class ProfileFormatException : ProfileException
	{
		/// <summary>
		/// The file path is stored in ProfileID, and ProfileName stays null.
		/// </summary>
		public ProfileFormatException(string path) : base(HResults.TALVEVO_BAD_PROFILE_FILE_FORMAT, path, "Unrecognized file format")
		{
		}
	}

	[Serializable]
	internal class DuplicateProfileIdException : ProfileException
	{
		public DuplicateProfileIdException(string id) : base(HResults.TALVEVO_DUPLICATE_PROFILE_ID, id, "Duplicate Profile ID")
		{
		}
	}

	[Serializable]
	internal class OrderIdNotFoundException : TalveVoException
	{
		private readonly Profile Profile;
		private readonly string OrderId;
		private const string format = "Order ID \"{0}\" was not found.";

		/// <summary>
		/// Example: orderId A1 yields the message Order ID "A1" was not found.
		/// </summary>
		public OrderIdNotFoundException(Profile profile, string orderId) : base(HResults.TALVEVO_ORDER_ID_NOT_FOUND, string.Format(format, orderId))
		{
			this.Profile = profile;
			this.OrderId = orderId;
		}
	}

	[Serializable]
	internal class OrderDateNotMappedException : ProfileException
	{
		private readonly Profile Profile;

		/// <summary>
		/// Reads profile.ID before the body runs, so a null profile throws NullReferenceException
		/// instead.
		/// </summary>
		public OrderDateNotMappedException(Profile profile) : base(HResults.TALVEVO_ORDER_DATE_NOT_MAPPED, profile.ID, "Order Date is required for Batch Order processing")
		{
			this.Profile = profile;
		}
	}
}
