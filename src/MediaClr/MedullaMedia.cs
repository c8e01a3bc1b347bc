/*
 * Static helpers around the Medulla media interfaces: file-suffix filter strings, service opt-out
 * flags, stream and frame lookups, bitmap copying and readable duration text. Most methods are
 * thin forwards to an overload of MedullaMedia that takes more parameters. Each forward fills in a
 * fixed value such as Guid.Empty, the video stream type, BGRA uint8 format or false. Settings
 * objects reach the typed info readers through GetValueSet, which turns a null settings object
 * into a null value set instead of throwing at that step.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using melveLia.Medulla;

namespace melveLia.MedullaClr.MediaClr {
public partial class MedullaMedia {
	public static Guid CLSID_MediaTranscoder = new Guid ();


	// you can add more media types to this string
	// each is seperated by a semicolon
	// the constant string defines media suffix patterns of image streams
	public static string ImageSuffixPattern = "*.jpg;*.tif;*.png;*.tga;*.gif;*.bmp;*.dpx";

	// the constant string defines media suffix patterns of video streams
	public static string VideoSuffixPattern = "*.mov;*.mpg;*.mpeg;*.mp4;*.mts;*.m2t;*.m2ts;*.m2v;*.avi;*.wmv;*.mxf;*.vob;*.vcd;*.3gp;*.mkv;*.tod;*.mod";

	// the constant string defines media suffix patterns of video and image streams
	/// <summary>
	/// VideoSuffixPattern + ";" + ImageSuffixPattern
	/// </summary>
	public static string MediaSuffixPattern =
		MedullaMedia.VideoSuffixPattern + ";" + MedullaMedia.ImageSuffixPattern;

	/// <summary>
	/// "Media|" + MediaSuffixPattern + "|All|*.*"
	/// </summary>
	public static string MediaFileSuffixPattern =
		"Media|" + MedullaMedia.MediaSuffixPattern + "|All|*.*";

	/// <summary>
	/// HasInstalledMediaFileImportService checks this before the native query, so setting it to
	/// true reports the service as absent without calling NativeModule.
	/// </summary>
	public static bool DisableInstalledMediaFileImportService = false;
	public static bool DisableInstalledMediaTranscoder = false;

	/// <summary>
	/// The numeric values are explicit and not in declaration order (None 0, OnlyTopField 1,
	/// OnlyBottomField 2), so any code that stores or compares them as integers depends on these
	/// numbers.
	/// </summary>
	public enum DeinterlaceModeType {
		None = 0,
		OnlyBottomField = 2,
		OnlyTopField = 1,
	}

	/// <summary>
	/// Runs once before any static member is first used, after the field initializers, so
	/// CLSID_MediaTranscoder ends up holding the value assigned here.
	/// </summary>
	static MedullaMedia () {
		CLSID_MediaTranscoder = Guid.Empty;
	}

	/// <summary>
	/// ValidateClsids runs first, then the opt-out flag, then the native check; the result is true
	/// only when the flag is false and NativeModule reports the service as installed.
	/// </summary>
	public static bool HasInstalledMediaFileImportService () {
		ValidateClsids ();
		if (DisableInstalledMediaFileImportService)
			return false;
		if (!NativeModule.IsMediaFileImportServiceInstalled ())
			return false;
		return true;
	}

	/// <summary>
	/// Passes Guid.Empty as the third argument of the three-parameter overload and returns its
	/// result and out value unchanged.
	/// </summary>
	public static bool TryOpenMedia (out object media, string fileName) {
		ValidateClsids ();
		bool b = MedullaMedia.TryOpenMedia (out media, fileName, Guid.Empty);
		return b;
	}

	public static IMediaStream GetVideoStream (IMedia media) {
		IMediaStream stream = MedullaMedia.GetStream (media, MediaParam.StreamType_Video);
		return stream;
	}

	public static VideoStreamInfo GetVideoStreamInfo (IMediaStream stream) {
		IValueSet valueSet = MedullaMedia.GetValueSet (stream);
		VideoStreamInfo streamInfo = MedullaMedia.GetVideoStreamInfo (valueSet);
		return streamInfo;
	}

	public static VideoStreamInfo GetVideoStreamInfo (IMediaSettings settings) {
		IValueSet valueSet = MedullaMedia.GetValueSet (settings);
		VideoStreamInfo streamInfo = MedullaMedia.GetVideoStreamInfo (valueSet);
		return streamInfo;
	}

	public static IMediaVideoCpuFrameDecoder GetVideoCpuFrameDecoder (IMedia media) {
		IMediaStream videoStream = MedullaMedia.GetVideoStream (media);
		IMediaVideoCpuFrameDecoder decoder = MedullaMedia.GetVideoCpuFrameDecoder (videoStream);
		return decoder;
	}

	/// <summary>
	/// The decode format is fixed to BGRA uint8 here, so callers choose only the purpose; tc is a
	/// plain double and is passed through as is.
	/// </summary>
	public static IMediaFrame GetVideoFrame (
			IMediaVideoCpuFrameDecoder decoder, double tc, Guid purpose) {
		IMediaFrame frame = MedullaMedia.GetVideoFrame (
			decoder, tc, MediaParam.MediaFormat_BGRA_UNIT8, purpose);
		return frame;
	}

	public static VideoFrameInfo GetVideoFrameInfo (IMediaFrame frame) {
		// The cast selects the IMediaSettings overload rather than calling this same method again.
		VideoFrameInfo frameInfo = MedullaMedia.GetVideoFrameInfo ((IMediaSettings) frame);
		return frameInfo;
	}

	public static VideoFrameInfo GetVideoFrameInfo (IMediaSettings settings) {
		IValueSet valueSet = MedullaMedia.GetValueSet (settings);
		VideoFrameInfo frameInfo = MedullaMedia.GetVideoFrameInfo (valueSet);
		return frameInfo;
	}

	public static string SmpteTimeCodeTextFrom (TimeCode tc) {
		string s = MedullaMedia.SmpteTimeCodeTextFrom (tc, false);
		return s;
	}

	/// <summary>
	/// Makes a 24-bit RGB copy at the same pixel size. The background is filled first because the
	/// clone has no alpha, so transparent source pixels come out as backgroundColor. Source and
	/// destination rectangles are equal and measured in pixels, so the image is not scaled. The
	/// Graphics is disposed in finally, and the returned Bitmap belongs to the caller.
	/// </summary>
	public static Bitmap CloneBitmap (Image image, Color backgroundColor) {
		Graphics g = null;
		Bitmap clone = null;
		try {
			Rectangle rect = new Rectangle (0, 0, image.Width, image.Height);
			clone = new Bitmap (image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			g = Graphics.FromImage (clone);
			using (SolidBrush brush = new SolidBrush (backgroundColor))
				g.FillRectangle (brush, rect);
			g.DrawImage (image, rect, rect, GraphicsUnit.Pixel);
		} finally {
			if (g != null)
				g.Dispose ();
		}
		return clone;
	}

	/// <summary>
	/// A null settings object gives a null value set instead of an exception, since casting a null
	/// object also gives null.
	/// </summary>
	public static IValueSet GetValueSet (IMediaSettings settings) {
		object valueSetObj = null;
		if (settings != null)
			settings.GetValueSet (out valueSetObj);
		IValueSet valueSet = (IValueSet) valueSetObj;
		return valueSet;
	}

	public static string GetString (IMediaSettings settings, Guid paramKey) {
		IValueSet valueSet = MedullaMedia.GetValueSet (settings);
		// Guards against the null value set, so a null settings object leads to a null string.
		if (valueSet == null)
			return null;
		string value = Medulla.GetString (valueSet, paramKey);
		return value;
	}

	public static string GetPath (IMediaSettings settings) {
		string s = MedullaMedia.GetString (settings, MediaParam.MediaObjectValue_Path);
		return s;
	}

	/// <summary>
	/// Builds text such as "1 hour  2 minutes  ", with two spaces after each part. An empty input,
	/// such as 0, gives an empty string, not null.
	/// </summary>
	public static string HumanDurationTimeText (double time, string textSecond,
			string textSeconds, string textMinute, string textMinutes, string textHour,
			string textHours) {
		string s = null;
		int nowMinutes;
		int nowHours;
		int i;

		s = "";

		double originalTime = time;
		nowHours = (int) (time/3600);

		// Hours are split off only when the matching label is non-empty. Example: 3725 s with both
		// hour labels set gives nowHours 1 and leaves 125 s. With textHour empty, nowHours becomes
		// 0 and all 3725 s go to the minutes step, which gives 62.
		if (nowHours == 1 && !string.IsNullOrEmpty (textHour) ||
				nowHours > 1 && !string.IsNullOrEmpty (textHours))
			time -= nowHours * 3600;
		else
			nowHours = 0;

		nowMinutes = (int) (time/60);

		if (nowMinutes == 1 && !string.IsNullOrEmpty (textMinute) ||
				nowMinutes > 1 && !string.IsNullOrEmpty (textMinutes))
			time -= nowMinutes * 60;
		else
			nowMinutes = 0;

		// These are the whole seconds left after hours and minutes are removed; any fraction is
		// truncated.
		i = (int) time;

		if (nowHours == 1 && !string.IsNullOrEmpty (textHour)) {
			s = s + String.Format("{0} {1}  ", nowHours, textHour);
		} else if (nowHours > 0) {
			s = s + String.Format("{0} {1}  ", nowHours, textHours);
		}

		// Minutes and seconds are shown only for durations below 28800 seconds; at or above that,
		// only hours appear.
		if (originalTime < 28800) {

			if (nowMinutes == 1 && !string.IsNullOrEmpty (textMinute)) {
				s = s + String.Format("{0} {1}  ", nowMinutes, textMinute);
			} else if (nowMinutes > 0){
				s = s + String.Format("{0} {1}  ", nowMinutes, textMinutes);
			}

			// Seconds appear only below 480 seconds and when more than 3. Example: 200 s gives "3
			// minutes  20 seconds  ", while 3725 s gives only "1 hour  2 minutes  ".
			if (originalTime < 480 && i > 3) {

				if (i == 1 && !string.IsNullOrEmpty (textSecond)) {
					s = s + String.Format("{0} {1}  ", i, textSecond);
				} else if (i > 0) {
					s = s + String.Format("{0} {1}  ", i, textSeconds);
				}
			}
		}
		return s;
	}
} // public class MedullaMedia

} // namespace melveLia.MedullaClr.MediaClr
