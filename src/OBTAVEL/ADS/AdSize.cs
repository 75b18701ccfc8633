namespace OBTAVEL.ADS
{
    /// <summary>
    /// A banner's size in density-independent pixels; two sizes are equal when their width and
    /// height are. Smart_banner is the full screen width, given as 0 by 0.
    /// </summary>
    public class AdSize
    {
        public static readonly AdSize Standard_banner_320x50 = new AdSize(320, 50);
        public static readonly AdSize Native_banner_minimal_320x80 = new AdSize(320, 80);
        public static readonly AdSize IAB_fullsize_banner_468x60 = new AdSize(468, 60);
        public static readonly AdSize Smart_banner = new AdSize(0, 0);

        public readonly int w;
        public readonly int h;

        public AdSize(int w, int h)
        {
            this.w = w;
            this.h = h;
        }

        public static bool operator ==(AdSize a, AdSize b)
        {
            return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        }

        public static bool operator !=(AdSize a, AdSize b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is AdSize other && other.w == w && other.h == h;
        }

        public override int GetHashCode()
        {
            return w * 10007 + h;
        }

        public override string ToString()
        {
            return "(" + w + "x" + h + ")";
        }
    }
}
