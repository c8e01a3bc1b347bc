/*
 * Provides exact media timing values and video metadata. Rational holds a frame rate or duration
 * as a long numerator and denominator. TimeCode holds a position as Value ticks of 1/Scale second
 * together with a frame length of Step ticks. TimeBounds pairs a start TimeCode with a duration
 * TimeCode, and VideoStreamInfo and VideoFrameInfo carry these values next to size and format
 * data. Rational frame steps flow into the TimeCode factories, which split them into Step and
 * Scale, while ordering, arithmetic and rounding are delegated to CompareTimeCode, AddAdjust,
 * SubAdjust, Inflate, Intersect, Union and a rounding FromRound overload.
 */
namespace melveLia.MedullaClr.MediaClr {
    using System;
    using System.Diagnostics;
    using System.Drawing;
    
    
/// <summary>
/// Rational is a mutable value type that is never reduced on construction, so 1/2 and 2/4 are
/// stored as different pairs.
/// </summary>
[System.Diagnostics.DebuggerDisplayAttribute("Num: {Num} Den: {Den} Rate:{Rate}")]
    public struct Rational {
        
/// <summary>
/// Numerator as set by the caller; its sign is kept as given.
/// </summary>
private long numerator;
        
/// <summary>
/// Denominator as given; zero is accepted, and Rate treats it specially.
/// </summary>
private long denominator;
        
        /// Numerator of rational
public long Num {
            get {
                long s = numerator;
                return s;
            }
            set {
                numerator = value;
            }
        }
        
        /// Denominator of rational
public long Den {
            get {
                long t = denominator;
                return t;
            }
            set {
                denominator = value;
            }
        }
        
        /// Creates a new Rational structure, from a given value
public Rational(long v) : this() {
            Num = v;
            Den = 1;
        }
        
        /// Creates a new Rational structure, from two given values
public Rational(long num, long den) : this() {
            Num = num;
            Den = den;
        }
        
        /// Creates a new Rational structure, from a given value
public static Rational From(double v) {
            long c;
            long d;
            // Adding 0.5 before the cast rounds non-negative products to the nearest unit. Because
            // the cast truncates toward zero, a product of -2.7 becomes -2.2 and then -2.
            long s = ((long)((v * 600000000) 
                        + 0.5));
            d = 600000000;
            c = RationalMath.Gcd(s, d);
            return new Rational((s / c), (d / c));
        }
        
        /// Creates a new Rational structure, from two given values
public static Rational From(long num, long den) {
            return new Rational(num, den);
        }
        
        /// <summary>
        /// This holds the same pair, 1/1, as One.
        /// </summary>
        public static readonly Rational Quadratic = Rational.From(1, 1);
        
        public static readonly Rational One = Rational.From(1, 1);
        
        public static readonly Rational Zero = Rational.From(0, 1);
        
        /// <summary>
        /// 30000/1001 gives a Rate of about 29.97 frames per second.
        /// </summary>
        public static readonly Rational RateNtsc2997 = Rational.From(30000, 1001);
        
        public static readonly Rational RatePal25 = Rational.From(25, 1);
        
        /// <summary>
        /// This is the reciprocal of RateNtsc2997: one frame lasts 1001/30000 of a second. It is
        /// the form the TimeCode factories expect, with Num becoming Step and Den becoming Scale.
        /// </summary>
        public static readonly Rational FrameStepNtsc2997 = Rational.From(1001, 30000);
        
        public static readonly Rational FrameStepPal25 = Rational.From(1, 25);

        /// <summary>
        /// Converts the fraction to a double. A zero denominator yields 1 instead of infinity or
        /// NaN, so Rational.Zero's counterpart 0/0 would also read as 1.
        /// </summary>
        public double Rate {
            [DebuggerStepThrough()]
            get {
                double r;
                if ((Den == 0)) {
                    r = 1;
                    return r;
                }
                r = (((double)(Num)) 
                            / ((double)(Den)));
                return r;
            }
        }

