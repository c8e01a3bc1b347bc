// Opens a media file, prints its video stream, decodes one frame and saves it as PNG:
//   mono example/bin/Debug/net48/MedullaExample.exe FILE [SECONDS] [OUT.png]
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using melveLia.MedullaClr.MediaClr;

static class Program
{
  static int Main(string[] args)
  {
    if (args.Length < 1)
    {
      Console.Error.WriteLine("usage: MedullaExample.exe FILE [SECONDS] [OUT.png]");
      // Exit codes: 2 for a usage error, 1 when the file can't be opened or has no frame at that
      // time, 0 on success.
      return 2;
    }
    // Parsed with the invariant culture, so "1.5" means one and a half seconds under any locale;
    // with no second argument the frame at 0 s is taken.
    double seconds = args.Length > 1 ? double.Parse(args[1], CultureInfo.InvariantCulture) : 0;
    SuperMedia media;
    try
    {
      media = SuperMedia.FromPath(args[0]);
    }
    catch (Exception e)
    {
      Console.Error.WriteLine(args[0] + ": " + e.Message);
      return 1;
    }
    // Opening failure is handled both as a thrown exception and as a null result, and both exit
    // with 1.
    if (media == null)
    {
      Console.Error.WriteLine(args[0] + ": can't be opened");
      return 1;
    }
    using (media)
    {
      VideoStreamInfo stream = media.VideoStreamInf;
      Console.WriteLine("Path: " + media.Path);
      Console.WriteLine("Stream: " + stream);
      Console.WriteLine("Duration: " + MedullaMedia.SmpteTimeCodeTextFrom(stream.Duration));
      using (SuperVidFrame frame = (SuperVidFrame)media.GetVideoFrame(seconds))
      {
        // A null frame is allowed inside using; Dispose is just skipped for it.
        if (frame == null)
        {
          Console.Error.WriteLine("no frame at " + seconds + " s");
          return 1;
        }
        Console.WriteLine("Frame: " + frame.VideoFrameInf);
        if (args.Length > 2)
        {
          using (Bitmap bitmap = frame.CreateBitmap(MedullaMedia.DeinterlaceModeType.None))
            bitmap.Save(args[2], ImageFormat.Png);
          Console.WriteLine("Saved: " + args[2]);
        }
      }
    }
    return 0;
  }
}
