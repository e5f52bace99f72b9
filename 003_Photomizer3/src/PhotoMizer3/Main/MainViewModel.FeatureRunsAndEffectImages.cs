/*
 * Part of the main view model that builds a feature-run message and maps image effects to text,
 * plus single-call static helpers. The effect-count method reads two counts for the item named by
 * string table entry 262, formats one of two text templates and hands the text to ali. The effect
 * text method turns an EffectViewModel into an IP2EFFECTS value and joins a prefix with one string
 * table entry per effect. The static helpers each wrap one call: string table lookup, type
 * handles, dependency property default values, application and settings objects, and setters on an
 * ImagesViewModel. Most take and return object and cast inside, so a wrong argument type fails
 * with InvalidCastException.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Runtime;
using Photomizer3.Common;
using Photomizer3.ViewModels;

namespace PhotoMizer3.Main
{
    internal partial class MainViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Builds a text from the run counts for one feature and passes it, with the
        /// BIEFOCIOLHHMNDMDECMJADICMAHKEPOEHJML object, to ali. An effect value of 1 uses its own
        /// template; any other value, including 0 or negatives, uses a second template that also
        /// receives the effect number.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void EPEBCKOPOCPFKPEMCPCBIBFCACIPEANCPPJA(int effect)
        {
            // oc is the result of GetFeatureRunsAvailable on the application assembly object,
            // called with the name stored at string table entry 262. akm casts its first argument
            // to EMApplicationAssembly, so BIEFOCIOLHHMNDMDECMJADICMAHKEPOEHJML must hold one.
            int oc = akm(BIEFOCIOLHHMNDMDECMJADICMAHKEPOEHJML, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(262));
            // pc comes from alg with the same two arguments as oc. Both values feed the difference
            // pc - oc used below.
            int pc = alg(BIEFOCIOLHHMNDMDECMJADICMAHKEPOEHJML, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(262));
            string str;

            // Worked example: if oc is 3 and pc is 10, both branches pass 7 (pc - oc) and then 10
            // (pc). The default branch also passes the effect number before these two values.
            switch (effect)
            {
                // This branch looks up template 6986 through the translation manager with alh,
                // then fills it with the difference and pc through ang.
                case 1:
                    // checked makes pc - oc throw OverflowException instead of wrapping, for
                    // example when pc is int.MinValue and oc is positive.
                    str = (string)ang(alh(afj(), AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(6986)), checked(pc - oc), pc); break;
                default:
                    // Uses template 7048 instead. The effect number is the first value passed
                    // after the template, ahead of the difference and pc.
                    str = (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(alh(afj(), AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7048)), effect, checked(pc - oc), pc); break;
            }

            // ali receives the finished text and the same object the counts were read from.
            ali(BIEFOCIOLHHMNDMDECMJADICMAHKEPOEHJML, str);

        }
    


        /// <summary>
        /// Turns an EffectViewModel into text: aix yields an IP2EFFECTS value, and the text is alk
        /// applied to a prefix and one string table entry for that value. The prefix is entry 7110,
        /// or entry 7210 when alj accepts the enum's name together with entry 7190. Enum values
        /// with no case below return null, so callers must handle a null result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string IHBNJBFDAFEGHIJOLNFNAJCFEMKLNJMMOBMF(EffectViewModel effect)
        {

            // Default prefix. It stays in use unless the test below replaces it.
            string str = (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7110);
            IP2ViewModel.IP2EFFECTS type = aix(effect);

            // The test uses the enum member's name from ToString(), not its numeric value, so
            // renaming an IP2EFFECTS member changes what alj sees.
            if (alj(type.ToString(), AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7190)))
                str = (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7210);

            // The switch below works on the value from this second aix call, not on the one used
            // for the prefix test.
            type = aix(effect);

            // Each listed effect has its own table key, and each case returns at once, so no case
            // falls through. Adding an enum member needs a case here, or the method returns null
            // for that member.
            switch (type)
            {
                // NONE still produces text: the prefix joined with its own entry, not null.
                case IP2ViewModel.IP2EFFECTS.NONE:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7288));

                case IP2ViewModel.IP2EFFECTS.AGFA_APX_100:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7326));

                case IP2ViewModel.IP2EFFECTS.AGFA_OPTIMA:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7424));

                case IP2ViewModel.IP2EFFECTS.ALFRED:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7498));

                case IP2ViewModel.IP2EFFECTS.APOLLO:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7560));

                case IP2ViewModel.IP2EFFECTS.EARLYBIRD:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7626));

                case IP2ViewModel.IP2EFFECTS.EPP_HIGH_CONTRAST_BLUE:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7700));

                case IP2ViewModel.IP2EFFECTS.EPP_HIGH_CONTRAST_CYAN:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7796));

                case IP2ViewModel.IP2EFFECTS.FUJI_PROVIAL_100F:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7892));

                case IP2ViewModel.IP2EFFECTS.FUJI_SENSIA:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(7978));

                case IP2ViewModel.IP2EFFECTS.HELGA:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(8054));

                case IP2ViewModel.IP2EFFECTS.JIMMY:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(8114));

                case IP2ViewModel.IP2EFFECTS.KAIMAL:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(8174));

                case IP2ViewModel.IP2EFFECTS.KODAK_E100S:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(8236));

                case IP2ViewModel.IP2EFFECTS.KODAK_PANATOM_X:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(8312));

                case IP2ViewModel.IP2EFFECTS.KODAK_PLUS_X125:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(8420));

                case IP2ViewModel.IP2EFFECTS.LOMO_AGFA:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(8526));

                case IP2ViewModel.IP2EFFECTS.LOMO_FI:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(8598));

                case IP2ViewModel.IP2EFFECTS.LOMO_FUJI:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(8666));

                case IP2ViewModel.IP2EFFECTS.LOMO_KONICA:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(8738));

                case IP2ViewModel.IP2EFFECTS.LORD_KELVIN:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(8814));

                case IP2ViewModel.IP2EFFECTS.LUCIFER:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(8890));

                case IP2ViewModel.IP2EFFECTS.OWN_VIOLET:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(8954));

                case IP2ViewModel.IP2EFFECTS.POLA_PAN:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9028));

                case IP2ViewModel.IP2EFFECTS.POPROCKET:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9116));

                case IP2ViewModel.IP2EFFECTS.PRINT_100:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9190));

                case IP2ViewModel.IP2EFFECTS.SUTRO:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9260));

                case IP2ViewModel.IP2EFFECTS.TECHNICOLOR_PROCESS2STRIP:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9324));

                case IP2ViewModel.IP2EFFECTS.TEJAS:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9388));

                case IP2ViewModel.IP2EFFECTS.TOASTER:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9448));

                case IP2ViewModel.IP2EFFECTS.VIOLET:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9516));

                case IP2ViewModel.IP2EFFECTS.X_PRO_II:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9578));

                case IP2ViewModel.IP2EFFECTS.YRL_1977:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9644));

                case IP2ViewModel.IP2EFFECTS.POLAROID:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9706));

                case IP2ViewModel.IP2EFFECTS.POLA600:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9780));

                case IP2ViewModel.IP2EFFECTS.HOLGA_SEPIA:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9850));

                case IP2ViewModel.IP2EFFECTS.CYAN_SPOT:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9926));

                case IP2ViewModel.IP2EFFECTS.WARM_GREEN:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(9998));

                case IP2ViewModel.IP2EFFECTS.VIAN_CROSSED:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10072));

                case IP2ViewModel.IP2EFFECTS.SEPIA:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10150));

                case IP2ViewModel.IP2EFFECTS.DISTORTION_GRAIN_FAT:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10214));

                case IP2ViewModel.IP2EFFECTS.DISTORTION_GRAIN_FRACTAL:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10274));

                case IP2ViewModel.IP2EFFECTS.DISTORTION_GRAIN_REGULAR:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10342));

                case IP2ViewModel.IP2EFFECTS.BORDERS_FILM_0001:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10410));

                case IP2ViewModel.IP2EFFECTS.BORDERS_FILM_0002:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10472));

                case IP2ViewModel.IP2EFFECTS.BORDERS_FILM_0003:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10534));

                case IP2ViewModel.IP2EFFECTS.BORDERS_GRUNGE_0001:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10596));

                case IP2ViewModel.IP2EFFECTS.BORDERS_GRUNGE_0002:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10662));

                case IP2ViewModel.IP2EFFECTS.BORDERS_GRUNGE_0003:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10728));

                case IP2ViewModel.IP2EFFECTS.BORDERS_GRUNGE_0004:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10794));

                case IP2ViewModel.IP2EFFECTS.BORDERS_GRUNGE_0005:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10860));

                case IP2ViewModel.IP2EFFECTS.BORDERS_GRUNGE_0006:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10926));

                case IP2ViewModel.IP2EFFECTS.BORDERS_HOLGA_0001:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10992));

                case IP2ViewModel.IP2EFFECTS.BORDERS_HOLGA_0002:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(11056));

                case IP2ViewModel.IP2EFFECTS.BORDERS_PICTUREFRAME_0001:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(11120));

                case IP2ViewModel.IP2EFFECTS.BORDERS_POLAROID_0001:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(11198));

                case IP2ViewModel.IP2EFFECTS.BORDERS_POLAROID_0002:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(11268));

                case IP2ViewModel.IP2EFFECTS.BORDERS_WOODFRAME_0001:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(11338));

                case IP2ViewModel.IP2EFFECTS.BORDERS_WOODFRAME_0002:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(11410));

                case IP2ViewModel.IP2EFFECTS.BORDERS_WOODFRAME_0003:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(11482));

                case IP2ViewModel.IP2EFFECTS.BORDERS_WOODFRAME_0004:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(11554));

                case IP2ViewModel.IP2EFFECTS.BORDERS_WOODFRAME_0005:
                    return (string)alk(str, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(11626));

                // Any other value, including a number cast to IP2EFFECTS that matches no member,
                // leaves the switch.
                default:
                    break;
            }
            // Reached only when no case returned.
            return null;
        }








        /// <summary>
        /// Event handler for a closed loading-error window. It drops the view model's reference to
        /// the window so the field no longer points at a closed window.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnLoadingErrorWindowClosed(object sender, System.EventArgs args)
        {
            errorMessageWindow = null;
        }

        /// <summary>
        /// Same clearing step for the window shown on execution errors. Both handlers write the
        /// same errorMessageWindow field, so whichever window closes last leaves it null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnExecutingErrorWindowClosed(object sender, System.EventArgs args)
        {
            errorMessageWindow = null;
        }

        /// <summary>
        /// Parameterless overload. It only forwards to a static method on another type and returns
        /// nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL()
        {
            GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF();
        }

        /// <summary>
        /// Returns the StringTable entry for an integer key as object; callers above cast it to
        /// string. Every numeric argument passed to this overload in this class is such a key.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(int index)
        {
            return Photomizer3.Resources.StringTable.Get(index);
        }

        /// <summary>
        /// Passes an integer token to another type's method and returns the RuntimeTypeHandle it
        /// gives back. The result can be passed to the handle overload below to get a Type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.RuntimeTypeHandle afm(int token)
        {
            return CFJHKEAEFBAMNECACBCDONAKCBAEICAFJPEJ.BCHCEJPMLONOGNCJOEEGHKPABFGJEHLOOBAD.JIAAKOEAFPFANBAELOABLBPBKHCPGEPBCLEC(token);
        }

        /// <summary>
        /// Converts a RuntimeTypeHandle into its System.Type with Type.GetTypeFromHandle.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Type AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(System.RuntimeTypeHandle handle)
        {
            return System.Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Casts property to DependencyProperty and returns its metadata for ownerType. Passing any
        /// other object throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object property, System.Type ownerType)
        {
            return ((System.Windows.DependencyProperty)property).GetMetadata(ownerType);
        }

        /// <summary>
        /// Returns DefaultValue from a PropertyMetadata. Used after the metadata overload above, it
        /// yields a dependency property's default value for one owner type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object metadata)
        {
            return ((System.Windows.PropertyMetadata)metadata).DefaultValue;
        }

        /// <summary>
        /// Casts its two arguments to EMApplicationAssembly and string, then asks the assembly how
        /// many runs are available for that feature name. The effect-count method uses this to get
        /// oc.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int akm(object e, object i)
        {
            return ((Ralbevel.ApplicationAssembly.EMApplicationAssembly)e).GetFeatureRunsAvailable((string)i);
        }

        /// <summary>
        /// Returns the TranslationManager singleton as object. The effect-count method passes it to
        /// alh to look up its templates.
        /// </summary>
        internal static object afj()
        {
            return Ralbevel.Localization.TranslationManager.Instance;
        }

        /// <summary>
        /// Returns the EMApplicationAssembly singleton as object, the type that akm expects as its
        /// first argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object afg()
        {
            return Ralbevel.ApplicationAssembly.EMApplicationAssembly.Instance;
        }

        /// <summary>
        /// Returns Application.Current. It is null if no WPF Application has been created in the
        /// process.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object afh()
        {
            return System.Windows.Application.Current;
        }

        /// <summary>
        /// Casts the argument to Application and returns its MainWindow, which can be null before a
        /// main window is set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object afn(object application)
        {
            return ((System.Windows.Application)application).MainWindow;
        }

        /// <summary>
        /// Returns the default instance of the application's Settings class, which afo and afp
        /// expect as their argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object afi()
        {
            return PhotoMizer3.Properties.Settings.Default;
        }

        /// <summary>
        /// Reads the DefaultInputDir setting from a Settings object passed in as object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object afo(object settings)
        {
            return ((PhotoMizer3.Properties.Settings)settings).DefaultInputDir;
        }

        /// <summary>
        /// Casts target to ImagesViewModel and value to string, then assigns InputDir. A value that
        /// is not a string throws InvalidCastException, while null is accepted by the cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object target, object value)
        {
            ((PhotoMizer3.Images.ImagesViewModel)target).InputDir = (string)value;
        }


        /// <summary>
        /// Reads the DefaultOutputDir setting, the counterpart of afo for the output folder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object afp(object settings)
        {
            return ((PhotoMizer3.Properties.Settings)settings).DefaultOutputDir;
        }

        /// <summary>
        /// Casts target to ImagesViewModel and value to string, then assigns SaveDir. This pairs
        /// with afp, which reads the default output directory.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void aiz(object target, object value)
        {
            ((PhotoMizer3.Images.ImagesViewModel)target).SaveDir = (string)value;
        }


        /// <summary>
        /// Assigns ThumbnailSize on an ImagesViewModel. The size is a uint, so callers cannot pass
        /// a negative value without an explicit conversion.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object target, uint size)
        {
            ((PhotoMizer3.Images.ImagesViewModel)target).ThumbnailSize = size;
        }










    }
}
