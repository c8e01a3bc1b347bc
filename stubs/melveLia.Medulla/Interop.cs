// Stand-in for the native Medulla engine's interop declarations (the engine, an FFmpeg-based
// COM server, can't be had here). Only the members that melveLia.MedullaClr calls are declared.
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace melveLia.Medulla
{
  [ComImport, Guid("2A859F2D-F962-46C1-A9D0-D2A90C404B84"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IValueSet
  {
    /// <summary>The value stored under key, or null.</summary>
    object GetValue(Guid key);
  }

  [ComImport, Guid("B8B57FB0-D584-432A-A99B-33AA16313D4D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IMediaSettings
  {
    void GetValueSet([MarshalAs(UnmanagedType.IUnknown)] out object valueSet);
  }

  [ComImport, Guid("1CDA015B-ADB2-4A7B-AB03-B3466A9747FB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IMedia : IMediaSettings
  {
    bool Open([MarshalAs(UnmanagedType.LPWStr)] string path);
    /// <summary>The first stream of that type, or null.</summary>
    IMediaStream GetStream(Guid streamType);
  }

  [ComImport, Guid("F0FB173A-2E3B-49B5-81DB-E664F465F1A3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IMediaStream : IMediaSettings
  {
    IMediaVideoCpuFrameDecoder CreateVideoCpuFrameDecoder();
  }

  [ComImport, Guid("6A0AAF70-56A3-451D-8192-3F1610C045E2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IMediaVideoCpuFrameDecoder
  {
    /// <summary>The frame that the time value/scale falls in, or null past the end.
    /// Size.Empty: the native size.</summary>
    IMediaFrame GetFrame(Size size, long value, long scale, Guid format, Guid purpose);
  }

  [ComImport, Guid("5C3E8D0A-7F41-4E0B-9B0E-2D6B8F1A9C47"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IMediaFrame
  {
    /// <summary>Locks the pixels in memory (counted) and describes them.</summary>
    void Lock(out IObjectLock objectLock);
    void Unlock();
  }

  /// <summary>Frees an engine object's resources before its last release.</summary>
  [ComImport, Guid("9E0D4C55-3B7A-4F6E-8C21-A4F5B7D3E961"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IDisposableObject
  {
    void DisposeObject();
  }

  /// <summary>Locked pixels of a frame: the first line and the bytes from one line to the next.</summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct IObjectLock
  {
    public IntPtr Data;
    public int Stride;
  }

  public static class NativeModule
  {
    internal static readonly Guid FFmpegMedia =
      new Guid(765790359, 27397, 16603, 169, 158, 167, 49, 181, 227, 162, 85);

    /// <summary>The file import service is there: ffprobe and ffmpeg can be started.</summary>
    public static bool IsMediaFileImportServiceInstalled()
    {
      return FFmpeg.Run("ffprobe", "-version") != null && FFmpeg.Run("ffmpeg", "-version") != null;
    }

    /// <summary>A new engine object of that class as a COM object, or null for a class it doesn't know.</summary>
    public static object CreateObject(Guid clsid)
    {
      if (clsid == FFmpegMedia)
        return ComObject.Wrap(new FFmpegMediaObject());
      return null;
    }
  }
}