        /// <summary>
        /// Gives Den/Num, so 30000/1001 yields about 0.0334. A zero numerator returns 1, which
        /// means Rational.Zero reports an IRate of 1.
        /// </summary>
        public double IRate {
            [DebuggerStepThrough()]
            get {
                double r;
                if ((Num == 0)) {
                    r = 1;
                    return r;
                }
                r = (((double)(Den)) 
                            / ((double)(Num)));
                return r;
            }
        }

        /// <summary>
        /// Swaps the two parts without reducing them; for Zero (0/1) the result is 1/0.
        /// </summary>
        public Rational Reciprocal {
            [DebuggerStepThrough()]
            get {
                return new Rational(Den, Num);
            }
        }

        /// <summary>
        /// Produces the same swapped pair as Reciprocal.
        /// </summary>
        public Rational Inverse {
            [DebuggerStepThrough()]
            get {
                return new Rational(Den, Num);
            }
        }
        
        /// <summary>
        /// Marshals the bool result as a single byte for unmanaged callers.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator ==(Rational t, Rational v) {
            return ((t.Num == v.Num) 
                        && (t.Den == v.Den));
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator !=(Rational t, Rational v) {
            return !((t.Num == v.Num) 
                        && (t.Den == v.Den));
        }
        
        /// <summary>
        /// Prints both raw parts, for example "Num: 30000 Den: 1001".
        /// </summary>
        public override string ToString() {
            string s = string.Format("Num: {0} Den: {1}", Num, Den);
            return s;
        }
    }
    
[DebuggerDisplay("Value: {Value} Step: {Step} Scale: {Scale} Rate:{Rate} Time:{Time} FrameNumber: {Frame" +
        "Number}")]
    public partial struct TimeCode : System.IComparable {
        
/// <summary>
/// Position in ticks; Time divides it by Scale.
/// </summary>
private long timeValue;
        
/// <summary>
/// Frame length in ticks. FrameNumber and Rate divide by it, and each guards against zero.
/// </summary>
private long timeStep;
        
/// <summary>
/// Ticks per second; a zero Scale makes Time read 0 and Duration read 1.
/// </summary>
private long timeScale;
        
        /// The absolute value of the TimeCode
public long Value {
            get {
                long r = timeValue;
                return r;
            }
            set {
                timeValue = value;
            }
        }
        
        /// Step size along the time axis. The step size is the numerator of the frame duration.
public long Step {
            get {
                long r = timeStep;
                return r;
            }
            set {
                timeStep = value;
            }
        }
        
        /// Scale. The scale is the denominator of the frame duration.
public long Scale {
            get {
                long r = timeScale;
                return r;
            }
            set {
                timeScale = value;
            }
        }
        
        /// <summary>
        /// These statics have no initializer here, so as a struct each starts as all-zero fields
        /// unless the partial struct's static constructor sets it.
        /// </summary>
        public static readonly TimeCode Zero;
        
        public static readonly TimeCode Null;
        
        public static readonly TimeCode Disabled;
        
        /// <summary>
        /// Time and FrameNumber compare Value against this and return 0 on a match.
        /// </summary>
        public static readonly long DisabledValue;
        
        public static readonly TimeCode Ntsc2997Frame0;
        
        /// <summary>
        /// Stores the three parts unchanged, with no rounding to a frame boundary.
        /// </summary>
        public TimeCode(long value, long step, long scale) : this() {
            Value = value;
            Step = step;
            Scale = scale;
        }
        
        /// From a given Rational structure
public static TimeCode From(long value, Rational frameStep) {
            return new TimeCode(value, frameStep.Num, frameStep.Den);
        }
        
        /// From 3 given values
public static TimeCode From(long value, long step, long scale) {
            return new TimeCode(value, step, scale);
        }
        
