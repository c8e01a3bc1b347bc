/*
 * Two disposable wrappers expose a Medulla IMediaFrame through ISuperVidFrame. Each releases its
 * COM reference in Close, which both Dispose and the finalizer call, then nulls the field so later
 * calls do nothing. SuperVidFrame also calls Medulla.DisposeObject before releasing the reference.
 * SuperDisplayVidFrame instead takes a frame lock in CreateBitmap and gives it up in Close.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using melveLia.Medulla;

namespace melveLia.MedullaClr.MediaClr {
/// <summary>
/// Convenience wrapper for medulla media frame interface.
/// </summary>
public class SuperVidFrame: ISuperVidFrame, IDisposable {
	/// <summary>
	/// The wrapper owns this reference: Close releases it, so callers must not release it
	/// separately.
	/// </summary>
	private IMediaFrame mFrame;

	public SuperVidFrame (IMediaFrame frame) {
		mFrame = frame;
	}

	/// <summary>
	/// On the finalizer path Close still runs, so a frame that was never disposed is released on
	/// the finalizer thread.
	/// </summary>
	~SuperVidFrame () {
		Dispose (false);
	}

	public override IMediaFrame Frame {
		get {
			return mFrame;
		}
	}

	public override VideoFrameInfo VideoFrameInf {
		get {
			VideoFrameInfo frameInfo = MedullaMedia.GetVideoFrameInfo (mFrame);
			return frameInfo;
		}
	}

	/// <summary>
	/// Close resources quickly.
	/// </summary>
	public override void Close () {
		// DisposeObject runs while the reference is still valid, before ReleaseComObject; nulling
		// it afterwards makes a second Close a no-op and makes CreateBitmap return null.
		if (mFrame != null) {
			Medulla.DisposeObject (mFrame);
			Marshal.ReleaseComObject (mFrame);
			mFrame = null;
		}
	}

	public override Bitmap CreateBitmap (MedullaMedia.DeinterlaceModeType fields) {
		Bitmap bitmap;
		if (mFrame == null)
			return null;
		bitmap = MedullaMedia.CreateBitmap (mFrame, fields);
		return bitmap;
	}

	protected virtual void Dispose (bool disposing) {
		if (disposing) {
			ReleaseOnDispose ();
		} else {
			ReleaseOnFinalize ();
		}
	}

	private void ReleaseOnDispose () {
		Close ();
	}

	private void ReleaseOnFinalize () {
		Close ();
	}

	public void Dispose () {
		Dispose (true);
		// Close has already run, so the finalizer no longer needs to.
		GC.SuppressFinalize (this);
	}
} // public class SuperVidFrame


/// <summary>
/// Convenience wrapper for medulla media frame.
/// </summary>
public partial class SuperDisplayVidFrame: ISuperVidFrame, IDisposable {
	private IMediaFrame mFrame;
	/// <summary>
	/// Set to null in the constructor.
	/// </summary>
	private unsafe IObjectLock* mObjectLock;

	public unsafe SuperDisplayVidFrame (IMediaFrame frame) {
		mFrame = frame;
		mObjectLock = null;
	}

	~SuperDisplayVidFrame () {
		Dispose (false);
	}

	public override IMediaFrame Frame {
		get {
			return mFrame;
		}
	}

	public override VideoFrameInfo VideoFrameInf {
		get {
			VideoFrameInfo frameInfo = MedullaMedia.GetVideoFrameInfo (mFrame);
			return frameInfo;
		}
	}

	/// <summary>
	/// Close resources quickly.
	/// </summary>
	public override void Close () {
		// Unlock runs before the frame reference is released. Unlike SuperVidFrame, no
		// DisposeObject call is made here.
		Unlock ();
		if (mFrame != null) {
			Marshal.ReleaseComObject (mFrame);
			mFrame = null;
		}
	}

	public override Bitmap CreateBitmap (MedullaMedia.DeinterlaceModeType fields) {
		Bitmap bitmap;
		// A failed Lock returns null. Otherwise the lock is kept after the bitmap is built and
		// lasts until Close calls Unlock.
		if (!Lock ())
			return null;
		bitmap = MedullaMedia.CreateBitmapFromLockedFrame (mFrame, fields);
		return bitmap;
	}

	protected virtual void Dispose (bool disposing) {
		if (disposing) {
			ReleaseOnDispose ();
		} else {
			ReleaseOnFinalize ();
		}
	}

	private void ReleaseOnDispose () {
		Close ();
	}

	private void ReleaseOnFinalize () {
		Close ();
	}

	public void Dispose () {
		Dispose (true);
		GC.SuppressFinalize (this);
	}
} // public class SuperDisplayVidFrame

} // namespace melveLia.MedullaClr.MediaClr
