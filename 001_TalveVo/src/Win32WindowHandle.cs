using System;
using System.Windows.Forms;

namespace TalveVo
{
	/// <summary>
	/// This class provides a way to expose the
	/// window handle as an IWin32Window
	/// So that controls can specify a parent
	/// </summary>
	public class Win32WindowHandle : IWin32Window
	{
		private IntPtr handle;
		public Win32WindowHandle(IntPtr handle)
		{
			this.handle = handle;
		}

		#region IWin32Window Members

		/// <summary>
		/// Explicit interface implementation, so Handle is reachable only through an IWin32Window
		/// reference, not on this class directly.
		/// </summary>
		IntPtr System.Windows.Forms.IWin32Window.Handle
		{
			get { return handle; }
		}

		#endregion
	}
}
