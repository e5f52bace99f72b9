/*
 * Holds the main window's effect selections and its list of saved profiles, and turns picking a
 * profile into concrete settings across the child view models. Reading Profiles rebuilds the name
 * list from ProfileLoader and may also set SelectedProfile. Setting SelectedProfile loads that
 * profile and walks its elements, pushing each one's values into ModulesViewModel,
 * ConvertJobViewModel, SettingsViewModel and the resize properties. The effect collections must be
 * filled before a profile is applied, because effect elements are resolved by searching them.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PhotoMizer3.Utils;
using PhotoMizer3.Properties;
using Photomizer3.Common;
using Photomizer;

namespace PhotoMizer3.Main
{
    internal partial class MainViewModel : NotifyPropertyChangedBase
    {
        //=====================================
        //// GENERAL EFFECT PROPERTIES

        public BeforeImageObject SelectedBlackWhiteEffect
        {
            // EFFECT BLACKWHITE
            get { return (BeforeImageObject)selectedBlackWhiteEffect; }
            set
            {
                // Only this selector forwards its choice to ConvertJobViewModel; the artistic and
                // T3D selectors below just store and notify.
                selectedBlackWhiteEffect = value;
                // The job receives the wrapped Effect, or null when the selection is cleared, so a
                // null value never has .Effect read from it.
                this.ConvertJobViewModel.SelectedBlackWhiteEffect = value != null ? value.Effect : null;
                OnPropertyChanged("SelectedBlackWhiteEffect");
            }
        }

        public ObservableCollection<BeforeImageObject> BlackWhiteEffects
        {
            // EFFECTS BLACKWHITE
            get { return blackWhiteEffects; }
            set { blackWhiteEffects = value; OnPropertyChanged("BlackWhiteEffects"); }
        }

        public BeforeImageObject SelectedArtisticEffect
        {
            // EFFECT ARTISTIC
            get { return (BeforeImageObject)selectedArtisticEffect; }
            set { selectedArtisticEffect = value; OnPropertyChanged("SelectedArtisticEffect"); }
        }

        public ObservableCollection<BeforeImageObject> ArtisticEffects
        {
            // EFFECT ARTISTIC
            get { return artisticEffects; }
            set { artisticEffects = value; OnPropertyChanged("ArtisticEffects"); }
        }

        public BeforeImageObject SelectedT3DEffect
        {
            get { return (BeforeImageObject)selectedT3DEffect; }
            set { selectedT3DEffect = value; OnPropertyChanged("SelectedT3DEffect"); }
        }

        //// GENERAL EFFECT PROPERTIES END
        //=====================================

        public ObservableCollection<BeforeImageObject> T3DEffects
        {
            get { return t3DEffects; }
            set { t3DEffects = value; OnPropertyChanged("T3DEffects"); }
        }

        public ObservableCollection<string> Profiles 
        {
            get 
            {
                // Each read builds a new collection from ProfileLoader, so a binding sees the
                // current profile names rather than a cached list.
                ObservableCollection<string> retval = new ObservableCollection<string>(ProfileLoader.Instance.GetProfiles());

                // A configured default preset wins whenever it is non-empty and still exists, and
                // it is reapplied on every read. For example, with default "A" and the user on
                // "B", reading Profiles sets the selection back to "A".
                if (Settings.Default.SettingsDefaultPreset != null && Settings.Default.SettingsDefaultPreset.Length > 0 && ProfileLoader.Instance.ProfileExists(Settings.Default.SettingsDefaultPreset))
                {
                    // FirstOrDefault yields null if GetProfiles does not list the name, and that
                    // null clears the selection without loading anything.
                    SelectedProfile = retval.Where(q => q == Settings.Default.SettingsDefaultPreset).FirstOrDefault();
                }
                else if (retval != null && retval.Count > 0 && String.IsNullOrWhiteSpace(SelectedProfile))
                {
                    SelectedProfile = retval.First();
                }

                return retval; 
            }
            // The assigned value is discarded; assigning anything only raises the change
            // notification so bindings re-read the getter above.
            set { OnPropertyChanged("Profiles"); }
        }

        public string SelectedProfile
        {
            set
            {
                // The early return matters because the Profiles getter assigns this property on
                // every read. Without it, each read would reload the profile, reapply all of its
                // settings and re-run the resize command.
                if ((string)selectedProfile == value)
                    return;

                selectedProfile = value;
                // A null or whitespace name loads nothing, yet the editor is still updated and the
                // change is still notified below.
                ProfileLoader.PROFILE_ELEMENT_CONTAINER profile = String.IsNullOrWhiteSpace(value) ? null : ProfileLoader.Instance.LoadProfile(value);
                if (profile != null)
                {
                    // The flag stays set while the many module toggles below change, and it is
                    // cleared after the loop finishes.
                    ModulesViewModel.SuppressLicenseOverview = true;
                    foreach (ProfileLoader.PROFILE_ELEMENT element in profile.Elements)
                    {
                        // GetType() equality matches exact types only, so an element whose type
                        // matches none of these branches is passed over silently.
                        if (element.GetType() == typeof(ProfileLoader.OPTIMIZE))
                        {
                            ProfileLoader.OPTIMIZE optimize = (ProfileLoader.OPTIMIZE)element;
                            ModulesViewModel.IsOptimizeEnabled = optimize.Enabled;
                            // These casts to int drop any fractional part of the stored values,
                            // for example 12.7 becomes 12.
                            ConvertJobViewModel.OptimizeValue = (int)optimize.OptimizeValue;
                            ConvertJobViewModel.ColorValue = (int)optimize.ColorValue;
                            ConvertJobViewModel.HDRIsEnabled = optimize.HDR;
                            ConvertJobViewModel.AutoColorIsEnabled = optimize.AutoColor;
                            ConvertJobViewModel.AutoOptimizeIsEnabled = optimize.AutoOptimize;
                        }
                        else if (element.GetType() == typeof(ProfileLoader.RED_EYES))
                        {
                            ModulesViewModel.IsRedEyesEnabled = element.Enabled;
                            ConvertJobViewModel.RedEyesIntensity = ((ProfileLoader.RED_EYES)element).Strength;
                        }
                        else if (element.GetType() == typeof(ProfileLoader.ROTATE))
                        {
                            ModulesViewModel.IsRotateEnabled = element.Enabled;
                            ConvertJobViewModel.RotateValue = (int)((ProfileLoader.ROTATE)element).Angle;
                        }
                        else if (element.GetType() == typeof(ProfileLoader.REPAIR))
                        {
                            ModulesViewModel.IsRepairEnabled = element.Enabled;
                            ConvertJobViewModel.ArtefactsValue = (int)((ProfileLoader.REPAIR)element).ArtefactsValue;
                            ConvertJobViewModel.ArtefactsBlendingIntensity = (int)((ProfileLoader.REPAIR)element).ArtefactsBlendingIntensity;
                        }
                        else if (element.GetType() == typeof(ProfileLoader.RESIZE))
                        {
                            ProfileLoader.RESIZE resize = (ProfileLoader.RESIZE)element;
                            ModulesViewModel.IsResizeEnabled = resize.Enabled;
                            // The same InterpolationType feeds both the job's enum and
                            // SelectedInterpolation, so the two stay in agreement.
                            ConvertJobViewModel.ResizeInterpolation = (IP2ViewModel.IP2INTERPOLATIONS)resize.InterpolationType;
                            IsResizeWithEnabled = resize.KeepProportions;
                            InterpolationIsEnabled = resize.Interpolation;
                            SelectedInterpolation = resize.InterpolationType;
                            SelectedResizeType = resize.Type;
                            // Invariant culture keeps '.' as the decimal separator whatever the
                            // system locale is, so the strings format the same way on every
                            // machine.
                            ResizeWidthString = resize.Width.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            ResizeHeightString = resize.Height.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            // Apply runs only after all resize fields have been set, so it works
                            // with this profile's values rather than a mix of old and new ones.
                            ResizeApplyCommand.Execute(null);
                        }
                        else if (element.GetType() == typeof(ProfileLoader.NEGATIVE))
                        {
                            ModulesViewModel.IsNegativeEnabled = element.Enabled;
                        }
                        else if (element.GetType() == typeof(ProfileLoader.TILT_SHIFT))
                        {
                            ModulesViewModel.IsTiltShiftEnabled = element.Enabled;
                            ConvertJobViewModel.TiltShiftBlurRadius = ((ProfileLoader.TILT_SHIFT)element).Blur;
                            ConvertJobViewModel.TiltShiftBorderSize = ((ProfileLoader.TILT_SHIFT)element).Decline;
                        }
                        else if (element.GetType() == typeof(ProfileLoader.EFFECT_BLACKWHITE))
                        {
                            BlackWhiteEffectMatch match = new BlackWhiteEffectMatch();
                            match.element = (ProfileLoader.EFFECT_BLACKWHITE)element;
                            ModulesViewModel.IsBlackWhiteEffectsEnabled = element.Enabled;
                            // An empty effect name keeps the current selection. A non-empty name
                            // selects the first entry that match.Matches accepts, or null if none
                            // does.
                            SelectedBlackWhiteEffect = String.IsNullOrEmpty(match.element.Effect) ? SelectedBlackWhiteEffect : BlackWhiteEffects.FirstOrDefault(match.Matches);
                        }
                        else if (element.GetType() == typeof(ProfileLoader.EFFECT_ANALOG))
                        {
                            AnalogEffectMatch match = new AnalogEffectMatch();
                            match.element = (ProfileLoader.EFFECT_ANALOG)element;
                            ModulesViewModel.IsAnalogEffectsEnabled = element.Enabled;
                            // This works like the black-and-white case, searching AnalogEffects
                            // instead.
                            SelectedAnalogEffect = String.IsNullOrEmpty(match.element.Effect) ? SelectedAnalogEffect : AnalogEffects.FirstOrDefault(match.Matches);
                        }
                        else if (element.GetType() == typeof(ProfileLoader.DISTORTION))
                        {
                            DistortionEffectMatch match = new DistortionEffectMatch();
                            match.element = (ProfileLoader.DISTORTION)element;
                            ModulesViewModel.IsDistortionEnabled = element.Enabled;
                            // This works like the black-and-white case, searching
                            // DistortionEffects by the element's Distortion name.
                            SelectedDistortionEffect = String.IsNullOrEmpty(match.element.Distortion) ? SelectedDistortionEffect : DistortionEffects.FirstOrDefault(match.Matches);
                            // The intensity is applied even when the distortion name is empty and
                            // the previous selection is kept.
                            ConvertJobViewModel.DistortionEffectIntensity = match.element.Strength;
                        }
                        else if (element.GetType() == typeof(ProfileLoader.BORDER))
                        {
                            BorderEffectMatch match = new BorderEffectMatch();
                            match.element = (ProfileLoader.BORDER)element;
                            ModulesViewModel.IsBordersEnabled = element.Enabled;
                            // This works like the black-and-white case, searching BorderEffects by
                            // the element's Border name.
                            SelectedBorderEffect = String.IsNullOrEmpty(match.element.Border) ? SelectedBorderEffect : BorderEffects.FirstOrDefault(match.Matches);
                        }
                        else if (element.GetType() == typeof(ProfileLoader.OUTPUT_FORMAT))
                        {
                            // The stored Format is used directly as the output format list index,
                            // so its meaning depends on the order of that list.
                            SettingsViewModel.SelectedOutputFormatIndex = ((ProfileLoader.OUTPUT_FORMAT)element).Format;
                            SettingsViewModel.SelectedQuality = (int)((ProfileLoader.OUTPUT_FORMAT)element).Quality;
                        }
                    }
                    ModulesViewModel.SuppressLicenseOverview = false;
                }
                // The editor is told the name even when no profile loaded, for example after a
                // null or whitespace name, so it always mirrors the current selection.
                ProfileEditorViewModel.SelectedProfile = value;
                OnPropertyChanged("SelectedProfile");
            }

            get { return (string)selectedProfile; }
        }
    }
}
