namespace TalveVo.Properties
{
	using System.Drawing;

	/// <summary>
	/// The add-in's images. Both are blank placeholders.
	/// </summary>
	internal static class Resources
	{
		private static Bitmap helpImage;
		private static Bitmap graphicsBrowse;

		internal static Bitmap help
		{
			get { return helpImage ?? (helpImage = new Bitmap(16, 16)); }
		}

		internal static Bitmap graphics_browse
		{
			get { return graphicsBrowse ?? (graphicsBrowse = new Bitmap(16, 16)); }
		}
	}
}
