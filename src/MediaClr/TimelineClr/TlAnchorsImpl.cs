/*
 * Holds a timeline's point and range anchor collections together with a modified-tracking service.
 * It exposes both collections and forwards the modified counter and touch calls to that service.
 * The collections arrive already built. If no service is given, one from ModifiedService.Create is
 * used. Clear, run by Dispose on both paths, disposes the collections and drops the service
 * reference, so the counter is only usable before disposal.
 */
using System;
using melveLia.MedullaClr.MediaClr;

namespace melveLia.MedullaClr.MediaClr.TimelineClr
{
	// impl

	// TlAnchorsImpl
	internal class TlAnchorsImpl : TlAnchors
	{
		private TlPointAnchorCollection mPoints;
		private TlRangeAnchorCollection mRanges;
		private IModifiedServiceClr mModifiedService;
		private bool mDisposeModifiedService;

  
		public TlAnchorsImpl(bool disposeMS,IModifiedServiceClr ms, TlRangeAnchorCollection ranges, TlPointAnchorCollection points)
		{
			// If setup throws, the base part is disposed before the exception is rethrown.
			try
			{
				mRanges=ranges;
				mPoints=points;

				mDisposeModifiedService=disposeMS;
				
				if(ms==null)
					mModifiedService=ModifiedService.Create();
				else
					mModifiedService=ms;
				
			}
			catch(Exception)
			{
				base.Dispose(true);
				throw;
			}
		}

		public void Clear()
		{
			// Checking for null and then nulling the field lets Clear run twice without disposing
			// a collection again.
			if(mPoints!=null)
			{
				mPoints.Dispose();
				mPoints=null;
			}
			
			if(mRanges!=null)
			{
				mRanges.Dispose();
				mRanges=null;
			}

			if(mModifiedService!=null)
			{
				mModifiedService=null;
			}
		}


		public override TlPointAnchorCollection Points
		{
			get{  return mPoints; }
		}
		public override TlRangeAnchorCollection Ranges
		{
			get{  return mRanges; }
		}


		public override uint ModifiedCounter
		{
			get{  return mModifiedService.ModifiedCounter; }
		}
		public override void TouchModified()
		{
			mModifiedService.TouchModified();
		}


		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// The finally block makes the base dispose run even when a collection's Dispose
				// throws.
				try
				{
					Clear();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					Clear();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
