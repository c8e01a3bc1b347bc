using melveLia.MedullaClr.MediaClr;
using Xunit;

public class SmokeTests
{
  [Fact]
  public void RationalFromReduces()
  {
    Assert.Equal(Rational.From(1, 25), Rational.From(0.04));
  }
}
