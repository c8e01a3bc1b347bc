/*
 * Maps between timecodes and pixel positions on a timeline display and snaps timecodes to
 * candidate times. It also keeps point and range anchors in GUID-keyed collections. Metrics,
 * anchor collections and TlAnchors report changes through an IModifiedServiceClr. Their factory
 * methods create a fresh service when none is passed and record whether it was created there.
 * TlAnchors.CreateStandard builds one ClipTrim range anchor and one Needle point anchor that share
 * a single service. Anchor setters touch the modified service only when the new value differs by
 * TimeCode.ValueEquals.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace melveLia.MedullaClr.MediaClr.TimelineClr
{
  /// <summary>
  /// Fixed identifiers: two anchor IDs used as collection keys, and a metadata ID under which
  /// TlValueSet stores its visibility flag.
  /// </summary>
  public class TlParam
  {
    public static Guid AnchorID_Needle = new Guid(0x36396A2Fu, 0xB05E, 0x4332, 138, 124, 239, 176, 80, 180, 95, 98);
    public static Guid AnchorID_ClipTrim = new Guid(0x0DD78B7Cu, 0x75B7, 0x4815, 158, 51, 89, 105, 151, 127, 169, 12);
    public static Guid MetaID_Visibled = new Guid(0x98C8C98Fu, 0xCE27, 0x4171, 163, 151, 191, 72, 4, 95, 99, 205);

    private TlParam()
    {
    }
  }

  public abstract class TlDisplayMetrics : IModifiedServiceClr
  {
    public abstract uint ModifiedCounter
    {
      [DebuggerStepThrough()]
      get;
    }
    public abstract double PixelPerSecond
    {
      [DebuggerStepThrough()]
      get;
      set;
    }
    public abstract double MaximumPixelSnapDistance
    {
      [DebuggerStepThrough()]
      get;
      set;
    }
    public abstract TimeCode DisplayStartTimeCode
    {
      [DebuggerStepThrough()]
      get;
      set;
    }
    public abstract TimeBounds DisplayTimeRange
    {
      [DebuggerStepThrough()]
      get;
      set;
    }
    public abstract double DisplayStartPixelOffset
    {
      [DebuggerStepThrough()]
      get;
      set;
    }
    public abstract Rational Rate
    {
      [DebuggerStepThrough()]
      get;
      set;
    }
    public abstract void TouchModified();

    public static TlDisplayMetrics CreateStandard()
    {
      TlDisplayMetrics cRV = TlDisplayMetrics.CreateStandard(null);
      return cRV;
    }
    public static TlDisplayMetrics CreateStandard(IModifiedServiceClr ms)
    {
      // The flag passed to the implementation is true only when the service was created here and
      // false when the caller supplied it.
      bool imOwner = ms == null;
      if (ms == null)
        ms = ModifiedService.Create();

      TlDisplayMetrics cRV = new TlDisplayMetricsImpl(imOwner, ms);
      return cRV;
    }

    public double MaximumSnapTimeDistance
    {
      [DebuggerStepThrough()]
      get
      {
        // Converts the snap distance from pixels to seconds; for example, 10 pixels at 100 pixels
        // per second gives 0.1 seconds. A PixelPerSecond of zero yields infinity or NaN.
        return (this.MaximumPixelSnapDistance / this.PixelPerSecond);
      }
    }
    public double DisplayStartTime
    {
      [DebuggerStepThrough()]
      get
      {
        TimeCode tc = this.DisplayStartTimeCode;
        return tc.Time;
      }
      set
      {
        this.DisplayStartTimeCode = TimeCode.FromSeconds(value);
      }
    }
    /// <summary>
    /// The base version ignores tc and returns the single Rate; ToRateFloorFrame goes through it,
    /// so an override changes how frames are floored.
    /// </summary>
    public virtual Rational RateAt(TimeCode tc)
    {
      return this.Rate;
    }
    public virtual TimeCode ToRateFloorFrame(TimeCode tc)
    {
      Rational rate = this.RateAt(tc);
      // Rounds down to a frame boundary, using the reciprocal of the rate as the frame step; a
      // Rate of 25/1 gives a step of 1/25.
      return TimeCode.FromRound(tc, rate.Reciprocal, TimeCode.TimeCodeRound.FloorFrame);
    }
    public virtual double AbsPixelPositionAt(TimeCode tc)
    {
      TimeCode start = this.DisplayStartTimeCode;
      TimeCode delta = tc - start;
      // Example: a display start of 2 s, tc of 5 s, 100 pixels per second and a start pixel offset
      // of 20 give 3 × 100 + 20 = 320.
      return ((delta.Time * this.PixelPerSecond) + this.DisplayStartPixelOffset);
    }
    public virtual TimeCode AbsPixelPositionToTimeCode(double pixelPosition)
    {
      // Inverse of AbsPixelPositionAt: with the same settings, pixel 320 gives (320 − 20) / 100 =
      // 3 s, plus the 2 s start, so 5 s.
      TimeCode tc = TimeCode.FromSeconds((pixelPosition - this.DisplayStartPixelOffset) / this.PixelPerSecond);
      return tc + this.DisplayStartTimeCode;
    }
    public TimeCode AbsPixelPositionToRateFloorFrameTimeCode(double pixelPosition)
    {
      TimeCode tc = this.AbsPixelPositionToTimeCode(pixelPosition);
      return this.ToRateFloorFrame(tc);
    }
    public double PixelDistanceOf(TimeCode start, TimeCode end)
    {
      return this.PixelDistanceOf(TimeBounds.FromFromAbsValue(start, end));
    }
    public virtual double PixelDistanceOf(TimeBounds tb)
    {
      TimeCode duration = tb.Duration;
      // Only the duration counts, so the result is a width in pixels no matter where the bounds
      // start.
      return (duration.Time * this.PixelPerSecond);
    }
    public TimeCode TimeCodeSnap(TimeCode refTC, double maximumSnapTimeDistance, params TimeCode[] snapCandidates)
    {
      // Uses refTC as its own fallback, so when no candidate is in range the reference is returned
      // unchanged.
      return this.TimeCodeSnap(refTC, refTC, maximumSnapTimeDistance, snapCandidates);
    }
    public virtual TimeCode TimeCodeSnap(TimeCode refTC, TimeCode defaultTC, double maximumSnapTimeDistance, params TimeCode[] snapCandidates)
    {
      double min;
      double time;
      TimeCode snap;
      int i;

      snap = defaultTC;
      // Null or empty candidates skip the search and return defaultTC.
      if (snapCandidates != null && snapCandidates.Length > 0)
      {
        time = refTC.Time;
        min = Double.MaxValue;
        // Candidates are scanned from last to first, and a distance must be strictly smaller to
        // replace the current best, so on an exact tie the later candidate in the array wins.
        for (i = snapCandidates.Length - 1; i >= 0; --i)
        {
          double dist;

          dist = Math.Abs(time - snapCandidates[i].Time);
          // A limit of zero or less disables the range check, so the nearest candidate is always
          // taken; otherwise the distance must be strictly below the limit. Example: refTC 1.0 s,
          // candidates 0.5 s and 1.25 s, limit 0.3 s: 1.25 s is 0.25 away and is returned, while
          // 0.5 s is rejected.
          if (dist < maximumSnapTimeDistance || maximumSnapTimeDistance <= 0)
          {
            if (dist < min)
            {
              min = dist;
              snap = snapCandidates[i];
            }
          }
        }
      }

      return snap;
    }
    public TimeCode AutoTimeCodeSnap(TimeCode tc, params TimeCode[] snapCandidates)
    {
      // The limit is MaximumSnapTimeDistance, so a fixed pixel distance becomes fewer seconds as
      // PixelPerSecond grows.
      return this.TimeCodeSnap(tc, this.MaximumSnapTimeDistance, snapCandidates);
    }
    public TimeCode TimeCodeSnapNearNeighbor(TimeCode refTC, [MarshalAs(UnmanagedType.U1)] bool seekForward, params TimeCode[] neighbors)
    {
      return this.TimeCodeSnapNearNeighbor(refTC, refTC, seekForward, neighbors);
    }
    public virtual TimeCode TimeCodeSnapNearNeighbor(TimeCode refTC, TimeCode defaultTC, [MarshalAs(UnmanagedType.U1)] bool seekForward, params TimeCode[] neighbors)
    {
      TimeCode t;

      TimeCode cRV = defaultTC;

      if (neighbors != null && neighbors.Length > 0)
      {
        double refMatchNum = refTC.Time;
        double min = Double.MaxValue;
        int bestIndex = -1;

        // Duplicates are removed with Contains, and the list is then sorted so that stepping the
        // index moves between neighbouring times.
        List<TimeCode> refList = new List<TimeCode>();

        for (int i = neighbors.Length - 1; i >= 0; --i)
        {
          if (!refList.Contains(neighbors[i]))
            refList.Add(neighbors[i]);
        }

        refList.Sort();

        // Finds the index of the neighbor closest to refTC; the backward scan with a strict
        // comparison lets the higher index win a tie.
        for (int i = refList.Count - 1; i >= 0; --i)
        {
          TimeCode tc = refList[i];
          double dist = Math.Abs(refMatchNum - tc.Time);
          if (dist < min)
          {
            bestIndex = i;
            min = dist;
          }
        }

        // From the closest neighbor, steps toward later times when seekForward is set, or earlier
        // times otherwise, until one lies strictly after or before refTC. Example: refTC 5 s and
        // neighbors 3, 5 and 8 s: the closest is 5 s, which is not strictly later, so forward
        // gives 8 s and backward gives 3 s. If the walk leaves the list, defaultTC is returned.
        while (bestIndex >= 0 && bestIndex < refList.Count)
        {
          t = refList[bestIndex];
          if (seekForward)
          {
            if (refTC < t)
            {
              cRV = t;
              break;
            }

            bestIndex++;
          }
          else
          {
            if (refTC > t)
            {
              cRV = t;
              break;
            }

            bestIndex--;
          }
        }
      }
      return cRV;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  public abstract class TlDisplayControl
  {
    public abstract void ScrollIntoView(TimeBounds tb);
    public abstract void ScrollIntoView(TimeCode tc);
  }

  public class TlValueSet : ValueSetObject
  {
    public static TlValueSet CreateDefaults01()
    {
      TlValueSet cRV = new TlValueSet();
      // Create runs before SetDefaults01, which stores the visibility flag as true with overwrite
      // set.
      cRV.Create();
      cRV.SetDefaults01(true);

      return cRV;
    }
    /// <summary>
    /// Stored in the value set under MetaID_Visibled rather than in a field.
    /// </summary>
    public bool Visibled
    {
      [DebuggerStepThrough()]
      get
      {
        return base.GetBool(TlParam.MetaID_Visibled);
      }
      set
      {
        base.SetBool(TlParam.MetaID_Visibled, value);
      }
    }
    public void SetDefaults01([MarshalAs(UnmanagedType.U1)] bool overwrite)
    {
      base.SetBool_Overwrite(TlParam.MetaID_Visibled, true, overwrite);
    }
  }

  public abstract class TlRangeAnchor : TlValueSet
  {
    public abstract TimeCode Start
    {
      [DebuggerStepThrough()]
      get;
      set;
    }
    public abstract TimeCode Duration
    {
      [DebuggerStepThrough()]
      get;
      set;
    }
    public abstract TimeCode End
    {
      [DebuggerStepThrough()]
      get;
    }
    public abstract TimeBounds Bounds
    {
      [DebuggerStepThrough()]
      get;
      set;
    }

    public static TlRangeAnchor CreateDefaults01(IModifiedServiceClr modifiedService)
    {
      TlRangeAnchorImpl csRV = new TlRangeAnchorImpl();
      // The implementation receives modifiedService through Create and then gets the default
      // visibility.
      csRV.Create(modifiedService);
      csRV.SetDefaults01(true);

      return csRV;
    }
    public static TlRangeAnchor CreateClipTrim(IModifiedServiceClr modifiedService)
    {
      // Identical to CreateDefaults01; the clip trim anchor gets no extra setup.
      return TlRangeAnchor.CreateDefaults01(modifiedService);
    }
  }

  public abstract class TlRangeAnchorCollection : IModifiedServiceClr
  {
    public abstract Guid[] IDs
    {
      [DebuggerStepThrough()]
      get;
    }
    public abstract uint ModifiedCounter
    {
      [DebuggerStepThrough()]
      get;
    }
    public abstract void TouchModified();
    [return: MarshalAs(UnmanagedType.U1)]
    public abstract bool Contains(Guid id);
    public abstract TlRangeAnchor Obtain(Guid id);
    public abstract TlRangeAnchor[] ToArray(Guid[] ids);

    public static TlRangeAnchorCollection Create(IModifiedServiceClr ms, params Guid[] ids)
    {
      TlRangeAnchorCollectionImpl alist = new TlRangeAnchorCollectionImpl(ms);
      Guid[] id_array = ids;

      // Each anchor is handed the collection itself as its modified service. A repeated id makes
      // Dictionary.Add throw ArgumentException, and a null ids array throws on Length.
      for (int i = 0; i < id_array.Length; ++i)
      {
        Guid id = id_array[i];
        if (id == TlParam.AnchorID_ClipTrim)
          alist.Add(id, TlRangeAnchor.CreateClipTrim(alist));
        else
          alist.Add(id, TlRangeAnchor.CreateDefaults01(alist));
      }

      return alist;
    }
    public TlRangeAnchor ClipTrim
    {
      [DebuggerStepThrough()]
      get
      {
        // Obtain throws when the collection was created without AnchorID_ClipTrim.
        TlRangeAnchor cRV = this.Obtain(TlParam.AnchorID_ClipTrim);
        return cRV;
      }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  public abstract class TlPointAnchor : TlValueSet
  {
    public abstract TimeCode Location
    {
      [DebuggerStepThrough()]
      get;
      set;
    }

    public static TlPointAnchor CreateDefaults01(IModifiedServiceClr modifiedService)
    {
      TlPointAnchorImpl csRV = new TlPointAnchorImpl();
      csRV.Create(modifiedService);
      csRV.SetDefaults01(true);

      return csRV;
    }
    public static TlPointAnchor CreateNeedle(IModifiedServiceClr modifiedService)
    {
      return TlPointAnchor.CreateDefaults01(modifiedService);
    }
  }

  public abstract class TlPointAnchorCollection : IModifiedServiceClr
  {
    public abstract Guid[] IDs
    {
      [DebuggerStepThrough()]
      get;
    }
    public abstract uint ModifiedCounter
    {
      [DebuggerStepThrough()]
      get;
    }
    public abstract void TouchModified();
    [return: MarshalAs(UnmanagedType.U1)]
    public abstract bool Contains(Guid id);
    public abstract TlPointAnchor Obtain(Guid id);
    public abstract TlPointAnchor[] ToArray(Guid[] ids);

    public static TlPointAnchorCollection Create(IModifiedServiceClr ms, params Guid[] ids)
    {
      TlPointAnchorCollectionImpl alist;
      Guid[] id_array;
      int i;
      Guid id;

      alist = new TlPointAnchorCollectionImpl(ms);
      id_array = ids;

      for (i = 0; i < id_array.Length; ++i)
      {
        id = id_array[i];
        // Same construction as the range collection: the Needle and other ids get identical
        // default anchors, each given the collection as its service.
        if (id == TlParam.AnchorID_Needle)
          alist.Add(id, TlPointAnchor.CreateNeedle(alist));
        else
          alist.Add(id, TlPointAnchor.CreateDefaults01(alist));
      }

      return alist;
    }
    public TlPointAnchor Needle
    {
      [DebuggerStepThrough()]
      get
      {
        TlPointAnchor cRV;

        // Throws if AnchorID_Needle was not among the ids passed to Create.
        cRV = this.Obtain(TlParam.AnchorID_Needle);
        return cRV;
      }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  public abstract class TlAnchors : IModifiedServiceClr
  {
    public abstract TlPointAnchorCollection Points
    {
      [DebuggerStepThrough()]
      get;
    }
    public abstract TlRangeAnchorCollection Ranges
    {
      [DebuggerStepThrough()]
      get;
    }
    public abstract uint ModifiedCounter
    {
      [DebuggerStepThrough()]
      get;
    }
    public abstract void TouchModified();

    public static TlAnchors Create(IModifiedServiceClr ms, TlRangeAnchorCollection ranges, TlPointAnchorCollection points)
    {
      // Unlike CreateStandard, no service is created here; ms is passed as given, and the owner
      // flag is true only when it is null.
      return new TlAnchorsImpl(ms == null, ms, ranges, points);
    }
    public static TlAnchors CreateStandard()
    {
      return TlAnchors.CreateStandard(null);
    }
    public static TlAnchors CreateStandard(IModifiedServiceClr ms)
    {
      TlRangeAnchorCollection ranges;
      Guid[] rangeIds;
      Guid[] pointIds;
      TlPointAnchorCollection points;
      bool imOwner;
      TlAnchors cRV;

      ranges = null;
      points = null;
      imOwner = ms == null;
      // A service created here is shared by both collections and by the resulting TlAnchors, which
      // is marked as its owner.
      if (imOwner)
        ms = ModifiedService.Create();
      rangeIds = new Guid[1];
      rangeIds[0] = TlParam.AnchorID_ClipTrim;
      ranges = TlRangeAnchorCollection.Create(ms, rangeIds);
      pointIds = new Guid[1];
      pointIds[0] = TlParam.AnchorID_Needle;
      points = TlPointAnchorCollection.Create(ms, pointIds);
      cRV = new TlAnchorsImpl(imOwner, ms, ranges, points);
      return cRV;
    }
    public TlPointAnchor Needle
    {
      [DebuggerStepThrough()]
      get
      {
        TlPointAnchor cRV;
        // Delegates to the point collection, so it throws if that collection holds no Needle
        // anchor.
        cRV = this.Points.Needle;
        return cRV;
      }
    }
    public TlRangeAnchor ClipTrim
    {
      [DebuggerStepThrough()]
      get
      {
        TlRangeAnchor cRV;
        cRV = this.Ranges.ClipTrim;
        return cRV;
      }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  internal class TlRangeAnchorImpl : TlRangeAnchor
  {
    private TimeBounds mRange;

    public TlRangeAnchorImpl()
    {
      // A new anchor covers TimeBounds.Zero until a setter or Bounds assigns a range.
      this.mRange = TimeBounds.Zero;
    }

    public override TimeCode Start
    {
      [DebuggerStepThrough()]
      get
      {
        return this.mRange.Start;
      }
      set
      {
        // Compared with TimeCode.ValueEquals, so assigning an equal value neither writes nor calls
        // TouchModified; Duration follows the same rule.
        if (!TimeCode.ValueEquals(this.mRange.Start, value))
        {
          this.mRange.Start = value;
          this.TouchModified();
        }
      }
    }
    public override TimeCode Duration
    {
      [DebuggerStepThrough()]
      get
      {
        return this.mRange.Duration;
      }
      set
      {
        if (!TimeCode.ValueEquals(this.mRange.Duration, value))
        {
          this.mRange.Duration = value;
          this.TouchModified();
        }
      }
    }
    public override TimeCode End
    {
      [DebuggerStepThrough()]
      get
      {
        // Derived from the stored bounds, so it changes only through Start, Duration or Bounds.
        return this.mRange.End;
      }
    }
    public override TimeBounds Bounds
    {
      [DebuggerStepThrough()]
      get
      {
        return this.mRange;
      }
      set
      {
        // The whole range is replaced, and one modification is recorded, when either the start or
        // the duration differs.
        if (!TimeCode.ValueEquals(this.mRange.Start, value.Start) || !TimeCode.ValueEquals(this.mRange.Duration, value.Duration))
        {
          this.mRange = value;
          this.TouchModified();
        }
      }
    }
  }

  internal class TlRangeAnchorCollectionImpl : TlRangeAnchorCollection
  {
    /// <summary>
    /// Anchors keyed by ID; mModifiedService receives TouchModified and supplies ModifiedCounter
    /// for the whole collection.
    /// </summary>
    private Dictionary<Guid, TlRangeAnchor> mList;
    private IModifiedServiceClr mModifiedService;
    private bool mDisposeModifiedService;

    public TlRangeAnchorCollectionImpl(IModifiedServiceClr ms)
    {
      this.mList = new Dictionary<Guid, TlRangeAnchor>();
      // When no service is supplied, the collection creates its own and sets
      // mDisposeModifiedService.
      if (ms == null)
      {
        this.mModifiedService = ModifiedService.Create();
        this.mDisposeModifiedService = true;
      }
      else
      {
        this.mModifiedService = ms;
        this.mDisposeModifiedService = false;
      }
    }
    public void Clear()
    {
      // Disposes every anchor before emptying the map; the service reference is then dropped, so
      // ModifiedCounter and TouchModified are usable only before Clear.
      foreach (TlRangeAnchor anchor in this.mList.Values)
      {
        ((IDisposable)anchor).Dispose();
      }
      this.mList.Clear();
      if (this.mModifiedService != null)
        this.mModifiedService = null;
    }
    public void Add(Guid id, TlRangeAnchor obj)
    {
      this.mList.Add(id, obj);
    }
    public override Guid[] IDs
    {
      [DebuggerStepThrough()]
      get
      {
        Guid[] ids;
        ids = new Guid[this.mList.Keys.Count];
        // Returns a fresh array in the dictionary's key order, so changing it does not affect the
        // collection.
        this.mList.Keys.CopyTo(ids, 0);
        return ids;
      }
    }
    public override uint ModifiedCounter
    {
      [DebuggerStepThrough()]
      get
      {
        return this.mModifiedService.ModifiedCounter;
      }
    }
    public override void TouchModified()
    {
      this.mModifiedService.TouchModified();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Contains(Guid id)
    {
      return this.mList.ContainsKey(id);
    }
    public override TlRangeAnchor Obtain(Guid id)
    {
      // A missing ID throws a general Exception naming the ID instead of returning null.
      if (!this.mList.ContainsKey(id))
        throw new Exception("Obtain: id not found [" + id + "]");
      return this.mList[id];
    }
    public override TlRangeAnchor[] ToArray(Guid[] ids)
    {
      TlRangeAnchor[] objs;
      int i;

      objs = new TlRangeAnchor[ids.Length];

      // The result keeps the order of ids; a missing ID throws before anything is returned, and a
      // null ids array throws on Length.
      for (i = ids.Length - 1; i >= 0; --i)
      {
        if (!this.mList.ContainsKey(ids[i]))
          throw new Exception("ToArray: id not found [" + ids[i] + "]");
        objs[i] = this.mList[ids[i]];
      }

      return objs;
    }
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Both paths clear the collection and, through finally, still reach the base Dispose with
      // the same flag if Clear throws.
      if (disposing)
      {
        try
        {
          this.Clear();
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
          this.Clear();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }
  }

  internal class TlPointAnchorImpl : TlPointAnchor
  {
    private TimeCode mLocation;

    public TlPointAnchorImpl()
    {
      this.mLocation = TimeCode.Zero;
    }

    public override TimeCode Location
    {
      [DebuggerStepThrough()]
      get
      {
        return this.mLocation;
      }
      set
      {
        // Setting the same location leaves the modified service untouched, as in the range anchor
        // setters.
        if (!TimeCode.ValueEquals(this.mLocation, value))
        {
          this.mLocation = value;
          this.TouchModified();
        }
      }
    }
  }
}
