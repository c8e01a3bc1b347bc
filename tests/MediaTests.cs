using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using melveLia.Medulla;
using melveLia.MedullaClr.MediaClr;
using Xunit;

/// <summary>Clips made with ffmpeg at test time.</summary>
public class Clips : IDisposable
{
  public readonly string Dir = Path.Combine(Path.GetTempPath(), "medulla-" + Guid.NewGuid().ToString("N"));
  public string Progressive { get { return Path.Combine(Dir, "p.mp4"); } }
  public string Interlaced { get { return Path.Combine(Dir, "i.mkv"); } }
  public string Audio { get { return Path.Combine(Dir, "a.wav"); } }
  public string Text { get { return Path.Combine(Dir, "t.mp4"); } }

  public Clips()
  {
    Directory.CreateDirectory(Dir);
    // top half 0x3366CC, bottom half 0xCC6633
    Make("-f lavfi -i color=c=0x3366CC:s=64x48:r=25:d=2 -f lavfi -i color=c=0xCC6633:s=64x24:r=25:d=2 " +
      "-filter_complex [0][1]overlay=0:24 -pix_fmt yuv444p -c:v libx264 -qp 0", Progressive);
    Make("-f lavfi -i testsrc=size=64x48:rate=25 -t 1 -vf setfield=tff -flags +ildct+ilme -c:v mpeg2video", Interlaced);
    Make("-f lavfi -i sine -t 1", Audio);
    File.WriteAllText(Text, "not a clip\n");
  }

  static void Make(string args, string file)
  {
    using (Process p = Process.Start(new ProcessStartInfo("ffmpeg", "-y -v error " + args + " " + file) { UseShellExecute = false }))
      p.WaitForExit();
  }

  public void Dispose()
  {
    Directory.Delete(Dir, true);
  }
}

public class MediaTests : IClassFixture<Clips>
{
  readonly Clips clips;

  public MediaTests(Clips clips)
  {
    this.clips = clips;
  }

  static void AssertColor(int rgb, Color c)
  {
    Color want = Color.FromArgb(rgb);
    Assert.True(Math.Abs(want.R - c.R) <= 3 && Math.Abs(want.G - c.G) <= 3 && Math.Abs(want.B - c.B) <= 3, c.ToString());
  }

  [Fact]
  public void OpenProgressiveClip()
  {
    using (SuperMedia media = SuperMedia.FromPath(clips.Progressive))
    {
      Assert.Equal(clips.Progressive, media.Path);
      VideoStreamInfo vsi = media.VideoStreamInf;
      Assert.Equal(new Size(64, 48), vsi.Size);
      Assert.Equal(Rational.RatePal25, vsi.FrameRate);
      Assert.Equal(50, vsi.Duration.FrameNumber);
      Assert.Equal(2.0, vsi.Duration.Time);
      Assert.True(vsi.Equals(media.VideoStreamInf) && !vsi.Interlaced && !vsi.VariableRate);
      Assert.Equal(Rational.One, vsi.PixelAspectRatio);
    }
  }

  [Fact]
  public void DecodeFrames()
  {
    using (SuperMedia media = SuperMedia.FromPath(clips.Progressive))
    {
      using (SuperVidFrame frame = (SuperVidFrame)media.GetVideoFrame(1.05))
      {
        VideoFrameInfo info = frame.VideoFrameInf;
        Assert.True(TimeCode.ValueEquals(TimeCode.From(26, 1, 25), info.TimeCode));
        Assert.Equal(new Size(64, 48), info.Size);
        Assert.Equal(MediaParam.MediaFormat_BGR_UNIT8, info.MediaFormat);
        using (Bitmap b = frame.CreateBitmap(MedullaMedia.DeinterlaceModeType.None))
        {
          Assert.Equal(new Size(64, 48), b.Size);
          AssertColor(0x3366CC, b.GetPixel(10, 10));
          AssertColor(0xCC6633, b.GetPixel(10, 40));
        }
        using (Bitmap top = frame.CreateBitmap(MedullaMedia.DeinterlaceModeType.OnlyTopField))
        using (Bitmap bottom = frame.CreateBitmap(MedullaMedia.DeinterlaceModeType.OnlyBottomField))
        {
          Assert.Equal(new Size(64, 24), top.Size);
          Assert.Equal(new Size(64, 24), bottom.Size);
          AssertColor(0xCC6633, bottom.GetPixel(5, 20));
        }
      }
      ISuperVidFrame small = media.GetVideoFrame(new Size(32, 16), TimeCode.Zero, MediaParam.MediaFormat_BGRX_UNIT8);
      using (Bitmap b = small.CreateBitmap(MedullaMedia.DeinterlaceModeType.None))
      {
        Assert.Equal(new Size(32, 16), b.Size);
        AssertColor(0x3366CC, b.GetPixel(1, 1));
      }
      small.Close();
      Assert.Null(small.CreateBitmap(MedullaMedia.DeinterlaceModeType.None));
      Assert.Null(media.GetVideoFrame(2.0));
      Assert.Null(media.GetVideoFrame(0.5, MediaParam.MediaFormat_VUYA444));
    }
  }

