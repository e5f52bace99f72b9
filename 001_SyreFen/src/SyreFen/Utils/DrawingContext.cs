using System.Windows;

namespace SyreFen.Utils
{
    // Helper struct, indicates drawing boundaries and canvas size.
    public struct DrawingContext
    {
        public Size DrawingSize;
        /// <summary>
        /// These bounds are separate fields, so nothing keeps a minimum below its maximum.
        /// </summary>
        public double XMinimum;
        public double XMaximum;
        public double YMinimum;
        public double YMaximum;
    };
}
