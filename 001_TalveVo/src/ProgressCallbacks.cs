/*
 * Forwards progress totals, status text and cancel checks to the native progress API for one owner
 * window, and does nothing when built without an owner handle.
 */
using System;

namespace TalveVo
{
	/// <summary>
	/// wrapping the native callback
	/// </summary>
	internal class ProgressCallbacks
	{
		private bool cancelRequested = false;
		private IntPtr ownerHandle = IntPtr.Zero;

		internal ProgressCallbacks() { }
		internal ProgressCallbacks(IntPtr ownerHandle)
			{ this.ownerHandle = ownerHandle; }

		internal void SetTotal(int total)
		{
			if (ownerHandle != IntPtr.Zero)
				SmuiApi.ProgressSetTotal(ownerHandle, total);
		}

		internal void UpdateStatus(string message, int done)
		{
			if (ownerHandle != IntPtr.Zero)
				SmuiApi.ProgressUpdateStatus(ownerHandle, message, done);
		}

		internal bool IsCancelRequested()
		{
			// With no owner this is skipped, so the result stays false.
			if (ownerHandle != IntPtr.Zero)
				cancelRequested = SmuiApi.ProgressIsCancelRequested(ownerHandle);
            return cancelRequested;
		}
	}
}
