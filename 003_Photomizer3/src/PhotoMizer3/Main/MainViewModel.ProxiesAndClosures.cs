/*
 * Static helpers that each cast their object arguments and forward to one framework or application
 * call: temp-path and directory handling, enumerator stepping, disposal, string formatting and
 * joining, translation lookup and license queries. Nested classes below hold state for delegates.
 * Two keep a MessageWindow reference that their close handler clears. One singleton tests a
 * profile name against the default preset and reads an image's checked flag. Four test whether an
 * image's effect, by enum name, equals a string taken from a profile element. Each nested
 * constructor runs InitializeRuntime first, and every member is NoInlining, so each stays a
 * separate call.
 */
using GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO;
using PhotoMizer3.Images;
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using Ralbevel.ApplicationAssembly;
using Ralbevel.Localization;
using PhotoMizer3;
using PhotoMizer3.Properties;
using PhotoMizer3.Utils;
using PhotoMizer3.View;
using Photomizer3.Common;
using Photomizer;
using Photomizer3.ViewModels;

namespace PhotoMizer3.Main
{
    internal partial class MainViewModel : NotifyPropertyChangedBase
    {
		/// <summary>
		/// Throws InvalidCastException if e is not an ImageViewModel, and NullReferenceException if
		/// e is null, because a null cast succeeds and the property read then fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsChecked(object e)
        {
            return ((ImageViewModel)e).IsChecked;
        }

		/// <summary>
		/// Returns false once the enumerator has moved past its last element, so a loop built on it
		/// stops there.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNext(object e)
        {
            return ((IEnumerator)e).MoveNext();
        }

		/// <summary>
		/// A null argument passes the cast and then throws NullReferenceException at the Dispose
		/// call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object e)
        {
            ((IDisposable)e).Dispose();
        }

		/// <summary>
		/// The temp path ends with a directory separator and is returned as object; callers cast it
		/// back to string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTempPath()
        {
            return Path.GetTempPath();
        }

		/// <summary>
		/// Example: "C:\Temp\" and "run" give "C:\Temp\run"; if i is a rooted path, Path.Combine
		/// returns i alone, and a null part throws ArgumentNullException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombinePaths(object e, object i)
        {
            return Path.Combine((string)e, (string)i);
        }

		/// <summary>
		/// Returns false rather than throwing for null, empty or inaccessible paths, so false does
		/// not prove the path is free.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object e)
        {
            return Directory.Exists((string)e);
        }

		/// <summary>
		/// Creates any missing parent folders, does nothing if the folder already exists, and
		/// returns the DirectoryInfo as object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDirectory(object e)
        {
            return Directory.CreateDirectory((string)e);
        }

		/// <summary>
		/// Passes the string key i to GetFeatureRunsTotal on the EMApplicationAssembly e and
		/// returns the int it reports.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static int alg(object e, object i)
        {
            return ((EMApplicationAssembly)e).GetFeatureRunsTotal((string)i);
        }

		/// <summary>
		/// Looks the key i up through the TranslationManager e; the result is returned as object
		/// and must be cast to string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object alh(object e, object i)
        {
            return ((TranslationManager)e).GetString((string)i);
        }

		/// <summary>
		/// Example: format "{0} of {1}" with 3 and 10 gives "3 of 10"; a null format throws
		/// ArgumentNullException, and a placeholder above {1} throws FormatException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ang(object e, object i, object o)
        {
            return string.Format((string)e, i, o);
        }

		/// <summary>
		/// Same as ang but with three values, so the format may use {0} to {2}.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object e, object i, object o, object s)
        {
            return string.Format((string)e, i, o, s);
        }

		/// <summary>
		/// Forwards the string i to ShowLicenseOverview on e; nothing is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ali(object e, object i)
        {
            ((EMApplicationAssembly)e).ShowLicenseOverview((string)i);
        }

		/// <summary>
		/// Reads the IP2EFFECTS value held by an EffectViewModel.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static IP2ViewModel.IP2EFFECTS aix(object e)
        {
            return ((EffectViewModel)e).Effect;
        }

		/// <summary>
		/// string.StartsWith(string) compares using the current culture; "abc" with "ab" gives
		/// true, and a null prefix throws ArgumentNullException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool alj(object e, object i)
        {
            return ((string)e).StartsWith((string)i);
        }

		/// <summary>
		/// string.Concat treats a null part as empty, so "a" and null give "a".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        internal static object alk(object e, object i)
        {
            return string.Concat((string)e, (string)i);
        }

        /// <summary>
        /// Holds the window shown for a load-failure message so a delegate can reach it;
        /// OnMessageWindowClosed is the handler that drops it.
        /// </summary>
        private sealed class LoadFailedMessageClosure
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            public LoadFailedMessageClosure()
            {
                InitializeRuntime();
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnMessageWindowClosed(object senderNew, EventArgs args)
            {
                // Clearing the field lets code sharing this instance see that no message window is
                // open.
                this.messageWindow = null;
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                // Static call on an external type, made by every nested constructor here before it
                // returns.
                GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF();
            }

            public MessageWindow messageWindow;
        }

        /// <summary>
        /// Same shape as LoadFailedMessageClosure, used for the message tied to leaving edit mode.
        /// </summary>
        private sealed class ExitEditModeMessageClosure
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            public ExitEditModeMessageClosure()
            {
                InitializeRuntime();
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnMessageWindowClosed(object senderNew, EventArgs args)
            {
                this.messageWindow = null;
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF();
            }

            public MessageWindow messageWindow;
        }

