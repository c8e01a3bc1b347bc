/*
 * Opens media through an engine object created from a class id, reads stream and frame properties
 * into info objects, decodes frames with a CPU decoder, copies a locked frame's pixels into a
 * System.Drawing bitmap and writes timecodes as SMPTE text. A caller goes TryOpenMedia, GetStream,
 * GetVideoCpuFrameDecoder, GetVideoFrame, then CreateBitmap, each step taking the previous result.
 * The static CLSID_MediaTranscoder is the default engine id shared by ValidateClsids and
 * TryOpenMedia.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using melveLia.Medulla;

namespace melveLia.MedullaClr.MediaClr {
public partial class MedullaMedia {
	/// <summary>
	/// Only an unset id is filled, and only when the installed transcoder isn't disabled; an id
	/// already chosen is kept.
	/// </summary>
	public static void ValidateClsids () {
		if (CLSID_MediaTranscoder == Guid.Empty && !DisableInstalledMediaTranscoder)
			CLSID_MediaTranscoder = MediaCLSID.FFmpegMedia;
	}

	/// <summary>
	/// Opens the file with the engine class clsid (Guid.Empty: CLSID_MediaTranscoder).
	/// </summary>
	public static bool TryOpenMedia (out object media, string fileName, Guid clsid) {
		media = null;
		if (clsid == Guid.Empty)
			clsid = CLSID_MediaTranscoder;
		object obj = NativeModule.CreateObject (clsid);
		if (obj == null)
			return false;
		// When Open fails the engine is disposed and its COM reference released, so media stays
		// null and the caller owns nothing; on success the caller owns the open object.
		if (!((IMedia) obj).Open (fileName)) {
			Medulla.DisposeObject (obj);
			Marshal.ReleaseComObject (obj);
			return false;
		}
		media = obj;
		return true;
	}

	public static IMediaStream GetStream (IMedia media, Guid streamType) {
		IMediaStream stream = media.GetStream (streamType);
		return stream;
	}

	public static VideoStreamInfo GetVideoStreamInfo (IValueSet valueSet) {
		if (valueSet == null)
			return null;
		// A missing or differently typed property keeps its default, such as an empty Size,
		// Guid.Empty, false, TimeCode.Null or Rational.Zero, so a partial value set still gives a
		// whole info object.
		VideoStreamInfo streamInfo = new VideoStreamInfo ();
		streamInfo.Size = GetValue<Size> (valueSet, MediaParam.MediaObjectValue_Size);
		streamInfo.Duration = GetTimeCode (valueSet, MediaParam.MediaObjectValue_Duration);
		streamInfo.FrameRate = GetRational (valueSet, MediaParam.MediaObjectValue_FrameRate);
		streamInfo.PixelAspectRatio = GetRational (valueSet, MediaParam.MediaObjectValue_PixelAspectRatio);
		streamInfo.MediaFormat = GetValue<Guid> (valueSet, MediaParam.MediaObjectValue_MediaFormat);
		streamInfo.VariableRate = GetValue<bool> (valueSet, MediaParam.MediaObjectValue_VariableRate);
		streamInfo.Interlaced = GetValue<bool> (valueSet, MediaParam.MediaObjectValue_Interlaced);
		streamInfo.TopFieldFirst = GetValue<bool> (valueSet, MediaParam.MediaObjectValue_TopFieldFirst);
		return streamInfo;
	}

	public static VideoFrameInfo GetVideoFrameInfo (IValueSet valueSet) {
		if (valueSet == null)
			return null;
		VideoFrameInfo frameInfo = new VideoFrameInfo ();
		frameInfo.Size = GetValue<Size> (valueSet, MediaParam.MediaObjectValue_Size);
		frameInfo.TimeCode = GetTimeCode (valueSet, MediaParam.MediaObjectValue_TimeCode);
		frameInfo.FrameRate = GetRational (valueSet, MediaParam.MediaObjectValue_FrameRate);
		frameInfo.PixelAspectRatio = GetRational (valueSet, MediaParam.MediaObjectValue_PixelAspectRatio);
		frameInfo.MediaFormat = GetValue<Guid> (valueSet, MediaParam.MediaObjectValue_MediaFormat);
		frameInfo.Interlaced = GetValue<bool> (valueSet, MediaParam.MediaObjectValue_Interlaced);
		frameInfo.TopFieldFirst = GetValue<bool> (valueSet, MediaParam.MediaObjectValue_TopFieldFirst);
		return frameInfo;
	}

	private static T GetValue<T> (IValueSet valueSet, Guid paramKey) {
		object value = valueSet.GetValue (paramKey);
		// The is-check turns null, or a boxed value of another type such as an int where a bool is
		// asked, into default(T) rather than an InvalidCastException.
		return value is T ? (T) value : default (T);
	}

	private static TimeCode GetTimeCode (IValueSet valueSet, Guid paramKey) {
		long[] v = GetValue<long[]> (valueSet, paramKey);
		// The first three entries go to TimeCode.From in order; a shorter array throws
		// IndexOutOfRangeException.
		return v == null ? TimeCode.Null : TimeCode.From (v[0], v[1], v[2]);
	}

	private static Rational GetRational (IValueSet valueSet, Guid paramKey) {
		long[] v = GetValue<long[]> (valueSet, paramKey);
		return v == null ? Rational.Zero : Rational.From (v[0], v[1]);
	}

	public static IMediaVideoCpuFrameDecoder GetVideoCpuFrameDecoder (IMediaStream stream) {
		if (stream == null)
			return null;
		IMediaVideoCpuFrameDecoder decoder = stream.CreateVideoCpuFrameDecoder ();
		return decoder;
	}

	public static IMediaFrame GetVideoFrame (
			IMediaVideoCpuFrameDecoder decoder, double tc, Guid format, Guid purpose) {
		IMediaFrame frame = MedullaMedia.GetVideoFrame (
			decoder, Size.Empty, TimeCode.FromSeconds (tc), format, purpose);
		return frame;
	}

	/// <summary>
	/// The frame that tc falls in, or null past the end. Size.Empty: the native size.
	/// </summary>
	public static IMediaFrame GetVideoFrame (IMediaVideoCpuFrameDecoder decoder,
			Size size, TimeCode tc, Guid format, Guid purpose) {
		if (decoder == null)
			return null;
		IMediaFrame frame = decoder.GetFrame (size, tc.Value, tc.Scale, format, purpose);
		return frame;
	}

	public static Bitmap CreateBitmap (IMediaFrame frame, DeinterlaceModeType fields) {
		IObjectLock objectLock;
		// The lock is released in finally even when the conversion throws.
		frame.Lock (out objectLock);
		try {
			return MedullaMedia.CreateBitmapFromLockedFrame (frame, fields);
		} finally {
			frame.Unlock ();
		}
	}

	/// <summary>
	/// A bitmap of a BGRA, BGRX or BGR frame, of all lines or of one field's lines.
	/// </summary>
	public static Bitmap CreateBitmapFromLockedFrame (IMediaFrame frame, DeinterlaceModeType fields) {
		VideoFrameInfo frameInfo = MedullaMedia.GetVideoFrameInfo (frame);
		PixelFormat pixelFormat;
		int bytesPerPixel = 4;
		// BGRA bytes in memory match GDI+ 32bppArgb, BGRX matches 32bppRgb whose fourth byte is
		// ignored, and BGR matches 24bppRgb; any other format returns null before locking.
		if (frameInfo.MediaFormat == MediaParam.MediaFormat_BGRA_UNIT8)
			pixelFormat = PixelFormat.Format32bppArgb;
		else if (frameInfo.MediaFormat == MediaParam.MediaFormat_BGRX_UNIT8)
			pixelFormat = PixelFormat.Format32bppRgb;
		else if (frameInfo.MediaFormat == MediaParam.MediaFormat_BGR_UNIT8) {
			pixelFormat = PixelFormat.Format24bppRgb;
			bytesPerPixel = 3;
		} else
			return null;

		int first = fields == DeinterlaceModeType.OnlyBottomField ? 1 : 0;
		int step = fields == DeinterlaceModeType.None ? 1 : 2;
		int width = frameInfo.Size.Width;
		// Rounds up the count of lines from first in steps of step: height 1080 gives 1080 for
		// None and 540 for either field; height 1081 gives (1081+1)/2 = 541 top lines but
		// (1081-1+1)/2 = 540 bottom lines.
		int height = (frameInfo.Size.Height - first + step - 1) / step;
		// Rows pass through one buffer of width times bytesPerPixel bytes, so only pixel bytes are
		// copied and source and bitmap strides may differ.
		byte[] line = new byte[width * bytesPerPixel];
		IObjectLock objectLock;
		frame.Lock (out objectLock);
		try {
			// No pixel memory or no lines gives null; the finally still unlocks.
			if (objectLock.Data == IntPtr.Zero || height <= 0)
				return null;
			Bitmap bitmap = new Bitmap (width, height, pixelFormat);
			BitmapData data = bitmap.LockBits (new Rectangle (0, 0, width, height), ImageLockMode.WriteOnly, pixelFormat);
			for (int y = 0; y < height; y++) {
				Marshal.Copy (objectLock.Data + (first + y * step) * objectLock.Stride, line, 0, line.Length);
				Marshal.Copy (line, 0, data.Scan0 + y * data.Stride, line.Length);
			}
			bitmap.UnlockBits (data);
			return bitmap;
		} finally {
			frame.Unlock ();
		}
	}

	/// <summary>
	/// "HH:MM:SS:FF" at the nominal rate; dropFrame: SMPTE drop-frame counting, "HH:MM:SS;FF".
	/// </summary>
	public static string SmpteTimeCodeTextFrom (TimeCode tc, bool dropFrame) {
		// Rounding makes 29.97 give 30 and 59.94 give 60; a rate that rounds to 0 makes the
		// divisions throw.
		long fps = (long) Math.Round (tc.Rate);
		long frame = tc.FrameNumber;
		if (dropFrame) {
			// frame numbers 0 and 1 (2 and 3 at 59.94) are skipped every minute but every tenth
			long drop = fps / 15;
			// At 30: drop 2, 17982 real frames per ten minutes, 1798 per dropped minute; at 60
			// drop is 4.
			long framesPer10Minutes = fps * 600 - drop * 9;
			long framesPerMinute = fps * 60 - drop;
			long rest = frame % framesPer10Minutes;
			// Adds back skipped numbers: at 30 fps frame 1800 gains 2 and reads 00:01:00;02, and
			// frame 17982 gains 18, reading 00:10:00;00.
			frame += drop * 9 * (frame / framesPer10Minutes);
			if (rest > drop)
				frame += drop * ((rest - drop) / framesPerMinute);
		}
		// Without drop frame, frame 90 at 25 fps gives 3 seconds and "00:00:03:15".
		long seconds = frame / fps;
		string s = string.Format ("{0:00}:{1:00}:{2:00}{3}{4:00}", seconds / 3600, seconds / 60 % 60,
			seconds % 60, dropFrame ? ';' : ':', frame % fps);
		return s;
	}
} // public class MedullaMedia

} // namespace melveLia.MedullaClr.MediaClr
