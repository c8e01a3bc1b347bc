using System;
using System.IO;
using System.Drawing;
using melveLia.Medulla;

namespace melveLia.MedullaClr.MediaClr {

/// <summary>
/// Abstract view of one decoded frame; implementations hold the native frame and release it in
/// Close.
/// </summary>
public abstract class ISuperVidFrame {
	public abstract IMediaFrame Frame {
		get;
	}

	public abstract VideoFrameInfo VideoFrameInf {
		get;
	}

	/// <summary>
	/// Close resources quickly.
	/// </summary>
	public abstract void Close ();

	public abstract Bitmap CreateBitmap (MedullaMedia.DeinterlaceModeType fields);
} // public class ISuperVidFrame


/// <summary>
/// Abstract view of one opened media file and its video stream. The overloads below all end in the
/// two abstract overloads that take a size, so implementations only need to override those.
/// </summary>
public abstract class ISuperMedia {
	public abstract string Path {
		get;
	}

	public abstract IMedia Media {
		get;
	}

	public abstract IMediaStream VideoStream {
		get;
	}

	public abstract VideoStreamInfo VideoStreamInf {
		get;
	}

	public abstract IMediaVideoCpuFrameDecoder VideoCpuFrameDecoder {
		get;
	}

	/// <summary>
	/// Get decoded frame in BGR uint8 format at the float with the size of the
	/// native media resolution.
	/// </summary>
	/// <param name="time">time in seconds.</param>
	public ISuperVidFrame GetVideoFrame (double time) {
		ISuperVidFrame frame;
		TimeCode tc = TimeCode.FromSeconds (time);
		// The format defaults to BGR uint8 here; use the Guid overload for other formats.
		frame = GetVideoFrame (tc, MediaParam.MediaFormat_BGR_UNIT8);
		return frame;
	}

	/// <summary>
	/// Get decoded frame in any format at the float with the size of the
	/// native media resolution.
	/// </summary>
	/// <param name="time">time in seconds.</param>
	public ISuperVidFrame GetVideoFrame (double time, Guid format) {
		ISuperVidFrame frame;
		TimeCode tc = TimeCode.FromSeconds (time);
		frame = GetVideoFrame (tc, format);
		return frame;
	}

	/// <summary>
	/// Get decoded frame in any format at the float with the size of the
	/// native media resolution.
	/// </summary>
	public ISuperVidFrame GetVideoFrame (TimeCode tc, Guid format) {
		// Size.Empty asks for the native media resolution and both fields of interlaced video.
		ISuperVidFrame frame = GetVideoFrame (Size.Empty, tc, format);
		return frame;
	}

	/// <summary>
	/// Get decoded frame in any format at the float with the given framesize.
	/// Use Size.Empty as size parameter to get the size of the native media
	/// resolution. GetVideoFrame renders the full phyiscal size of interlaced
	/// video including both fields.
	/// </summary>
	public abstract ISuperVidFrame GetVideoFrame (Size size, TimeCode tc, Guid format);

	/// <summary>
	/// Retrieve a display frame in BGR uint8 format at the float with the size of the
	/// native media resolution. Interlacing has been removed in case of interlaced
	/// video sources.
	/// </summary>
	/// <param name="time">time in seconds.</param>
	public ISuperVidFrame GetDisplayVideoFrame (double time) {
		ISuperVidFrame frame;
		TimeCode tc = TimeCode.FromSeconds (time);
		frame = GetDisplayVideoFrame (tc, MediaParam.MediaFormat_BGR_UNIT8);
		return frame;
	}

	/// <summary>
	/// Retrieve a display frame in any format at the float with the size of the
	/// native media resolution. Interlacing has been removed in case of interlaced
	/// video sources.
	/// </summary>
	/// <param name="time">time in seconds.</param>
	public ISuperVidFrame GetDisplayVideoFrame (double time, Guid format) {
		ISuperVidFrame frame;
		TimeCode tc = TimeCode.FromSeconds (time);
		frame = GetDisplayVideoFrame (tc, format);
		return frame;
	}

	/// <summary>
	/// Retrieve a display frame in any format at the float with the size of the
	/// native media resolution. Interlacing has been removed in case of interlaced
	/// video sources.
	/// </summary>
	public ISuperVidFrame GetDisplayVideoFrame (TimeCode tc, Guid format) {
		// Size.Empty asks for the native resolution; for interlaced sources the result is smaller,
		// since only one field is kept.
		ISuperVidFrame frame = GetDisplayVideoFrame (Size.Empty, tc, format);
		return frame;
	}

	/// <summary>
	/// Retrieve a display frame in any format at the float with the given framesize.
	/// Use Size.Empty as size parameter to get the size of the native media
	/// resolution. GetDisplayVideoFrame renders reduced size of interlaced
	/// video including only topfield or only bottomfield. Thus, timecode within
	/// interlaced media is corrected to the original timecode retrieved from
	/// file media.
	/// </summary>
	public abstract ISuperVidFrame GetDisplayVideoFrame (Size size, TimeCode tc, Guid format);

	/// <summary>
	/// Close resources quickly.
	/// </summary>
	public abstract void Close ();
} // public class ISuperMedia
} // namespace melveLia.MedullaClr.MediaClr
