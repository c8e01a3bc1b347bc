namespace melveLia.MedullaClr.MediaClr {
    using System;
    using System.Numerics;
    
    
    internal class RationalMath {
        
        /// Greatest common divisor of two values
internal static long Gcd(long a, long b) {
            // Works on magnitudes, so the result is never negative and Gcd(0, 0) is 0. Math.Abs
            // throws OverflowException for long.MinValue.
            a = Math.Abs(a);
            b = Math.Abs(b);
            while ((b != 0)) {
                long t = (a % b);
                a = b;
                b = t;
            }
            return a;
        }
    }
    
    public partial struct TimeCode {
        
        /// <summary>
        /// DisabledValue is assigned before Disabled, which is built from it.
        /// </summary>
        static TimeCode() {
            DisabledValue = long.MinValue;
            Disabled = new TimeCode(DisabledValue, 1, 1);
            Zero = new TimeCode(0, 1, 1);
            Null = new TimeCode(0, 0, 0);
            Ntsc2997Frame0 = new TimeCode(0, 1001, 30000);
        }
        
        /// From a given value in seconds, rounded to steps of Rational.From's scale
public static TimeCode FromSeconds(double time) {
            // Uses the same 1/600000000 unit as Rational.From(double); Math.Round sends halves to
            // even.
            TimeCode r = new TimeCode(((long)(Math.Round((time * 600000000)))), 1, 600000000);
            return r;
        }
        
        /// Compares two time codes by time, exactly across scales
public static int CompareTimeCode(TimeCode a, TimeCode b) {
            // Cross-multiplying in BigInteger cannot overflow, and a zero scale counts as 1.
            BigInteger s = (new BigInteger(a.Value) * TimeCode.ScaleOf(b));
            BigInteger t = (new BigInteger(b.Value) * TimeCode.ScaleOf(a));
            int r = s.CompareTo(t);
            return r;
        }
        
        public int CompareTo(object obj) {
            // Unboxing throws NullReferenceException for null and InvalidCastException for other
            // types.
            int r = TimeCode.CompareTimeCode(this, ((TimeCode)(obj)));
            return r;
        }
        
        /// a + b in the step and scale of a
public static TimeCode AddAdjust(TimeCode a, TimeCode b) {
            // b is rounded half up to a's scale, so (0,1,25) + (1,1,50) is 1/25 s while the
            // reverse order is 1/50 s.
            TimeCode r = new TimeCode((a.Value + TimeCode.ValueIn(b, a.Scale)), a.Step, a.Scale);
            return r;
        }
        
        /// a - b in the step and scale of a
public static TimeCode SubAdjust(TimeCode a, TimeCode b) {
            TimeCode r = new TimeCode((a.Value - TimeCode.ValueIn(b, a.Scale)), a.Step, a.Scale);
            return r;
        }
        
        public static TimeCode operator +(TimeCode a, TimeCode b) {
            TimeCode r = TimeCode.AddAdjust(a, b);
            return r;
        }
        
        public static TimeCode operator -(TimeCode a, TimeCode b) {
            TimeCode r = TimeCode.SubAdjust(a, b);
            return r;
        }
        
        public static TimeCode operator -(TimeCode a) {
            TimeCode r = new TimeCode((-a.Value), a.Step, a.Scale);
            return r;
        }
        
        /// Rounds a time code to the step frameStep.Num on the scale frameStep.Den
public static TimeCode FromRound(TimeCode tc, Rational frameStep, TimeCodeRound round) {
            // Frame modes also divide by the frame length, so q counts frames and is multiplied
            // back by Num below.
            bool frames = (round >= TimeCodeRound.Frame);
            BigInteger n = (new BigInteger(tc.Value) * frameStep.Den);
            BigInteger d = TimeCode.ScaleOf(tc);
            if (frames) {
                d = (d * frameStep.Num);
            }
            // FloorDivide needs a positive divisor; flipping both signs keeps n/d.
            if ((d.Sign < 0)) {
                n = (-n);
                d = (-d);
            }
            BigInteger q;
            switch (round) {
                case TimeCodeRound.None:
                    q = BigInteger.Divide(n, d);
                    break;
                case TimeCodeRound.Med:
                case TimeCodeRound.Frame:
                    // floor(n/d + 1/2), so halves round up; 29.97 frames gives 30.
                    q = TimeCode.FloorDivide(((n * 2) + d), (d * 2));
                    break;
                case TimeCodeRound.Ceil:
                case TimeCodeRound.CeilFrame:
                    q = (-TimeCode.FloorDivide((-n), d));
                    break;
                case TimeCodeRound.NextFrame:
                    // Always advances, even from an exact boundary.
                    q = (TimeCode.FloorDivide(n, d) + 1);
                    break;
                default:
                    q = TimeCode.FloorDivide(n, d);
                    break;
            }
            // The explicit conversion throws OverflowException when q lies outside the long range.
            long v = ((long)(q));
            if (frames) {
                v = (v * frameStep.Num);
            }
            TimeCode r = new TimeCode(v, frameStep.Num, frameStep.Den);
            return r;
        }
        
        /// n / d rounded down, for d > 0
private static BigInteger FloorDivide(BigInteger n, BigInteger d) {
            BigInteger rest;
            BigInteger q = BigInteger.DivRem(n, d, out rest);
            // DivRem truncates toward zero and the remainder takes n's sign: -7/2 gives -3
            // remainder -1, corrected to -4.
            if ((rest.Sign < 0)) {
                q = (q - 1);
            }
            return q;
        }
        
        /// The scale, a time code without one counting as time 0 in scale 1
private static long ScaleOf(TimeCode tc) {
            // Only the scale is replaced; a nonzero Value with Scale 0 still counts.
            long r = ((tc.Scale == 0) ? 1 : tc.Scale);
            return r;
        }
        
        /// The value of tc on the given scale, rounded to the nearest unit
private static long ValueIn(TimeCode tc, long scale) {
            if (((tc.Scale == scale) || (tc.Scale == 0))) {
                // Unlike ScaleOf, a zero-scale code counts as 0 here.
                return ((tc.Scale == 0) ? 0 : tc.Value);
            }
            TimeCode r = TimeCode.FromRound(tc, new Rational(1, scale), TimeCodeRound.Med);
            return r.Value;
        }
    }
    
    public partial struct TimeBounds {
        
        /// Compares by start, then by duration
public static int CompareTimeBounds(TimeBounds a, TimeBounds b) {
            int r = TimeCode.CompareTimeCode(a.Start, b.Start);
            if ((r == 0)) {
                r = TimeCode.CompareTimeCode(a.Duration, b.Duration);
            }
            return r;
        }
        
        /// Starts earlier and ends later by the amount
public static TimeBounds Inflate(TimeBounds tb, TimeCode amount) {
            TimeCode s = TimeCode.SubAdjust(tb.Start, amount);
            // The amount is added twice, once for each end moved outward.
            TimeCode d = TimeCode.AddAdjust(TimeCode.AddAdjust(tb.Duration, amount), amount);
            TimeBounds r = new TimeBounds(s, d);
            return r;
        }
        
        /// The overlap of two bounds, Null where there is none
public static TimeBounds Intersect(TimeBounds a, TimeBounds b) {
            TimeCode s = ((a.Start > b.Start) ? a.Start : b.Start);
            TimeCode e = ((a.End < b.End) ? a.End : b.End);
            // Touching bounds, where e equals s, also give Null.
            if ((e <= s)) {
                return TimeBounds.Null;
            }
            TimeBounds r = TimeBounds.FromFromAbsValue(s, e);
            return r;
        }
        
        /// From the earliest start to the latest end
public static TimeBounds Union(TimeBounds a, TimeBounds b) {
            TimeCode s = ((a.Start < b.Start) ? a.Start : b.Start);
            TimeCode e = ((a.End > b.End) ? a.End : b.End);
            TimeBounds r = TimeBounds.FromFromAbsValue(s, e);
            return r;
        }
    }
}
