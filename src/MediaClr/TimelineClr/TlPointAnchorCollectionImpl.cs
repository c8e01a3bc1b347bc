/*
 * Keeps point anchors keyed by Guid. It supports lookup by one id or by an array of ids, and
 * returns a snapshot of all keys. Anchors come in through Add and belong to the collection: Clear,
 * run by Dispose, disposes every stored anchor and then empties the dictionary. Modified tracking
 * is forwarded to the supplied service, or to a newly created one when none is given.
 */
using System;
using System.Collections.Generic;
using melveLia.MedullaClr.MediaClr;

namespace melveLia.MedullaClr.MediaClr.TimelineClr
{
	// impl

	// TlPointAnchorCollectionImpl
	internal class TlPointAnchorCollectionImpl : TlPointAnchorCollection
	{
		private Dictionary<Guid,TlPointAnchor> mList;
		private IModifiedServiceClr mModifiedService;
		private bool mDisposeModifiedService;
 
		public TlPointAnchorCollectionImpl(IModifiedServiceClr ms)
		{
			try
			{
				mList=new Dictionary<Guid,TlPointAnchor>();
				
				if(ms==null)
				{
					mModifiedService=ModifiedService.Create();
					mDisposeModifiedService=true;
				}
				else
				{
					mModifiedService=ms;
					mDisposeModifiedService=false;
				}
				
			}
			catch(Exception)
			{
				base.Dispose(true);
				throw;
			}
		}

		public void Clear()
		{
			foreach(TlPointAnchor anchor in mList.Values)
			{
				// Each anchor is disposed before the dictionary is emptied, so references held
				// elsewhere point to disposed objects.
				anchor.Dispose();
			}
			mList.Clear();

			if(mModifiedService!=null)
			{
				mModifiedService=null;
			}
		}

		public void Add(Guid id,TlPointAnchor obj)
		{
			// Dictionary.Add throws on a duplicate id, so each Guid maps to at most one anchor.
			mList.Add(id,obj);
		}

		public override Guid[] IDs 
		{
			get{
				Guid[] ids=null;
			
				// A fresh array is built on each call, so changing it does not alter the
				// collection.
				ids=new Guid[mList.Keys.Count];
				mList.Keys.CopyTo(ids,0);

				return ids;
			}
		}

		public override uint ModifiedCounter
		{
			get{  return mModifiedService.ModifiedCounter; }
		}
		public override void TouchModified()
		{
			mModifiedService.TouchModified();
		}

		public override bool Contains(Guid id)
		{
			return mList.ContainsKey(id);
		}

		public override TlPointAnchor Obtain(Guid id)
		{
			// An unknown id raises a plain Exception naming the id.
			if(!mList.ContainsKey(id))
				throw new Exception("Obtain: id not found ["+id+"]");

			return mList[id];
		}

		public override TlPointAnchor[] ToArray(Guid[] ids)
		{
			TlPointAnchor[] result=null;
			
			result=new TlPointAnchor[ids.Length];
			// Results keep the order of ids: {a,b} gives {anchor a, anchor b}. A missing id
			// throws, and no partial array is returned. A repeated id yields the same anchor
			// twice.
			for(int i=ids.Length-1;i>=0;i--)
			{
				if(!mList.ContainsKey(ids[i]))
					throw new Exception("ToArray: id not found ["+ids[i]+"]");

				result[i]=mList[ids[i]];
			}

			return result;
		}


		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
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
