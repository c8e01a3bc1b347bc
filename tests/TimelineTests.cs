/*
 * Tests timeline display metrics, which map time to pixels, floor to frames and snap to nearby
 * times, and anchor sets. Both count changes through a modified counter.
 */
using System;
using melveLia.MedullaClr;
using melveLia.MedullaClr.MediaClr;
using melveLia.MedullaClr.MediaClr.TimelineClr;
using Xunit;

public class TimelineTests
{
  static TimeCode S(double seconds) { return TimeCode.FromSeconds(seconds); }

  [Fact]
  public void PixelPositionsAndFrames()
  {
    // Standard metrics use 100 pixels per second, as PixelDistanceOf shows.
    TlDisplayMetrics m = TlDisplayMetrics.CreateStandard();
    m.DisplayStartTimeCode = S(2);
    m.DisplayStartPixelOffset = 10;
    // 3 s is 1 s past the start at 2 s, so it lands at 10 + 100 = 110.
    Assert.Equal(110, m.AbsPixelPositionAt(S(3)), 6);
    Assert.True(m.AbsPixelPositionToTimeCode(110) == S(3));
    Assert.Equal(100, m.PixelDistanceOf(S(1), S(2)), 6);
    Assert.True(TimeCode.ValueEquals(TimeCode.From(29029, 1001, 30000), m.ToRateFloorFrame(S(1))));
    // 310 px maps to 2 + 300/100 = 5 s, which is 149.85 frames at 29.97 fps, floored to 149.
    Assert.Equal(149, m.AbsPixelPositionToRateFloorFrameTimeCode(310).FrameNumber);
  }

  [Fact]
  public void SnapWithinDistance()
  {
    TlDisplayMetrics m = TlDisplayMetrics.CreateStandard();
    // 1.1 s is 10 px from 1 s and snaps. 1.5 s is 50 px from both targets and stays put.
    Assert.True(m.AutoTimeCodeSnap(S(1.1), S(1), S(2)) == S(1));
    Assert.True(m.AutoTimeCodeSnap(S(1.5), S(1), S(2)) == S(1.5));
    Assert.True(m.TimeCodeSnap(S(1.5), 0, S(1), S(1.6)) == S(1.6));
  }

  [Fact]
  public void SnapToNearNeighbor()
  {
    TlDisplayMetrics m = TlDisplayMetrics.CreateStandard();
    TimeCode[] n = { S(3), S(1), S(2) };
    // true looks for the nearest later neighbor and false for the nearest earlier one, in an
    // unsorted array. 3.5 has no later neighbor, so it is unchanged.
    Assert.True(m.TimeCodeSnapNearNeighbor(S(2.2), true, n) == S(3));
    Assert.True(m.TimeCodeSnapNearNeighbor(S(1.9), false, n) == S(1));
    Assert.True(m.TimeCodeSnapNearNeighbor(S(3.5), true, n) == S(3.5));
  }

  [Fact]
  public void MetricsCountChanges()
  {
    IModifiedServiceClr ms = ModifiedService.Create();
    TlDisplayMetrics m = TlDisplayMetrics.CreateStandard(ms);
    // Only real changes count: the repeated 50 adds nothing, so two changes in all. The count is
    // read from the service, which the metrics share.
    uint before = m.ModifiedCounter;
    m.PixelPerSecond = 50;
    m.PixelPerSecond = 50;
    m.DisplayTimeRange = TimeBounds.Zero;
    Assert.Equal(before + 2, ms.ModifiedCounter);
    Assert.Throws<ArgumentOutOfRangeException>(() => m.PixelPerSecond = 0);
  }

  [Fact]
  public void StandardAnchors()
  {
    TlAnchors a = TlAnchors.CreateStandard();
    Assert.Equal(new[] { TlParam.AnchorID_Needle }, a.Points.IDs);
    // The clip-trim range from a lookup is the same instance as a.ClipTrim.
    Assert.Same(a.ClipTrim, a.Ranges.ToArray(new[] { TlParam.AnchorID_ClipTrim })[0]);
    Assert.True(a.Needle.Visibled && a.ClipTrim.Bounds == TimeBounds.Zero);
    // Unknown IDs throw a plain Exception for both points and ranges.
    Assert.Throws<Exception>(() => a.Points.Obtain(Guid.NewGuid()));
    Assert.Throws<Exception>(() => a.Ranges.ToArray(new[] { Guid.NewGuid() }));
    a.Dispose();
  }

  [Fact]
  public void AnchorsShareOneModifiedCounter()
  {
    IModifiedServiceClr ms = ModifiedService.Create();
    TlAnchors a = TlAnchors.CreateStandard(ms);
    uint before = ms.ModifiedCounter;
    a.Needle.Location = S(1);
    a.Needle.Location = S(1);
    a.ClipTrim.Duration = S(2);
    a.Needle.Visibled = false;
    a.Needle.Visibled = false;
    // Repeated equal values count once, giving three changes: location, duration and visibility.
    Assert.Equal(before + 3, a.ModifiedCounter);
    Assert.Equal(a.ModifiedCounter, a.Points.ModifiedCounter);
    Assert.False(a.Needle.Visibled);
    Assert.True(a.ClipTrim.End == S(2));
  }

  [Fact]
  public void CreateFromCollections()
  {
    Guid id = Guid.NewGuid();
    TlPointAnchorCollection points = TlPointAnchorCollection.Create(null, id);
    // With a null service, changes are still counted, and the points hold only the given ID.
    TlAnchors a = TlAnchors.Create(null, TlRangeAnchorCollection.Create(null), points);
    Assert.True(a.Points.Contains(id) && !a.Points.Contains(TlParam.AnchorID_Needle));
    uint before = points.ModifiedCounter;
    points.Obtain(id).SetDefaults01(false);
    Assert.Equal(before, points.ModifiedCounter);
    points.Obtain(id).Visibled = false;
    // SetDefaults01(false) on an unchanged anchor adds nothing, while hiding it and then
    // SetDefaults01(true) add one each.
    points.Obtain(id).SetDefaults01(true);
    Assert.Equal(before + 2, points.ModifiedCounter);
  }
}