  [Fact]
  public void DisplayFrameOfInterlacedClip()
  {
    using (SuperMedia media = SuperMedia.FromPath(clips.Interlaced))
    {
      VideoStreamInfo vsi = media.VideoStreamInf;
      Assert.True(vsi.Interlaced && vsi.TopFieldFirst);
      Assert.Equal(25, vsi.Duration.FrameNumber);
      using (SuperDisplayVidFrame frame = (SuperDisplayVidFrame)media.GetDisplayVideoFrame(0.5))
      {
        Assert.Equal(new Size(64, 24), frame.VideoFrameInf.Size);
        Assert.False(frame.VideoFrameInf.Interlaced);
        using (Bitmap b = frame.CreateBitmap(MedullaMedia.DeinterlaceModeType.None))
          Assert.Equal(new Size(64, 24), b.Size);
        Assert.True(frame.Lock());
        frame.Unlock();
      }
      Assert.Equal(48, media.GetVideoFrame(0.5).VideoFrameInf.Size.Height);
    }
  }

  [Fact]
  public void FilesThatDoNotOpen()
  {
    Assert.Null(SuperMedia.FromPath(Path.Combine(clips.Dir, "missing.mp4")));
    Assert.Null(SuperMedia.FromPath(clips.Text));
    Exception e = Assert.Throws<Exception>(() => SuperMedia.FromPath(clips.Audio));
    Assert.StartsWith("Unsupported video format", e.Message);
  }

  [Fact]
  public void WrapAnOpenedMediaObjectAndClose()
  {
    object obj;
    Assert.True(MedullaMedia.TryOpenMedia(out obj, clips.Progressive));
    Assert.True(Marshal.IsComObject(obj));
    IntPtr unknown = Marshal.GetIUnknownForObject(obj);
    SuperMedia media = SuperMedia.FromMedia(unknown);
    Marshal.Release(unknown);
    Assert.Equal(clips.Progressive, media.Path);
    ISuperVidFrame frame = media.GetVideoFrame(0.0);
    ISuperVidFrame display = media.GetDisplayVideoFrame(0.0);
    Assert.NotNull(display.CreateBitmap(MedullaMedia.DeinterlaceModeType.None));
    frame.Close();
    display.Close();
    media.Close();
    media.Close();
    Assert.Null(media.Media);
    Assert.Throws<NullReferenceException>(() => SuperMedia.FromMedia(IntPtr.Zero));
  }

  [Fact]
  public void EngineHelpers()
  {
    object obj;
    Assert.True(MedullaMedia.HasInstalledMediaFileImportService());
    Assert.False(MedullaMedia.TryOpenMedia(out obj, clips.Progressive, Guid.NewGuid()));
    Assert.Null(obj);
    Assert.True(MedullaMedia.TryOpenMedia(out obj, clips.Progressive, MediaCLSID.FFmpegMedia));
    IMedia media = (IMedia)obj;
    Assert.Equal(clips.Progressive, MedullaMedia.GetPath(media));
    Assert.Equal(50, MedullaMedia.GetVideoStreamInfo(MedullaMedia.GetVideoStream(media)).Duration.FrameNumber);
    IMediaFrame frame = MedullaMedia.GetVideoFrame(MedullaMedia.GetVideoCpuFrameDecoder(media), 0.1, MediaParam.MediaPurpose_Export);
    VideoFrameInfo info = MedullaMedia.GetVideoFrameInfo(frame);
    Assert.Equal(2, info.TimeCode.FrameNumber);
    Assert.Equal(MediaParam.MediaFormat_BGRA_UNIT8, info.MediaFormat);
    Assert.Equal(255, MedullaMedia.CreateBitmap(frame, MedullaMedia.DeinterlaceModeType.None).GetPixel(0, 0).A);
    Assert.Null(MedullaMedia.GetVideoStreamInfo((IValueSet)null));
    Marshal.ReleaseComObject(frame);
    Marshal.ReleaseComObject(obj);
  }

  [Fact]
  public void CloneBitmapOntoBackground()
  {
    using (Bitmap source = new Bitmap(4, 4))
    {
      source.SetPixel(1, 1, Color.Red);
      using (Bitmap clone = MedullaMedia.CloneBitmap(source, Color.Blue))
      {
        Assert.Equal(Color.Blue.ToArgb(), clone.GetPixel(0, 0).ToArgb());
        Assert.Equal(Color.Red.ToArgb(), clone.GetPixel(1, 1).ToArgb());
      }
    }
  }
}
