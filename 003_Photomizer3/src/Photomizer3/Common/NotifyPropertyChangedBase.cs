/*
 * Provides a property-change notification base whose event subscriptions are updated without
 * locks, and a holder of two hour durations that formats either one as text like "1h 30m 00.00s".
 * Adding and removing subscribers swaps the shared delegate field through compare-exchange retry
 * loops, and OnPropertyChanged invokes whatever delegate that field holds with the given property
 * name. HoursPair stores both durations once at construction, and each formatting method converts
 * one of them to whole hundredths of a second before splitting it into fields.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

[assembly: InternalsVisibleTo("PhotoMizer3.Tests")]

namespace Photomizer3.Common
{
    internal class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the combined subscriber list; the accessors replace it with a new delegate and
        /// never change it in place.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedHandler;

        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                PropertyChangedEventHandler handler;
                PropertyChangedEventHandler handler2 = propertyChangedHandler;
                // Builds the new list from a snapshot and publishes it only if the field still
                // equals that snapshot; if another thread changed it first, CompareExchange
                // returns the newer value and the loop retries with it.
                do
                {
                    handler = handler2;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(handler, value);
                    handler2 = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChangedHandler, value2, handler);
                }
                while (handler2 != handler);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                PropertyChangedEventHandler handler;
                PropertyChangedEventHandler handler2 = propertyChangedHandler;
                // Same retry pattern as add, so concurrent removals and additions do not overwrite
                // each other's changes.
                do
                {
                    handler = handler2;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Remove(handler, value);
                    handler2 = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref propertyChangedHandler, handler3, handler);
                }
                while (handler2 != handler);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnPropertyChanged(string PropertyName)
        {
            if (propertyChangedHandler != null)
                propertyChangedHandler(this, new PropertyChangedEventArgs(PropertyName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotifyPropertyChangedBase()
        {
        }
    }

    internal class HoursPair
    {
        /// <summary>
        /// Both durations are set only in the constructor.
        /// </summary>
        private double firstHours;
        private double secondHours;

        /// <summary>
        /// Initializes a new instance of the HoursPair class with two durations.
        /// </summary>
        /// <param name="firstHours">The first duration in hours.</param>
        /// <param name="secondHours">The second duration in hours.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HoursPair(double firstHours, double secondHours)
        {
            this.firstHours = firstHours;
            this.secondHours = secondHours;
        }

        /// <summary>
        /// Returns a String representation of the first duration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ToFullEnglishString()
        {
            double totalHours = firstHours;
            // Multiplying hours by 360000 (3600 seconds times 100) and rounding gives whole
            // hundredths of a second, so the field math below works on integers held as doubles.
            double hundredths = Math.Round(totalHours * 360000d);
            double seconds = Math.Floor(hundredths / 100d) % 60d;
            // Example: 1.5 hours gives 540000 hundredths, so minutes are floor(540000 / 6000) =
            // 90, and 90 % 60 = 30; seconds are floor(5400) % 60 = 0, and hours are 1, which
            // yields "1h 30m 00.00s".
            double minutes = Math.Floor(hundredths / 6000d) % 60d;
            // Hours are not wrapped, so 25 hours prints as "25h".
            double hours = Math.Floor(hundredths / 360000d);
            hundredths %= 100d;

            // Pads single-digit minutes, seconds and hundredths with a leading zero so each of
            // these fields shows two digits.
            string minutesText = minutes < 10d ? "0" + minutes.ToString() : minutes.ToString();
            string secondsText = seconds < 10d ? "0" + seconds.ToString() : seconds.ToString();
            string hundredthsText = hundredths < 10d ? "0" + hundredths.ToString() : hundredths.ToString();

            string result = hours.ToString() + "h " +
                minutesText + "m " +
                secondsText + "." + hundredthsText + "s";

            return result;
        }

        /// <summary>
        /// Returns a String representation of the second duration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ToSecondFullEnglishString()
        {
            double totalHours = secondHours;
            // Uses the same conversion as ToFullEnglishString, applied to the second duration.
            double hundredths = Math.Round(totalHours * 360000d);
            double seconds = Math.Floor(hundredths / 100d) % 60d;
            double minutes = Math.Floor(hundredths / 6000d) % 60d;
            double hours = Math.Floor(hundredths / 360000d);
            hundredths %= 100d;

            string minutesText = minutes < 10d ? "0" + minutes.ToString() : minutes.ToString();
            string secondsText = seconds < 10d ? "0" + seconds.ToString() : seconds.ToString();
            string hundredthsText = hundredths < 10d ? "0" + hundredths.ToString() : hundredths.ToString();

            string result = hours.ToString() + "h " +
                minutesText + "m " +
                secondsText + "." + hundredthsText + "s";

            return result;
        }
    }
}
