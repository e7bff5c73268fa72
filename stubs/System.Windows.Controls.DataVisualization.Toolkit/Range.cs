// Stand-in for System.Windows.Controls.DataVisualization.Range<T> (WPF Toolkit charting): a range of values from
// Minimum to Maximum; a default range has no data.
namespace System.Windows.Controls.DataVisualization
{
    public struct Range<T> where T : IComparable
    {
        private readonly bool hasData;
        private readonly T minimum;
        private readonly T maximum;

        public Range(T minimum, T maximum)
        {
            if (minimum == null) throw new ArgumentNullException("minimum");
            if (maximum == null) throw new ArgumentNullException("maximum");
            if (minimum.CompareTo(maximum) > 0) throw new InvalidOperationException("The minimum value of a range must not be larger than its maximum value.");
            this.hasData = true;
            this.minimum = minimum;
            this.maximum = maximum;
        }

        public bool HasData
        {
            get { return hasData; }
        }

        public T Minimum
        {
            get
            {
                if (!hasData) throw new InvalidOperationException("The range has no data.");
                return minimum;
            }
        }

        public T Maximum
        {
            get
            {
                if (!hasData) throw new InvalidOperationException("The range has no data.");
                return maximum;
            }
        }
    }
}
