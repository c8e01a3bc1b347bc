/*
 * Checks the media helper's text output: SMPTE timecode strings with and without drop-frame,
 * human-readable durations with double-space separators, and the media file-dialog filter pattern.
 */
using melveLia.MedullaClr.MediaClr;
using Xunit;

public class TextTests
{
  [Fact]
  public void SmpteText()
  {
    // 3661*25+5 units at 1/25 s is 3661 s plus 5 frames, giving 01:01:01:05.
    Assert.Equal("01:01:01:05", MedullaMedia.SmpteTimeCodeTextFrom(TimeCode.From(3661 * 25 + 5, 1, 25)));
  }

  [Theory]
  [InlineData(1799, "00:00:59;29")]
  [InlineData(1800, "00:01:00;02")]
  [InlineData(17982, "00:10:00;00")]
  public void SmpteDropFrameText(long frame, string text)
  {
    // At 1001/30000 per frame, frame 1800 skips labels ;00 and ;01, but frame 17982, at minute
    // ten, does not.
    Assert.Equal(text, MedullaMedia.SmpteTimeCodeTextFrom(TimeCode.From(frame * 1001, 1001, 30000), true));
  }

  [Fact]
  public void HumanDurationAndSuffixPatterns()
  {
    Assert.Equal("1 hour  2 minutes  ", MedullaMedia.HumanDurationTimeText(3725, "second", "seconds", "minute", "minutes", "hour", "hours"));
    Assert.Equal("1 minute  5 seconds  ", MedullaMedia.HumanDurationTimeText(65, "second", "seconds", "minute", "minutes", "hour", "hours"));
    Assert.StartsWith("Media|*.mov;", MedullaMedia.MediaFileSuffixPattern);
    Assert.EndsWith(";*.dpx|All|*.*", MedullaMedia.MediaFileSuffixPattern);
  }
}
