using System;
using System.Globalization;

namespace PhotoMizer3.ViewModel
{
    /// <summary>
    /// An image's GPS position, written as degrees, minutes and seconds.
    /// </summary>
    internal class NormalizedGeoCoordinates
    {
        private readonly double latitude;
        private readonly double longitude;

        public NormalizedGeoCoordinates(double latitude, double longitude)
        {
            this.latitude = latitude;
            this.longitude = longitude;
        }

        public string FormatLatitude()
        {
            return Format(this.latitude);
        }

        public string FormatLongitude()
        {
            return Format(this.longitude);
        }

        private static string Format(double value)
        {
            value = Math.Abs(value);
            int degrees = (int)value;
            double minutes = (value - degrees) * 60.0;
            return string.Format(CultureInfo.InvariantCulture, "{0}°{1}'{2:0.0}\"", degrees, (int)minutes, (minutes - (int)minutes) * 60.0);
        }
    }
}