        /// <summary>
        /// Singleton holder for two predicates: dv tests a profile name and dw tests an image's
        /// checked flag.
        /// </summary>
        [Serializable]
        private sealed class l
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            static l()
            {
                InitializeRuntime();
                // ds is created once, after InitializeRuntime, when the type is first used.
                l.ds = new l();
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            public l()
            {
                InitializeRuntime();
            }

			/// <summary>
			/// Example: if Settings.Default.SettingsDefaultPreset is "Portrait", dv("Portrait") is
			/// true and dv("portrait") is false.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
            internal bool dv(string profile)
            {
                return AreEqual(profile, GetDefaultPreset(GetSettings()));
            }

			/// <summary>
			/// Same test as the outer GetIsChecked, with the same throw on a null image.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
            internal bool dw(ImageViewModel x)
            {
                return IsChecked(x);
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetSettings()
            {
                return Settings.Default;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetDefaultPreset(object e)
            {
                return ((Settings)e).SettingsDefaultPreset;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AreEqual(object e, object i)
            {
                // String == is ordinal and case-sensitive; two nulls compare equal, and null never
                // equals a non-null string.
                return (string)e == (string)i;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IsChecked(object e)
            {
                return ((ImageViewModel)e).IsChecked;
            }

            public static readonly l ds;

            /// <summary>
            /// Typed to match dv, so it can hold a delegate to ds.dv.
            /// </summary>
            public static Func<string, bool> dt;

            /// <summary>
            /// Typed to match dw, so it can hold a delegate to ds.dw.
            /// </summary>
            public static Func<ImageViewModel, bool> du;
        }

        /// <summary>
        /// Carries one black-and-white profile element so Matches can be passed as a predicate over
        /// BeforeImageObject items.
        /// </summary>
        private sealed class BlackWhiteEffectMatch
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            public BlackWhiteEffectMatch()
            {
                InitializeRuntime();
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            internal bool Matches(BeforeImageObject effect)
            {
                // Takes the item's EffectViewModel, converts its IP2EFFECTS value to its member
                // name and compares it ordinally with element.Effect; an undefined enum value
                // gives digits, so it never equals a name, and a null element throws.
                return AreEqual(GetEffectKind(GetEntry(effect)).ToString(), GetProfileEffect(this.element));
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetEntry(object e)
            {
                return ((BeforeImageObject)e).Effect;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static IP2ViewModel.IP2EFFECTS GetEffectKind(object e)
            {
                return ((EffectViewModel)e).Effect;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetProfileEffect(object e)
            {
                return ((ProfileLoader.EFFECT_BLACKWHITE)e).Effect;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AreEqual(object e, object i)
            {
                return (string)e == (string)i;
            }

            /// <summary>
            /// Must be set before Matches runs, as Matches reads it on every call.
            /// </summary>
            public ProfileLoader.EFFECT_BLACKWHITE element;
        }

        /// <summary>
        /// Same test as BlackWhiteEffectMatch, against the Effect string of an analog profile
        /// element.
        /// </summary>
        private sealed class AnalogEffectMatch
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            public AnalogEffectMatch()
            {
                InitializeRuntime();
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            internal bool Matches(BeforeImageObject effect)
            {
                return AreEqual(GetEffectKind(GetEntry(effect)).ToString(), GetProfileEffect(this.element));
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetEntry(object e)
            {
                return ((BeforeImageObject)e).Effect;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static IP2ViewModel.IP2EFFECTS GetEffectKind(object e)
            {
                return ((EffectViewModel)e).Effect;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetProfileEffect(object e)
            {
                return ((ProfileLoader.EFFECT_ANALOG)e).Effect;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AreEqual(object e, object i)
            {
                return (string)e == (string)i;
            }

            public ProfileLoader.EFFECT_ANALOG element;
        }

        /// <summary>
        /// Same test, but compares the effect name with the element's Distortion string.
        /// </summary>
        private sealed class DistortionEffectMatch
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            public DistortionEffectMatch()
            {
                InitializeRuntime();
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            internal bool Matches(BeforeImageObject effect)
            {
                return AreEqual(GetEffectKind(GetEntry(effect)).ToString(), GetProfileDistortion(this.element));
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetEntry(object e)
            {
                return ((BeforeImageObject)e).Effect;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static IP2ViewModel.IP2EFFECTS GetEffectKind(object e)
            {
                return ((EffectViewModel)e).Effect;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetProfileDistortion(object e)
            {
                return ((ProfileLoader.DISTORTION)e).Distortion;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AreEqual(object e, object i)
            {
                return (string)e == (string)i;
            }

            public ProfileLoader.DISTORTION element;
        }

        /// <summary>
        /// Same test, but compares the effect name with the element's Border string.
        /// </summary>
        private sealed class BorderEffectMatch
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            public BorderEffectMatch()
            {
                InitializeRuntime();
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            internal bool Matches(BeforeImageObject effect)
            {
                return AreEqual(GetEffectKind(GetEntry(effect)).ToString(), GetProfileBorder(this.element));
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetEntry(object e)
            {
                return ((BeforeImageObject)e).Effect;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static IP2ViewModel.IP2EFFECTS GetEffectKind(object e)
            {
                return ((EffectViewModel)e).Effect;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetProfileBorder(object e)
            {
                return ((ProfileLoader.BORDER)e).Border;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AreEqual(object e, object i)
            {
                return (string)e == (string)i;
            }

            public ProfileLoader.BORDER element;
        }
    }
}
