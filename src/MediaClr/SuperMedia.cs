/*
 * Wraps a media object, either obtained through COM interop or opened from a file path, and
 * exposes its video stream, stream info, CPU frame decoder and decoded frames. FromPath opens the
 * file and rejects it unless it has a video stream with stream info, a positive frame duration and
 * a resolution of 4 to 16000 on each side. The stream and decoder are fetched on first use and
 * cached in fields. Close releases the underlying object and clears every cached reference, and
 * both Dispose paths end in Close.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Drawing;
using melveLia.Medulla;

namespace melveLia
{
  namespace MedullaClr
  {
    namespace MediaClr
    {
      public class SuperMedia : ISuperMedia, IDisposable
      {
        /// <summary>
        /// Holds the underlying object that Close disposes and releases; mMedia refers to the same
        /// object through its IMedia interface.
        /// </summary>
        private Object mMediaObject = null;
        private IMedia mMedia = null;
        /// <summary>
        /// Cached on first access by ValidateVidStream; mVidCpuFrameDecoder is likewise cached by
        /// ValidateVidCpuFrameDecoder, which builds it from this stream.
        /// </summary>
        private IMediaStream mVidStream = null;
        private IMediaVideoCpuFrameDecoder mVidCpuFrameDecoder = null;

        private void ReleaseOnDispose()
        {
          this.Close();
        }
        private void ReleaseOnFinalize()
        {
          this.Close();
        }

        public static SuperMedia FromMedia(System.IntPtr mediaObject)
        {
          if (mediaObject == System.IntPtr.Zero)
            throw new System.NullReferenceException("mediaObject");

          // GetObjectForIUnknown turns the unmanaged interface pointer into a managed object,
          // which the Object overload then wraps.
          SuperMedia cs = SuperMedia.FromMedia(Marshal.GetObjectForIUnknown(mediaObject));

          return cs; 
        }
        public static SuperMedia FromMedia(Object mediaObject)
        {
          SuperMedia cs = null;

          if (mediaObject == null)
            throw new System.NullReferenceException("mediaObject");

          cs = new SuperMedia();

          cs.mMediaObject = mediaObject;
          // The cast throws InvalidCastException if the object does not implement IMedia; no
          // stream or decoder is fetched until first use.
          cs.mMedia = (IMedia)mediaObject;

          return cs;
        }

        public static SuperMedia FromPath(string path)
        {
          SuperMedia csMedia = null;

          object cObjMedia = null;
          // When TryOpenMedia returns false, no instance is created and the method returns null
          // rather than throwing.
          if (MedullaMedia.TryOpenMedia(out cObjMedia, path) == true)
          {
            string sErr = null;
            string sMsg = "Unsupported video format";

            csMedia = new SuperMedia();
            csMedia.mMediaObject = cObjMedia;
            csMedia.mMedia = (IMedia)cObjMedia;

            // Reading VideoStream here fills the stream cache, so the checks below run against the
            // same stream that later calls use.
            if (csMedia.VideoStream == null)
              sErr = sMsg;
            else
            {
              VideoStreamInfo vsi = csMedia.VideoStreamInf;

              if (vsi == null)
                sErr = sMsg;
              else if (vsi.Duration.FrameNumber <= 0)
                sErr = sMsg + " (Duration <= 0 frames)";
              else if (vsi.Size.Width < 4 || vsi.Size.Height < 4 || vsi.Size.Width > 16000 || vsi.Size.Height > 16000)
                sErr = sMsg + " (Resolution " + vsi.Size.Width + "x" + vsi.Size.Height + ")";
            }

            if (sErr != null)
            {
              // The opened object is closed before throwing, so a rejected file does not stay
              // open.
              csMedia.Close();
              throw new System.Exception(sErr);
            }
          }
          
          return csMedia;
        }

        public override string Path
        {
          [DebuggerStepThrough()]
          get
          {
            string sRV = MedullaMedia.GetPath(this.mMedia);
            return sRV;
          }
        }
        public override IMedia Media
        {
          [DebuggerStepThrough()]
          get
          {
            IMedia csRV = this.mMedia;
            return csRV;
          }
        }
        public override IMediaStream VideoStream
        {
          [DebuggerStepThrough()]
          get
          {
            IMediaStream csRV = this.ValidateVidStream();
            return csRV;
          }
        }
        public override VideoStreamInfo VideoStreamInf
        {
          [DebuggerStepThrough()]
          get
          {
            // Info is fetched from MedullaMedia on every read; only the stream itself is cached.
            VideoStreamInfo csRV = MedullaMedia.GetVideoStreamInfo(this.ValidateVidStream());
            return csRV;
          }
        }
        public override IMediaVideoCpuFrameDecoder VideoCpuFrameDecoder
        {
          [DebuggerStepThrough()]
          get
          {
            IMediaVideoCpuFrameDecoder csRV = this.ValidateVidCpuFrameDecoder();
            return csRV;
          }
        }

        public override void Close()
        {
          // Guarding on mMediaObject makes a second Close do nothing beyond clearing fields that
          // are already null.
          if (this.mMediaObject != null)
          {
            Medulla.DisposeObject(this.mMediaObject);
            Marshal.ReleaseComObject(this.mMediaObject);
            this.mMediaObject = null;
          }

          // Clearing mMedia makes the Validate methods return null afterwards instead of fetching
          // a new stream or decoder.
          this.mMedia = null;
          this.mVidStream = null;
          this.mVidCpuFrameDecoder = null;
        }

        public override ISuperVidFrame GetVideoFrame(Size size, TimeCode tc, Guid format)
        {
          IMediaFrame cFrame = null;
          // Guid.Empty is passed as the purpose, while GetDisplayVideoFrame passes
          // MediaPurpose_Preview; a null frame yields null rather than a wrapper.
          cFrame = MedullaMedia.GetVideoFrame(this.ValidateVidCpuFrameDecoder(), size, tc, format, Guid.Empty);

          ISuperVidFrame cRV = cFrame == null ? null : new SuperVidFrame(cFrame);

          return cRV;
        }

        public override ISuperVidFrame GetDisplayVideoFrame(Size size, TimeCode tc, Guid format)
        {
          IMediaFrame cFrame = null;
          cFrame = MedullaMedia.GetVideoFrame(this.ValidateVidCpuFrameDecoder(), size, tc, format, MediaParam.MediaPurpose_Preview);

          ISuperVidFrame cRV = cFrame == null ? null : new SuperDisplayVidFrame(cFrame);

          return cRV;
        }

        private IMediaStream ValidateVidStream()
        {
          // Fetches only while nothing is cached and the media is still open; a null result is not
          // cached, so the next call tries again.
          if (this.mVidStream == null && this.mMedia != null)
          {
            this.mVidStream = MedullaMedia.GetVideoStream(this.mMedia);
          }

          IMediaStream cRV = this.mVidStream;
          return cRV;
        }
        private IMediaVideoCpuFrameDecoder ValidateVidCpuFrameDecoder()
        {
          if (this.mVidCpuFrameDecoder == null && this.mMedia != null)
          {
            // Goes through ValidateVidStream, so the stream is fetched first when the decoder is
            // requested before the stream.
            this.mVidCpuFrameDecoder = MedullaMedia.GetVideoCpuFrameDecoder(this.ValidateVidStream());
          }

          IMediaVideoCpuFrameDecoder cRV = this.mVidCpuFrameDecoder;
          return cRV;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
          // Both branches end in Close; the flag only selects which helper runs.
          if (disposing)
          {
            this.ReleaseOnDispose();
          }
          else
          {
            this.ReleaseOnFinalize();
          }
        }
        public void Dispose()
        {
          this.Dispose(true);
          // SuppressFinalize stops finalization after an explicit Dispose.
          System.GC.SuppressFinalize(this);
        }
      }
    }
  }
}
