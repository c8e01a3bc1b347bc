using System;
using System.Runtime.InteropServices;
using melveLia.Medulla;

namespace melveLia.MedullaClr.MediaClr {
public partial class SuperDisplayVidFrame {
	/// <summary>
	/// Locks the frame's pixels in memory until Unlock or Close.
	/// </summary>
	public unsafe bool Lock () {
		if (mObjectLock != null)
			return true;
		if (mFrame == null)
			return false;
		IObjectLock* objectLock = (IObjectLock*) Marshal.AllocHGlobal (sizeof (IObjectLock));
		mFrame.Lock (out *objectLock);
		mObjectLock = objectLock;
		return true;
	}

	public unsafe void Unlock () {
		if (mObjectLock == null)
			return;
		if (mFrame != null)
			mFrame.Unlock ();
		Marshal.FreeHGlobal ((IntPtr) mObjectLock);
		mObjectLock = null;
	}
} // public class SuperDisplayVidFrame

} // namespace melveLia.MedullaClr.MediaClr
