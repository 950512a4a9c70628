namespace Selteza.Shared.Security.Encryption
{
	using System;
	using System.Security.Cryptography;
	using System.Text;

	/// <summary>
	/// Protects passwords and connection strings in profile files for the current user.
	/// </summary>
	public static class Crypt
	{
		/// <summary>
		/// Returns Base64 text, so the result is safe inside XML; null stays null.
		/// </summary>
		public static string Encrypt(string plainText)
		{
			if (plainText == null)
				return null;
			byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText), null, DataProtectionScope.CurrentUser);
			return Convert.ToBase64String(data);
		}

		/// <summary>
		/// Throws on text that Encrypt did not make.
		/// </summary>
		public static string Decrypt(string cipherText)
		{
			byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(cipherText), null, DataProtectionScope.CurrentUser);
			return Encoding.UTF8.GetString(data);
		}
	}
}
