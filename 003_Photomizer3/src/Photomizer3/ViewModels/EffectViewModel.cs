/*
 * Wraps one effect enum value for data binding and derives from it a translated display name and a
 * command string built from string-table entries. Setting Effect raises three change
 * notifications, while the name and command are recomputed on every read rather than stored. For
 * the three distortion effects the command also reads an intensity from the owner passed to the
 * constructor. That owner must therefore be a ConvertJobViewModel whenever one of those effects is
 * selected.
 */
using LORRONIX.ImageProcessor2.Interop;
using System;
using System.Windows;
namespace Photomizer3.ViewModels
{
    internal class EffectViewModel : Photomizer3.Common.NotifyPropertyChangedBase
    {
        /// <summary>
        /// Held only as an untyped reference. EffectCommand casts it to ConvertJobViewModel in the
        /// three distortion cases; the cast throws InvalidCastException for another type, and
        /// reading the intensity throws NullReferenceException when the owner is null.
        /// </summary>
        private object owner;
        /// <summary>
        /// Backing field for Effect, holding the enum's default (zero) value until Effect is first
        /// set.
        /// </summary>
        private IP2ViewModel.IP2EFFECTS effect;
        /// <summary>
        /// Stores the owner without checking it; nothing is read from it until EffectCommand is
        /// evaluated for a distortion effect.
        /// </summary>
        public EffectViewModel(object owner)
        {
            this.owner = owner;
        }
        public IP2ViewModel.IP2EFFECTS Effect
        {
            get => effect;
            // Assigns without comparing to the old value, so every set, even of the same effect,
            // raises all three notifications; the three property names come from the string table.
            set { effect = value; OnPropertyChanged(Photomizer3.Resources.StringTable.Get(15098)); OnPropertyChanged(Photomizer3.Resources.StringTable.Get(20348)); OnPropertyChanged(Photomizer3.Resources.StringTable.Get(20372)); }
        }
        /// <summary>
        /// Builds a translation key by appending the enum member name to a string-table prefix, so
        /// SEPIA gives the prefix followed by "SEPIA", then returns the translator's result as a
        /// string. For a value with no named member, Enum.GetName returns null and the key is just
        /// the prefix.
        /// </summary>
        public string EffectName => Ralbevel.Localization.TranslationManager.Instance.Translate(Photomizer3.Resources.StringTable.Get(20402) + Enum.GetName(Effect.GetType(), Effect)).ToString();
        /// <summary>
        /// Computed on each read from Effect and, for the distortion effects, from the owner's
        /// current intensity. The result can therefore change when the intensity changes even
        /// though Effect stays the same.
        /// </summary>
        public string EffectCommand
        {
            get
            {
                // Read once per call before the switch, even for effects that do not use it; every
                // BORDERS_ case puts it in front of its own table entry.
                string borderPrefix = Photomizer3.Resources.StringTable.Get(7210);
                switch (Effect)
                {
                    // No effect gives an empty command, which differs from the null returned below
                    // for values without a case.
                    case IP2ViewModel.IP2EFFECTS.NONE: return "";
                    case IP2ViewModel.IP2EFFECTS.KODAK_PLUS_X125: return Photomizer3.Resources.StringTable.Get(20444);
                    case IP2ViewModel.IP2EFFECTS.AGFA_APX_100: return Photomizer3.Resources.StringTable.Get(20480);
                    case IP2ViewModel.IP2EFFECTS.KODAK_PANATOM_X: return Photomizer3.Resources.StringTable.Get(20510);
                    case IP2ViewModel.IP2EFFECTS.POLA_PAN: return Photomizer3.Resources.StringTable.Get(20546);
                    case IP2ViewModel.IP2EFFECTS.PRINT_100: return Photomizer3.Resources.StringTable.Get(20570);
                    case IP2ViewModel.IP2EFFECTS.AGFA_OPTIMA: return Photomizer3.Resources.StringTable.Get(20596);
                    case IP2ViewModel.IP2EFFECTS.EPP_HIGH_CONTRAST_CYAN: return Photomizer3.Resources.StringTable.Get(20626);
                    case IP2ViewModel.IP2EFFECTS.EPP_HIGH_CONTRAST_BLUE: return Photomizer3.Resources.StringTable.Get(20674);
                    case IP2ViewModel.IP2EFFECTS.FUJI_PROVIAL_100F: return Photomizer3.Resources.StringTable.Get(20722);
                    case IP2ViewModel.IP2EFFECTS.FUJI_SENSIA: return Photomizer3.Resources.StringTable.Get(20760);
                    case IP2ViewModel.IP2EFFECTS.KODAK_E100S: return Photomizer3.Resources.StringTable.Get(20790);
                    case IP2ViewModel.IP2EFFECTS.OWN_VIOLET: return Photomizer3.Resources.StringTable.Get(20820);
                    case IP2ViewModel.IP2EFFECTS.LOMO_AGFA: return Photomizer3.Resources.StringTable.Get(20848);
                    case IP2ViewModel.IP2EFFECTS.LOMO_FUJI: return Photomizer3.Resources.StringTable.Get(20874);
                    case IP2ViewModel.IP2EFFECTS.LOMO_KONICA: return Photomizer3.Resources.StringTable.Get(20900);
                    case IP2ViewModel.IP2EFFECTS.TECHNICOLOR_PROCESS2STRIP: return Photomizer3.Resources.StringTable.Get(20930);
                    case IP2ViewModel.IP2EFFECTS.HELGA: return Photomizer3.Resources.StringTable.Get(20988);
                    case IP2ViewModel.IP2EFFECTS.TEJAS: return Photomizer3.Resources.StringTable.Get(21008);
                    case IP2ViewModel.IP2EFFECTS.KAIMAL: return Photomizer3.Resources.StringTable.Get(21028);
                    case IP2ViewModel.IP2EFFECTS.ALFRED: return Photomizer3.Resources.StringTable.Get(21050);
                    case IP2ViewModel.IP2EFFECTS.LUCIFER: return Photomizer3.Resources.StringTable.Get(21072);
                    case IP2ViewModel.IP2EFFECTS.VIOLET: return Photomizer3.Resources.StringTable.Get(21096);
                    case IP2ViewModel.IP2EFFECTS.JIMMY: return Photomizer3.Resources.StringTable.Get(21118);
                    case IP2ViewModel.IP2EFFECTS.LORD_KELVIN: return Photomizer3.Resources.StringTable.Get(21138);
                    case IP2ViewModel.IP2EFFECTS.X_PRO_II: return Photomizer3.Resources.StringTable.Get(21168);
                    case IP2ViewModel.IP2EFFECTS.SUTRO: return Photomizer3.Resources.StringTable.Get(21190);
                    case IP2ViewModel.IP2EFFECTS.LOMO_FI: return Photomizer3.Resources.StringTable.Get(21210);
                    case IP2ViewModel.IP2EFFECTS.APOLLO: return Photomizer3.Resources.StringTable.Get(21232);
                    case IP2ViewModel.IP2EFFECTS.EARLYBIRD: return Photomizer3.Resources.StringTable.Get(21254);
                    case IP2ViewModel.IP2EFFECTS.TOASTER: return Photomizer3.Resources.StringTable.Get(21282);
                    case IP2ViewModel.IP2EFFECTS.POPROCKET: return Photomizer3.Resources.StringTable.Get(21306);
                    case IP2ViewModel.IP2EFFECTS.YRL_1977: return Photomizer3.Resources.StringTable.Get(21334);
                    case IP2ViewModel.IP2EFFECTS.POLAROID: return Photomizer3.Resources.StringTable.Get(21356);
                    case IP2ViewModel.IP2EFFECTS.POLA600: return Photomizer3.Resources.StringTable.Get(21382);
                    case IP2ViewModel.IP2EFFECTS.HOLGA_SEPIA: return Photomizer3.Resources.StringTable.Get(21406);
                    case IP2ViewModel.IP2EFFECTS.VIAN_CROSSED: return Photomizer3.Resources.StringTable.Get(21436);
                    case IP2ViewModel.IP2EFFECTS.WARM_GREEN: return Photomizer3.Resources.StringTable.Get(21468);
                    case IP2ViewModel.IP2EFFECTS.CYAN_SPOT: return Photomizer3.Resources.StringTable.Get(21496);
                    case IP2ViewModel.IP2EFFECTS.SEPIA: return Photomizer3.Resources.StringTable.Get(21522);
                    // The owner's DistortionEffectIntensity is divided by 100 as a double and
                    // formatted with the number format of a culture named by a table entry, so the
                    // decimal separator does not follow the user's culture. For example, an
                    // intensity of 75 becomes 0.75, placed between a prefix entry and a suffix
                    // entry. All three distortion cases share that suffix entry and differ only in
                    // the prefix.
                    case IP2ViewModel.IP2EFFECTS.DISTORTION_GRAIN_FAT: return Photomizer3.Resources.StringTable.Get(21576) + (((PhotoMizer3.Images.ConvertJobViewModel)owner).DistortionEffectIntensity / 100d).ToString(System.Globalization.CultureInfo.GetCultureInfo(Photomizer3.Resources.StringTable.Get(21624)).NumberFormat) + Photomizer3.Resources.StringTable.Get(21638);
                    case IP2ViewModel.IP2EFFECTS.DISTORTION_GRAIN_FRACTAL: return Photomizer3.Resources.StringTable.Get(21648) + (((PhotoMizer3.Images.ConvertJobViewModel)owner).DistortionEffectIntensity / 100d).ToString(System.Globalization.CultureInfo.GetCultureInfo(Photomizer3.Resources.StringTable.Get(21624)).NumberFormat) + Photomizer3.Resources.StringTable.Get(21638);
                    case IP2ViewModel.IP2EFFECTS.DISTORTION_GRAIN_REGULAR: return Photomizer3.Resources.StringTable.Get(21704) + (((PhotoMizer3.Images.ConvertJobViewModel)owner).DistortionEffectIntensity / 100d).ToString(System.Globalization.CultureInfo.GetCultureInfo(Photomizer3.Resources.StringTable.Get(21624)).NumberFormat) + Photomizer3.Resources.StringTable.Get(21638);
                    // Each border command is the shared border prefix followed by an entry
                    // specific to that frame; the shared prefix is not repeated in the frame
                    // entries.
                    case IP2ViewModel.IP2EFFECTS.BORDERS_FILM_0001: return borderPrefix + Photomizer3.Resources.StringTable.Get(21760);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_FILM_0002: return borderPrefix + Photomizer3.Resources.StringTable.Get(21822);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_FILM_0003: return borderPrefix + Photomizer3.Resources.StringTable.Get(21884);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_GRUNGE_0001: return borderPrefix + Photomizer3.Resources.StringTable.Get(21946);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_GRUNGE_0002: return borderPrefix + Photomizer3.Resources.StringTable.Get(22012);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_GRUNGE_0003: return borderPrefix + Photomizer3.Resources.StringTable.Get(22078);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_GRUNGE_0004: return borderPrefix + Photomizer3.Resources.StringTable.Get(22144);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_GRUNGE_0005: return borderPrefix + Photomizer3.Resources.StringTable.Get(22210);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_GRUNGE_0006: return borderPrefix + Photomizer3.Resources.StringTable.Get(22276);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_HOLGA_0001: return borderPrefix + Photomizer3.Resources.StringTable.Get(22342);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_HOLGA_0002: return borderPrefix + Photomizer3.Resources.StringTable.Get(22406);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_PICTUREFRAME_0001: return borderPrefix + Photomizer3.Resources.StringTable.Get(22470);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_POLAROID_0001: return borderPrefix + Photomizer3.Resources.StringTable.Get(22548);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_POLAROID_0002: return borderPrefix + Photomizer3.Resources.StringTable.Get(22618);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_WOODFRAME_0001: return borderPrefix + Photomizer3.Resources.StringTable.Get(22688);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_WOODFRAME_0002: return borderPrefix + Photomizer3.Resources.StringTable.Get(22760);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_WOODFRAME_0003: return borderPrefix + Photomizer3.Resources.StringTable.Get(22832);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_WOODFRAME_0004: return borderPrefix + Photomizer3.Resources.StringTable.Get(22904);
                    case IP2ViewModel.IP2EFFECTS.BORDERS_WOODFRAME_0005: return borderPrefix + Photomizer3.Resources.StringTable.Get(22976);
                }
                // Reached only for enum values with no case above, such as an integer cast to the
                // enum outside its named members. Callers get null here rather than the empty
                // string used for NONE.
                return null;
            }
        }
    }
}