        /// 
///From a given value in seconds and a Rational for frame duration.
///The time code is rounded to the nearest frame.
///
public static TimeCode FromRoundSeconds(double time, Rational frameStep) {
            TimeCode r = TimeCode.FromRoundSeconds(time, frameStep.Num, frameStep.Den);
            return r;
        }
        
        /// 
///From a given value in seconds and two values for frame duration.
///The time code is rounded to the nearest frame.
///
public static TimeCode FromRoundSeconds(double time, long step, long scale) {
            TimeCode r;
            // A zero step makes the division infinite or NaN before the cast. Negative times
            // truncate toward zero after the 0.5 is added.
            long s = ((long)(0.5 
                            + ((time 
                            * scale) 
                            / step)));
            // The stored Value is always a whole multiple of step, so FrameNumber of the result
            // equals s.
            r = TimeCode.From((s * step), step, scale);
            return r;
        }
        
        /// Rounds a time code to a specific frame duration
public static TimeCode FromRound(TimeCode tc, Rational frameStep) {
            TimeCode r = TimeCode.FromRound(tc, frameStep, TimeCodeRound.None);
            return r;
        }
        
        /// Rounds a time code to a specific frame duration
public static TimeCode FromRoundFloor(TimeCode tc, Rational frameStep) {
            TimeCode r = TimeCode.FromRound(tc, frameStep, TimeCodeRound.Floor);
            return r;
        }
        
        /// Rounds a time code to a specific frame duration
public static TimeCode FromRoundCeil(TimeCode tc, Rational frameStep) {
            TimeCode r = TimeCode.FromRound(tc, frameStep, TimeCodeRound.Ceil);
            return r;
        }
        
        /// Rounds a time code to a specific frame duration
public static TimeCode FromRoundCeilFrame(TimeCode tc, Rational frameStep) {
            TimeCode r = TimeCode.FromRound(tc, frameStep, TimeCodeRound.CeilFrame);
            return r;
        }
        
        /// Rounds a time code to a specific frame duration
public static TimeCode FromRoundFloorFrame(TimeCode tc, Rational frameStep) {
            TimeCode r = TimeCode.FromRound(tc, frameStep, TimeCodeRound.FloorFrame);
            return r;
        }

        /// <summary>
        /// Seconds as Value/Scale, so 3003 ticks at Scale 30000 give 0.1001. A zero Scale or the
        /// disabled value yields 0.
        /// </summary>
        public double Time {
            [DebuggerStepThrough()]
            get {
                double r;
                if (((Scale == 0) 
                            || (Value == TimeCode.DisabledValue))) {
                    r = 0;
                    return r;
                }
                r = (((double)(Value)) 
                            / ((double)(Scale)));
                return r;
            }
        }

        /// <summary>
        /// Integer division truncates toward zero: Value 3003 with Step 1001 is frame 3, and 3500
        /// is also frame 3. A zero Step or the disabled value yields 0.
        /// </summary>
        public long FrameNumber {
            [DebuggerStepThrough()]
            get {
                long r;
                if (((Step == 0) 
                            || (Value == TimeCode.DisabledValue))) {
                    r = 0;
                    return r;
                }
                r = (Value / Step);
                return r;
            }
        }

        /// <summary>
        /// Frames per second as Scale/Step, for example 30000/1001 ≈ 29.97. A zero Step returns 1.
        /// </summary>
        public double Rate {
            [DebuggerStepThrough()]
            get {
                double r;
                if ((Step == 0)) {
                    r = 1;
                    return r;
                }
                r = (((double)(Scale)) 
                            / ((double)(Step)));
                return r;
            }
        }

        /// <summary>
        /// Seconds per frame as Step/Scale, the inverse of Rate; a zero Scale returns 1.
        /// </summary>
        public double Duration {
            [DebuggerStepThrough()]
            get {
                double r;
                if ((Scale == 0)) {
                    r = 1;
                    return r;
                }
                r = (((double)(Step)) 
                            / ((double)(Scale)));
                return r;
            }
        }

