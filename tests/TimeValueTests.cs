/*
 * Covers rational rates, TimeCode rounding, comparison and arithmetic, and TimeBounds ranges. In
 * From(value, num, den) the time is value/den seconds; From(1001, 1, 30030) is 1/30 s.
 */
using System.Collections.Generic;
using melveLia.MedullaClr.MediaClr;
using Xunit;

public class TimeValueTests
{
  /// <summary>
  /// One NTSC frame is 1001 units of 1/30000 s, as the expected values below show.
  /// </summary>
  static readonly Rational Ntsc = Rational.FrameStepNtsc2997;

  [Fact]
  public void RationalFromSecondsIsReduced()
  {
    // 0.04 s comes back as 1/25, so the result is reduced.
    Assert.Equal(Rational.From(1, 25), Rational.From(0.04));
    Assert.Equal(Rational.From(0, 1), Rational.From(0.0));
    Assert.Equal(5.0, new Rational(5).Rate);
    Assert.Equal(0.0, Rational.Zero.Rate);
    Assert.Equal(Rational.Zero, Rational.From(0.0));
  }

  /// <summary>
  /// At 1/30000 s, 0.00001 s is 0.3 units: None gives 0 both ways, Floor gives -1 for -0.3, Ceil
  /// gives 1. 1.0 s is 29.97 frames, so Frame and CeilFrame give 30 frames (30030) and FloorFrame
  /// gives 29 (29029). 1.001 s is exactly frame 30, so CeilFrame keeps it and NextFrame moves to
  /// frame 31.
  /// </summary>
  [Theory]
  [InlineData(0.00001, TimeCode.TimeCodeRound.None, 0)]
  [InlineData(-0.00001, TimeCode.TimeCodeRound.None, 0)]
  [InlineData(0.00002, TimeCode.TimeCodeRound.Med, 1)]
  [InlineData(-0.00001, TimeCode.TimeCodeRound.Floor, -1)]
  [InlineData(0.00001, TimeCode.TimeCodeRound.Ceil, 1)]
  [InlineData(1.0, TimeCode.TimeCodeRound.Frame, 30030)]
  [InlineData(1.0, TimeCode.TimeCodeRound.FloorFrame, 29029)]
  [InlineData(1.0, TimeCode.TimeCodeRound.CeilFrame, 30030)]
  [InlineData(1.001, TimeCode.TimeCodeRound.CeilFrame, 30030)]
  [InlineData(1.001, TimeCode.TimeCodeRound.NextFrame, 31031)]
  public void FromRoundRoundsToUnitsOrFrames(double seconds, TimeCode.TimeCodeRound round, long value)
  {
    TimeCode tc = TimeCode.FromRound(TimeCode.FromSeconds(seconds), Ntsc, round);
    Assert.True(TimeCode.ValueEquals(TimeCode.From(value, 1001, 30000), tc), tc.ToString());
  }

  [Fact]
  public void FromRoundSecondsAndFromRoundFloorFrame()
  {
    // 0.12 s at 25 fps is 3 frames, and 0.9 of an NTSC frame rounds to frame 1.
    Assert.Equal(3, TimeCode.FromRoundSeconds(0.12, Rational.FrameStepPal25).FrameNumber);
    Assert.Equal(1, TimeCode.FromRoundSeconds(0.9 * 1001 / 30000, Ntsc).FrameNumber);
    Assert.Equal(29, TimeCode.FromRoundFloorFrame(TimeCode.FromSeconds(1.0), Ntsc).FrameNumber);
  }

  [Fact]
  public void CompareIsExactAcrossScalesAndSorts()
  {
    // a and b are both 1/30 s in different scales; c is 1001/30000 s, slightly later.
    TimeCode a = TimeCode.From(1, 1, 30);
    TimeCode b = TimeCode.From(1001, 1, 30030);
    TimeCode c = TimeCode.From(1001, 1001, 30000);
    Assert.True(a == b);
    Assert.True(a < c && c > a && c != a);
    Assert.True(TimeCode.Disabled < TimeCode.Zero);
    // Sorting follows time, so Zero comes first and 2 s last.
    List<TimeCode> list = new List<TimeCode> { a, TimeCode.FromSeconds(2), c, TimeCode.Zero };
    list.Sort();
    Assert.Equal(new[] { 0.0, a.Time, c.Time, 2.0 }, list.ConvertAll(t => t.Time));
  }

  [Fact]
  public void AddAndSubtractKeepTheFirstScale()
  {
    // 25/25 s plus 0.4 s gives 35 in 1/25 units. The negated case gives -1 + 0.8 = -0.2 s, or -5.
    TimeCode sum = TimeCode.From(25, 1, 25) + TimeCode.FromSeconds(0.4);
    Assert.True(TimeCode.ValueEquals(TimeCode.From(35, 1, 25), sum));
    Assert.True(TimeCode.ValueEquals(TimeCode.From(-5, 1, 25), -TimeCode.From(25, 1, 25) + TimeCode.FromSeconds(0.8)));
  }

  [Fact]
  public void BoundsEndAndFromAbsValue()
  {
    // FromFromValue takes a start and a duration, so 1 s plus 0.4 s ends at 35/25.
    TimeBounds tb = TimeBounds.FromFromValue(TimeCode.From(25, 1, 25), TimeCode.FromSeconds(0.4));
    Assert.True(TimeCode.ValueEquals(TimeCode.From(35, 1, 25), tb.End));
    // FromFromAbsValue takes a start and an end, giving a duration of 10/25.
    TimeBounds abs = TimeBounds.FromFromAbsValue(tb.Start, tb.End);
    Assert.True(TimeCode.ValueEquals(TimeCode.From(10, 1, 25), abs.Duration));
    Assert.True(abs == tb && TimeBounds.FromFromAbsSeconds(1, 1.4) == tb);
  }

  [Fact]
  public void BoundsOperators()
  {
    TimeBounds a = TimeBounds.FromFromAbsSeconds(1, 2);
    TimeBounds b = TimeBounds.FromFromAbsSeconds(1.5, 3);
    // Ranges that only touch, [1,2] and [2,3], intersect to Null.
    Assert.True((a & b) == TimeBounds.FromFromAbsSeconds(1.5, 2));
    Assert.True((a & TimeBounds.FromFromAbsSeconds(2, 3)) == TimeBounds.Null);
    Assert.True((a | b) == TimeBounds.FromFromAbsSeconds(1, 3));
    // Adding 0.5 s widens each side, and subtracting 0.25 s narrows each side.
    Assert.True((a + TimeCode.FromSeconds(0.5)) == TimeBounds.FromFromAbsSeconds(0.5, 2.5));
    Assert.True((a - TimeCode.FromSeconds(0.25)) == TimeBounds.FromFromAbsSeconds(1.25, 1.75));
    // [1,1.5] sorts before [1,2], which has the same start.
    Assert.True(a < b && b > a && TimeBounds.FromFromSeconds(1, 0.5) < a);
  }
}
