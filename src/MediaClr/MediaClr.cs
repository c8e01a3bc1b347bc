namespace melveLia.MedullaClr.MediaClr {
    using System;
    using System.Diagnostics;
    using System.Drawing;
    
    
[System.Diagnostics.DebuggerDisplayAttribute("Num: {Num} Den: {Den} Rate:{Rate}")]
    public struct Rational {
        
private long numerator;
        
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
            long s = ((long)((v * 600000000) 
                        + 0.5));
            d = 600000000;
            c = RationalMath.Gcd(s, d);
            Rational r;
            Rational t = new Rational((s / c), (d / c));
            r = t;
            return r;
        }
        
        /// Creates a new Rational structure, from two given values
public static Rational From(long num, long den) {
            Rational r;
            Rational t = new Rational(num, den);
            r = t;
            return r;
        }
        
        public static readonly Rational Quadratic = Rational.From(1, 1);
        
        public static readonly Rational One = Rational.From(1, 1);
        
        public static readonly Rational Zero = Rational.From(0, 1);
        
        public static readonly Rational RateNtsc2997 = Rational.From(30000, 1001);
        
        public static readonly Rational RatePal25 = Rational.From(25, 1);
        
        public static readonly Rational FrameStepNtsc2997 = Rational.From(1001, 30000);
        
        public static readonly Rational FrameStepPal25 = Rational.From(1, 25);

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

        public Rational Reciprocal {
            [DebuggerStepThrough()]
            get {
                Rational r;
                Rational t = new Rational(Den, Num);
                r = t;
                return r;
            }
        }

        public Rational Inverse {
            [DebuggerStepThrough()]
            get {
                Rational r;
                Rational t = new Rational(Den, Num);
                r = t;
                return r;
            }
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator ==(Rational t, Rational v) {
            int num2;
            if (((t.Num == v.Num) 
                        && (t.Den == v.Den))) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator !=(Rational t, Rational v) {
            int num2;
            if (((t.Num == v.Num) 
                        && (t.Den == v.Den))) {
                num2 = 0;
            }
            else {
                num2 = 1;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        public override string ToString() {
            string s = string.Format("Num: {0} Den: {1}", Num, Den);
            return s;
        }
    }
    
[DebuggerDisplay("Value: {Value} Step: {Step} Scale: {Scale} Rate:{Rate} Time:{Time} FrameNumber: {Frame" +
        "Number}")]
    public partial struct TimeCode : System.IComparable {
        
private long timeValue;
        
private long timeStep;
        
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
        
        public static readonly TimeCode Zero;
        
        public static readonly TimeCode Null;
        
        public static readonly TimeCode Disabled;
        
        public static readonly long DisabledValue;
        
        public static readonly TimeCode Ntsc2997Frame0;
        
        public TimeCode(long value, long step, long scale) : this() {
            Value = value;
            Step = step;
            Scale = scale;
        }
        
        /// From a given Rational structure
public static TimeCode From(long value, Rational frameStep) {
            TimeCode r;
            TimeCode t = new TimeCode(value, frameStep.Num, frameStep.Den);
            r = t;
            return r;
        }
        
        /// From 3 given values
public static TimeCode From(long value, long step, long scale) {
            TimeCode r;
            TimeCode t = new TimeCode(value, step, scale);
            r = t;
            return r;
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
            long s = ((long)(0.5 
                            + ((time 
                            * scale) 
                            / step)));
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

        public Rational FrameRate {
            [DebuggerStepThrough()]
            get {
                Rational r;
                Rational t = new Rational(Scale, Step);
                r = t;
                return r;
            }
        }

        public Rational FrameDuration {
            [DebuggerStepThrough()]
            get {
                Rational r;
                Rational t = new Rational(Step, Scale);
                r = t;
                return r;
            }
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator ==(TimeCode a, TimeCode b) {
            int num2;
            if ((TimeCode.CompareTimeCode(a, b) == 0)) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator !=(TimeCode a, TimeCode b) {
            int num2;
            if ((TimeCode.CompareTimeCode(a, b) != 0)) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator <=(TimeCode a, TimeCode b) {
            int num2;
            if ((TimeCode.CompareTimeCode(a, b) <= 0)) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator <(TimeCode a, TimeCode b) {
            int num2;
            if ((TimeCode.CompareTimeCode(a, b) < 0)) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator >=(TimeCode a, TimeCode b) {
            int num2;
            if ((TimeCode.CompareTimeCode(a, b) >= 0)) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator >(TimeCode a, TimeCode b) {
            int num2;
            if ((TimeCode.CompareTimeCode(a, b) > 0)) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        public override string ToString() {
            string s = string.Format("Value:{0} Step:{1} Scale:{2}", Value, Step, Scale);
            return s;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool ValueEquals(TimeCode tcA, TimeCode tcB) {
            int num2;
            if (((tcA.Value == tcB.Value) 
                        && ((tcA.Step == tcB.Step) 
                        && (tcA.Scale == tcB.Scale)))) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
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
        
private TimeCode startCode;
        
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
        
        public static readonly TimeBounds Disabled = melveLia.MedullaClr.MediaClr.TimeBounds.FromFromValue(long.MinValue, long.MinValue, 1, 1);
        
        public static readonly TimeBounds Zero = melveLia.MedullaClr.MediaClr.TimeBounds.FromFromValue(0, 0, 1, 1);
        
        public static readonly TimeBounds Null = melveLia.MedullaClr.MediaClr.TimeBounds.FromFromValue(0, 0, 0, 0);
        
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
            TimeBounds r;
            TimeBounds t = new TimeBounds(start, duration);
            r = t;
            return r;
        }
        
        /// Builds TimeBounds from 4 values
public static TimeBounds FromFromValue(long startValue, long durationValue, long step, long scale) {
            TimeBounds r;
            TimeBounds t = new TimeBounds(startValue, durationValue, step, scale);
            r = t;
            return r;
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
            TimeBounds r;
            TimeBounds t = new TimeBounds(startValue, (endValue - startValue), step, scale);
            r = t;
            return r;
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
            int num2;
            if ((TimeBounds.CompareTimeBounds(a, b) == 0)) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator !=(TimeBounds a, TimeBounds b) {
            int num2;
            if ((TimeBounds.CompareTimeBounds(a, b) != 0)) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator <=(TimeBounds a, TimeBounds b) {
            int num2;
            if ((TimeBounds.CompareTimeBounds(a, b) <= 0)) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator <(TimeBounds a, TimeBounds b) {
            int num2;
            if ((TimeBounds.CompareTimeBounds(a, b) < 0)) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator >=(TimeBounds a, TimeBounds b) {
            int num2;
            if ((TimeBounds.CompareTimeBounds(a, b) >= 0)) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool operator >(TimeBounds a, TimeBounds b) {
            int num2;
            if ((TimeBounds.CompareTimeBounds(a, b) > 0)) {
                num2 = 1;
            }
            else {
                num2 = 0;
            }
            bool r = (num2 != 0);
            return r;
        }
        
        public static TimeBounds operator +(TimeBounds tb, TimeCode add) {
            TimeBounds r = TimeBounds.Inflate(tb, add);
            return r;
        }
        
        public static TimeBounds operator -(TimeBounds tb, TimeCode sub) {
            TimeBounds r;
            TimeCode t = -(sub);
            r = TimeBounds.Inflate(tb, t);
            return r;
        }
        
        public static TimeBounds operator &(TimeBounds tb, TimeBounds b) {
            TimeBounds r = TimeBounds.Intersect(tb, b);
            return r;
        }
        
        public static TimeBounds operator |(TimeBounds tb, TimeBounds b) {
            TimeBounds r = TimeBounds.Union(tb, b);
            return r;
        }
        
        public override string ToString() {
            string s;
            TimeCode t;
            TimeCode r = this.Duration;
            t = this.Start;
            s = string.Format("Start: {0} Duration: {1}", t, r);
            return s;
        }
    }
    
[System.Diagnostics.DebuggerDisplayAttribute("Size: {Size} Rate: {FrameRate.Rate} Duration:{Duration.Time} PAR: {PixelAspectRatio.Rate}")]
    public class VideoStreamInfo {
        
        public Size Size;
        
        public TimeCode Duration;
        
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
            int num;
            if ((r == null)) {
                return false;
            }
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
            num = 1;
            return num != 0;
        }
    }
    
[System.Diagnostics.DebuggerDisplayAttribute("Size: {Size} Rate: {FrameRate.Rate} PAR: {PixelAspectRatio.Rate}")]
    public class VideoFrameInfo {
        
        public Size Size;
        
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
        
        static MediaCLSID() {
            Guid t;
            Guid s;
            Guid r;
            Guid i;
            Guid h;
            Guid g;
            Guid f;
            Guid e;
            Guid d;
            Guid c;
            Guid b;
            Guid a;
            Guid l = new System.Guid(1897420540, ((short)(-22512)), ((short)(17649)), ((byte)(188)), ((byte)(251)), ((byte)(98)), ((byte)(98)), ((byte)(243)), ((byte)(19)), ((byte)(254)), ((byte)(175)));
            MediaSettingsObject = l;
            a = new System.Guid(2935288704U, ((ushort)(25409)), ((ushort)(19861)), ((byte)(174)), ((byte)(0)), ((byte)(201)), ((byte)(17)), ((byte)(203)), ((byte)(124)), ((byte)(137)), ((byte)(54)));
            CommonBinFactory = a;
            b = new System.Guid(3489316625U, ((ushort)(59934)), ((ushort)(16651)), ((byte)(139)), ((byte)(225)), ((byte)(47)), ((byte)(64)), ((byte)(58)), ((byte)(49)), ((byte)(201)), ((byte)(106)));
            CommonBin = b;
            c = new System.Guid(1676770233, ((short)(12924)), ((short)(18824)), ((byte)(133)), ((byte)(31)), ((byte)(126)), ((byte)(15)), ((byte)(42)), ((byte)(181)), ((byte)(158)), ((byte)(71)));
            CommonBinCollection = c;
            d = new System.Guid(4288349152U, ((ushort)(24856)), ((ushort)(17290)), ((byte)(155)), ((byte)(128)), ((byte)(252)), ((byte)(185)), ((byte)(68)), ((byte)(187)), ((byte)(217)), ((byte)(245)));
            CommonMediaFactory = d;
            e = new System.Guid(816757483, ((short)(-9972)), ((short)(19621)), ((byte)(130)), ((byte)(94)), ((byte)(82)), ((byte)(62)), ((byte)(29)), ((byte)(155)), ((byte)(205)), ((byte)(187)));
            CommonMediaCollection = e;
            f = new System.Guid(1660242522, ((short)(-2483)), ((short)(20449)), ((byte)(130)), ((byte)(202)), ((byte)(164)), ((byte)(156)), ((byte)(199)), ((byte)(112)), ((byte)(24)), ((byte)(17)));
            CommonMediaStreamCollection = f;
            g = new System.Guid(813316788, ((short)(24006)), ((short)(19078)), ((byte)(147)), ((byte)(19)), ((byte)(185)), ((byte)(21)), ((byte)(178)), ((byte)(145)), ((byte)(16)), ((byte)(218)));
            CommonMediaFrameCollection = g;
            h = new System.Guid(3123997989U, ((ushort)(29103)), ((ushort)(16846)), ((byte)(181)), ((byte)(234)), ((byte)(6)), ((byte)(229)), ((byte)(135)), ((byte)(237)), ((byte)(51)), ((byte)(44)));
            CpuMediaFrameFactory = h;
            i = new System.Guid(1701442613, ((short)(-4754)), ((short)(18110)), ((byte)(166)), ((byte)(237)), ((byte)(164)), ((byte)(253)), ((byte)(66)), ((byte)(197)), ((byte)(67)), ((byte)(101)));
            FFmpegSingleton = i;
            r = new System.Guid(3757416768U, ((ushort)(7604)), ((ushort)(16510)), ((byte)(168)), ((byte)(34)), ((byte)(115)), ((byte)(119)), ((byte)(122)), ((byte)(148)), ((byte)(160)), ((byte)(91)));
            FFmpegRandomReader = r;
            s = new System.Guid(765790359, ((short)(27397)), ((short)(16603)), ((byte)(169)), ((byte)(158)), ((byte)(167)), ((byte)(49)), ((byte)(181)), ((byte)(227)), ((byte)(162)), ((byte)(85)));
            FFmpegMedia = s;
            t = new System.Guid(2374638851U, ((ushort)(16061)), ((ushort)(18058)), ((byte)(128)), ((byte)(54)), ((byte)(87)), ((byte)(176)), ((byte)(130)), ((byte)(200)), ((byte)(153)), ((byte)(7)));
            FFmpegMediaVideoStream = t;
            System.Guid u = new System.Guid(966417294, ((short)(1554)), ((short)(18905)), ((byte)(132)), ((byte)(61)), ((byte)(141)), ((byte)(51)), ((byte)(63)), ((byte)(235)), ((byte)(218)), ((byte)(76)));
            FFmpegMediaVideoCpuRandomFrameDecoder = u;
            System.Guid v = new System.Guid(900821548, ((short)(-29131)), ((short)(17748)), ((byte)(191)), ((byte)(238)), ((byte)(103)), ((byte)(212)), ((byte)(46)), ((byte)(105)), ((byte)(109)), ((byte)(88)));
            FFmpegMediaVideoCpuFrame = v;
            System.Guid w = new System.Guid(1044203566, ((short)(22368)), ((short)(18946)), ((byte)(140)), ((byte)(55)), ((byte)(65)), ((byte)(79)), ((byte)(3)), ((byte)(11)), ((byte)(220)), ((byte)(237)));
            FFmpegMediaFileImportService = w;
        }
    }
}