        /// <summary>
        /// The rate as an unreduced Rational, with Scale as the numerator.
        /// </summary>
        public Rational FrameRate {
            [DebuggerStepThrough()]
            get {
                return new Rational(Scale, Step);
            }
        }

        /// <summary>
        /// The frame length as an unreduced Rational, which is the form the From(value, Rational)
        /// factory accepts.
        /// </summary>
        public Rational FrameDuration {
            [DebuggerStepThrough()]
            get {
                return new Rational(Step, Scale);
            }
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator ==(TimeCode a, TimeCode b) {
            return (TimeCode.CompareTimeCode(a, b) == 0);
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator !=(TimeCode a, TimeCode b) {
            return (TimeCode.CompareTimeCode(a, b) != 0);
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator <=(TimeCode a, TimeCode b) {
            return (TimeCode.CompareTimeCode(a, b) <= 0);
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator <(TimeCode a, TimeCode b) {
            return (TimeCode.CompareTimeCode(a, b) < 0);
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator >=(TimeCode a, TimeCode b) {
            return (TimeCode.CompareTimeCode(a, b) >= 0);
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator >(TimeCode a, TimeCode b) {
            return (TimeCode.CompareTimeCode(a, b) > 0);
        }
        
        /// <summary>
        /// Prints the raw fields instead of seconds or frames.
        /// </summary>
        public override string ToString() {
            string s = string.Format("Value:{0} Step:{1} Scale:{2}", Value, Step, Scale);
            return s;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool ValueEquals(TimeCode tcA, TimeCode tcB) {
            return ((tcA.Value == tcB.Value) 
                        && ((tcA.Step == tcB.Step) 
                        && (tcA.Scale == tcB.Scale)));
        }
        
        /// <summary>
        /// Selects the rounding mode passed to FromRound. The values are explicit, so the order of
        /// declaration does not affect them.
        /// </summary>
        public enum TimeCodeRound : int {
            
            CeilFrame = 7,
            
            FloorFrame = 6,
            
            Ceil = 3,
            
            Floor = 2,
            
            Med = 1,
            
            None = 0,
            
            NextFrame = 5,
            
            Frame = 4,
        }
    }
    
[System.Diagnostics.DebuggerDisplayAttribute("Start: {Start} Duration: {Duration}")]
    public partial struct TimeBounds {
        
/// <summary>
/// Start of the span; it may use a different step and scale from the duration.
/// </summary>
private TimeCode startCode;
        
/// <summary>
/// Length of the span as a TimeCode and not as an end point; End adds it to Start.
/// </summary>
private TimeCode durationCode;
        
        /// The start time code
public TimeCode Start {
            get {
                TimeCode r = startCode;
                return r;
            }
            set {
                startCode = value;
            }
        }

        /// <summary>
        /// Computed on every read by TimeCode.AddAdjust(Start, Duration), so changing either
        /// property moves End.
        /// </summary>
        public TimeCode End {
            [DebuggerStepThrough()]
            get {
                TimeCode r;
                TimeCode t = this.Duration;
                r = TimeCode.AddAdjust(this.Start, t);
                return r;
            }
        }
        
        /// The timecode bounds duration
public TimeCode Duration {
            get {
                TimeCode r = durationCode;
                return r;
            }
            set {
                durationCode = value;
            }
        }
        
        /// <summary>
        /// Start and duration are both long.MinValue, with step and scale 1.
        /// </summary>
        public static readonly TimeBounds Disabled = melveLia.MedullaClr.MediaClr.TimeBounds.FromFromValue(long.MinValue, long.MinValue, 1, 1);
        
        public static readonly TimeBounds Zero = melveLia.MedullaClr.MediaClr.TimeBounds.FromFromValue(0, 0, 1, 1);
        
        /// <summary>
        /// Step and scale are 0, so both TimeCodes report Time 0 and FrameNumber 0 through their
        /// zero guards.
        /// </summary>
        public static readonly TimeBounds Null = melveLia.MedullaClr.MediaClr.TimeBounds.FromFromValue(0, 0, 0, 0);
        
        /// <summary>
        /// Builds both TimeCodes with the same step and scale.
        /// </summary>
        public TimeBounds(long startValue, long durationValue, long step, long scale) : this() {
            TimeCode t;
            TimeCode r = TimeCode.From(startValue, step, scale);
            this.Start = r;
            t = TimeCode.From(durationValue, step, scale);
            this.Duration = t;
        }
        
        public TimeBounds(TimeCode start, TimeCode duration) : this() {
            this.Start = start;
            this.Duration = duration;
        }
        
        /// Builds TimeBounds from a start tc plus a duration tc
public static TimeBounds FromFromValue(TimeCode start, TimeCode duration) {
            return new TimeBounds(start, duration);
        }
        
        /// Builds TimeBounds from 4 values
public static TimeBounds FromFromValue(long startValue, long durationValue, long step, long scale) {
            return new TimeBounds(startValue, durationValue, step, scale);
        }
        
        /// Builds TimeBounds from a start and an end timecode
public static TimeBounds FromFromAbsValue(TimeCode start, TimeCode end) {
            TimeBounds r;
            TimeCode s = TimeCode.SubAdjust(end, start);
            TimeBounds t = new TimeBounds(start, s);
            r = t;
            return r;
        }
        
        /// Builds TimeBounds from a start and an end value plus step and scale.
public static TimeBounds FromFromAbsValue(long startValue, long endValue, long step, long scale) {
            return new TimeBounds(startValue, (endValue - startValue), step, scale);
        }
        
        /// Builds TimeBounds from a start tc plus a duration in seconds
public static TimeBounds FromFromSeconds(double start, double duration) {
            TimeBounds r;
            TimeCode s = TimeCode.FromSeconds(duration);
            TimeCode t = TimeCode.FromSeconds(start);
            TimeBounds v = new TimeBounds(t, s);
            r = v;
            return r;
        }
        
        /// Builds TimeBounds from a start and end tc in seconds
public static TimeBounds FromFromAbsSeconds(double start, double end) {
            TimeBounds r;
            TimeCode s = TimeCode.FromSeconds((end - start));
            TimeCode t = TimeCode.FromSeconds(start);
            TimeBounds v = new TimeBounds(t, s);
            r = v;
            return r;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator ==(TimeBounds a, TimeBounds b) {
            return (TimeBounds.CompareTimeBounds(a, b) == 0);
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator !=(TimeBounds a, TimeBounds b) {
            return (TimeBounds.CompareTimeBounds(a, b) != 0);
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator <=(TimeBounds a, TimeBounds b) {
            return (TimeBounds.CompareTimeBounds(a, b) <= 0);
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator <(TimeBounds a, TimeBounds b) {
            return (TimeBounds.CompareTimeBounds(a, b) < 0);
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator >=(TimeBounds a, TimeBounds b) {
            return (TimeBounds.CompareTimeBounds(a, b) >= 0);
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator >(TimeBounds a, TimeBounds b) {
            return (TimeBounds.CompareTimeBounds(a, b) > 0);
        }
        
        /// <summary>
        /// Adding a TimeCode passes it to Inflate unchanged.
        /// </summary>
        public static TimeBounds operator +(TimeBounds tb, TimeCode add) {
            TimeBounds r = TimeBounds.Inflate(tb, add);
            return r;
        }
        
        /// <summary>
        /// Subtraction negates the TimeCode with its unary minus and then calls Inflate, so it
        /// mirrors the + operator.
        /// </summary>
        public static TimeBounds operator -(TimeBounds tb, TimeCode sub) {
            TimeBounds r;
            TimeCode t = -(sub);
            r = TimeBounds.Inflate(tb, t);
            return r;
        }
        
        /// <summary>
        /// The &amp; operator is Intersect and the | operator below is Union.
        /// </summary>
        public static TimeBounds operator &(TimeBounds tb, TimeBounds b) {
            TimeBounds r = TimeBounds.Intersect(tb, b);
            return r;
        }
        
        public static TimeBounds operator |(TimeBounds tb, TimeBounds b) {
            TimeBounds r = TimeBounds.Union(tb, b);
            return r;
        }
        
        /// <summary>
        /// Uses TimeCode.ToString for both parts, so raw Value, Step and Scale appear.
        /// </summary>
        public override string ToString() {
            string s;
            TimeCode t;
            TimeCode r = this.Duration;
            t = this.Start;
            s = string.Format("Start: {0} Duration: {1}", t, r);
            return s;
        }
    }
    
/// <summary>
/// VideoStreamInfo is a mutable class with public fields describing one video stream.
/// </summary>
[System.Diagnostics.DebuggerDisplayAttribute("Size: {Size} Rate: {FrameRate.Rate} Duration:{Duration.Time} PAR: {PixelAspectRatio.Rate}")]
    public class VideoStreamInfo {
        
        /// <summary>
        /// Width and Height start at 0, which the constructor writes explicitly.
        /// </summary>
        public Size Size;
        
        /// <summary>
        /// Total length of the stream; Equals compares it with TimeCode's != operator.
        /// </summary>
        public TimeCode Duration;
        
        /// <summary>
        /// Equals compares this by raw numerator and denominator, so 50/2 and 25/1 differ.
        /// </summary>
        public Rational FrameRate;
        
        public Rational PixelAspectRatio;
        
        public Guid MediaFormat;
        
        public bool VariableRate;
        
        public bool Interlaced;
        
        public bool TopFieldFirst;
        
        public VideoStreamInfo() {
            this.Size.Width = 0;
            this.Size.Height = 0;
        }
        
        /// <summary>
        /// Prints width x height, then duration in seconds and the frame rate, both with two
        /// decimals.
        /// </summary>
        public override string ToString() {
            object[] a = new object[] {
                    Size.Width,
                    Size.Height,
                    Duration.Time,
                    FrameRate.Rate};
            string s = string.Format("Size: {0}x{1} Duration: {2:0.00} FrameRate: {3:0.00}", a);
            return s;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Equals(VideoStreamInfo r) {
            if ((r == null)) {
                return false;
            }
            // Size uses System.Drawing's value equality of width and height.
            if ((this.Size != r.Size)) {
                return false;
            }
            if ((this.Duration != r.Duration)) {
                return false;
            }
            if ((this.FrameRate != r.FrameRate)) {
                return false;
            }
            if ((this.VariableRate != r.VariableRate)) {
                return false;
            }
            if ((this.PixelAspectRatio != r.PixelAspectRatio)) {
                return false;
            }
            if ((this.MediaFormat != r.MediaFormat)) {
                return false;
            }
            if ((this.Interlaced != r.Interlaced)) {
                return false;
            }
            if ((this.TopFieldFirst != r.TopFieldFirst)) {
                return false;
            }
            return true;
        }
    }
    
/// <summary>
/// VideoFrameInfo describes a single decoded frame and carries a position instead of a stream
/// duration.
/// </summary>
[System.Diagnostics.DebuggerDisplayAttribute("Size: {Size} Rate: {FrameRate.Rate} PAR: {PixelAspectRatio.Rate}")]
    public class VideoFrameInfo {
        
        public Size Size;
        
        /// <summary>
        /// The frame's position, printed raw by ToString.
        /// </summary>
        public TimeCode TimeCode;
        
        public Rational FrameRate;
        
        public Rational PixelAspectRatio;
        
        public Guid MediaFormat;
        
        public bool Interlaced;
        
        public bool TopFieldFirst;
        
        public VideoFrameInfo() {
            this.Size.Width = 0;
            this.Size.Height = 0;
        }
        
        /// <summary>
        /// Embeds TimeCode.ToString, so the frame position appears as Value, Step and Scale instead
        /// of seconds.
        /// </summary>
        public override string ToString() {
            object[] a = new object[] {
                    Size.Width,
                    Size.Height,
                    this.TimeCode,
                    FrameRate.Rate};
            string s = string.Format("Size: {0}x{1} TimeCode: {2}  FrameRate: {3:0.00}", a);
            return s;
        }
    }
    
    /// <summary>
    /// MediaCLSID holds fixed class identifiers; the private constructor prevents instances.
    /// </summary>
    public class MediaCLSID {
        
        public static Guid MediaSettingsObject;
        
        public static Guid CommonBinFactory;
        
        public static Guid CommonBin;
        
        public static Guid CommonBinCollection;
        
        public static Guid CommonMediaFactory;
        
        public static Guid CommonMediaCollection;
        
        public static Guid CommonMediaStreamCollection;
        
        public static Guid CommonMediaFrameCollection;
        
        public static Guid CpuMediaFrameFactory;
        
        public static Guid FFmpegSingleton;
        
        public static Guid FFmpegRandomReader;
        
        public static Guid FFmpegMedia;
        
        public static Guid FFmpegMediaVideoStream;
        
        public static Guid FFmpegMediaVideoCpuRandomFrameDecoder;
        
        public static Guid FFmpegMediaVideoCpuFrame;
        
        public static Guid FFmpegMediaFileImportService;
        
        private MediaCLSID() {
        }
        
        /// <summary>
        /// Runs once before the first access to any field, so every identifier is set when read.
        /// The U-suffixed first arguments select the Guid constructor that takes unsigned parts.
        /// </summary>
        static MediaCLSID() {
            MediaSettingsObject = new Guid(1897420540, -22512, 17649, 188, 251, 98, 98, 243, 19, 254, 175);
            CommonBinFactory = new Guid(2935288704U, 25409, 19861, 174, 0, 201, 17, 203, 124, 137, 54);
            CommonBin = new Guid(3489316625U, 59934, 16651, 139, 225, 47, 64, 58, 49, 201, 106);
            CommonBinCollection = new Guid(1676770233, 12924, 18824, 133, 31, 126, 15, 42, 181, 158, 71);
            CommonMediaFactory = new Guid(4288349152U, 24856, 17290, 155, 128, 252, 185, 68, 187, 217, 245);
            CommonMediaCollection = new Guid(816757483, -9972, 19621, 130, 94, 82, 62, 29, 155, 205, 187);
            CommonMediaStreamCollection = new Guid(1660242522, -2483, 20449, 130, 202, 164, 156, 199, 112, 24, 17);
            CommonMediaFrameCollection = new Guid(813316788, 24006, 19078, 147, 19, 185, 21, 178, 145, 16, 218);
            CpuMediaFrameFactory = new Guid(3123997989U, 29103, 16846, 181, 234, 6, 229, 135, 237, 51, 44);
            FFmpegSingleton = new Guid(1701442613, -4754, 18110, 166, 237, 164, 253, 66, 197, 67, 101);
            FFmpegRandomReader = new Guid(3757416768U, 7604, 16510, 168, 34, 115, 119, 122, 148, 160, 91);
            FFmpegMedia = new Guid(765790359, 27397, 16603, 169, 158, 167, 49, 181, 227, 162, 85);
            FFmpegMediaVideoStream = new Guid(2374638851U, 16061, 18058, 128, 54, 87, 176, 130, 200, 153, 7);
            FFmpegMediaVideoCpuRandomFrameDecoder = new Guid(966417294, 1554, 18905, 132, 61, 141, 51, 63, 235, 218, 76);
            FFmpegMediaVideoCpuFrame = new Guid(900821548, -29131, 17748, 191, 238, 103, 212, 46, 105, 109, 88);
            FFmpegMediaFileImportService = new Guid(1044203566, 22368, 18946, 140, 55, 65, 79, 3, 11, 220, 237);
        }
    }
}
