/*
 * Backs the profile selection dialog with commands to delete the selected profile, mark a profile
 * as default and save the current processing settings as a new named profile. All state is read
 * through the shared MainViewModel.MainVM. Saving asks for a name in an InputStringView bound to
 * this object, snapshots the module toggles and job settings through getActiveProfile, and passes
 * the result to ProfileLoader.Instance. After a delete or a save, MainVM.Profiles is set to null.
 */
using System.Windows;
using PhotoMizer3.Infrastructure;
using PhotoMizer3.Main;
using PhotoMizer3.Images;
using PhotoMizer3.Utils;
using PhotoMizer3.Properties;
using PhotoMizer3.ViewModel;
using System;
using System.Windows.Controls;

namespace Photomizer3.View
{
    internal class SelectProfileViewModel : Photomizer3.Common.NotifyPropertyChangedBase
    {
        public SelectProfileViewModel()
        {
        }

        /// <summary>
        /// Reads the shared main view model on every access instead of caching it, so it reflects
        /// whatever MainViewModel.MainVM holds at that moment.
        /// </summary>
        public MainViewModel MainVM
        {
            get { return MainViewModel.MainVM; }
        }

        public ImagesViewModel ImagesViewModel
        {
            get { return MainVM.ImagesViewModel; }
        }

        /// <summary>
        /// Filled through the InputStringView dialog, whose DataContext is this object; saveCurrent
        /// reads it after the dialog closes and uses it as the new profile name.
        /// </summary>
        string inputStringName;

        public string InputStringName
        {
            get { return inputStringName; }
            set { inputStringName = value; OnPropertyChanged("InputStringName"); }
        }

        /// <summary>
        /// Name of the profile chosen in the list; the delete and set-default commands are enabled
        /// only when it is non-null and non-empty.
        /// </summary>
        string selectedProfile;

        public string SelectedProfile
        {
            get { return selectedProfile; }
            set { selectedProfile = value; OnPropertyChanged("SelectedProfile"); }
        }

        System.Windows.Input.ICommand removeCommand;
        public System.Windows.Input.ICommand RemoveCommand
        {
            get
            {
                // Created on first read and then cached, so every later read returns the same
                // command instance.
                if (this.removeCommand == null)
                {
                    this.removeCommand = new RelayCommand(
                        param => this.RemoveProfile(param),
                        param => this.CanDeleteProfile(param)
                        );
                }
                return this.removeCommand;
            }
        }

        private void RemoveProfile(object e)
        {
            // Deletes by the selectedProfile field, not by the command parameter, then clears
            // MainVM.Profiles, as saveCurrent also does after adding a profile.
            ProfileLoader.Instance.DeleteProfile(selectedProfile);
            MainVM.Profiles = null;
        }

        private bool CanDeleteProfile(object e)
        {
            if ((SelectedProfile != null) && (SelectedProfile.Length > 0))
                return true;
            else
                return false;
        }

        System.Windows.Input.ICommand setDefaultCommand;
        public System.Windows.Input.ICommand SetDefaultCommand
        {
            get
            {
                if (this.setDefaultCommand == null)
                {
                    this.setDefaultCommand = new RelayCommand(
                        param => this.setDefaultProfile(param),
                        param => this.CanSetDefaultProfile(param)
                        );
                }
                return this.setDefaultCommand;
            }
        }

        private void setDefaultProfile(object e)
        {
            // Uses the command parameter, not SelectedProfile, and stores it only when its runtime
            // type is exactly String; a parameter of any other type leaves the default preset
            // unchanged.
            if (e.GetType() == typeof(String))
                Settings.Default.SettingsDefaultPreset = (String)e;
        }

        private bool CanSetDefaultProfile(object e)
        {
            if ((SelectedProfile != null) && (SelectedProfile.Length > 0))
                return true;
            else
                return false;
        }

        System.Windows.Input.ICommand saveCurrentCommand;
        public System.Windows.Input.ICommand SaveCurrentCommand
        {
            get
            {
                if (this.saveCurrentCommand == null)
                {
                    this.saveCurrentCommand = new RelayCommand(
                        param => this.saveCurrent(param),
                        param => this.canSaveCurrent(param)
                        );
                }
                return this.saveCurrentCommand;
            }
        }

        private void saveCurrent(object e)
        {
            PhotoMizer3.View.InputStringView inputStringView = new PhotoMizer3.View.InputStringView();
            inputStringView.Owner = Application.Current.MainWindow;
            inputStringView.DataContext = this;

            // ShowDialog blocks until the dialog closes; a false or null result counts as cancel,
            // and the method returns without saving.
            bool? dialogResult = inputStringView.ShowDialog();

            if (!dialogResult.HasValue || !dialogResult.Value)
                return;

            // A null or empty name also stops the save, so confirming the dialog with a blank
            // field writes nothing.
            String str = InputStringName;
            if (str == null)
                return;

            if (str.Length <= 0)
                return;

            //Save!
            String strProfileName = str;
            // The snapshot is taken only after the dialog closes, so it captures the UI state at
            // confirmation time.
            ProfileLoader.PROFILE_ELEMENT_CONTAINER profile = getActiveProfile();
            ProfileLoader.Instance.SaveProfile(strProfileName, profile);

            MainVM.Profiles = null;
        }

        /// <summary>
        /// Always enabled; the name checks happen after the dialog instead.
        /// </summary>
        private bool canSaveCurrent(object e)
        {
            return true;
        }
        /// <summary>
        /// Builds a profile from the current UI state, one element per step in a fixed order:
        /// optimize, red eyes, repair, resize, rotate, negative, tilt shift, black-and-white,
        /// analog, distortion, border, output format. Each Enabled flag comes from
        /// ModulesViewModel, and the settings come from ConvertJobViewModel, MainVM or
        /// SettingsViewModel. Every element is added even when its step is disabled, so the
        /// container always holds twelve entries in this order.
        /// </summary>
        public ProfileLoader.PROFILE_ELEMENT_CONTAINER getActiveProfile()
        {
            ProfileLoader.PROFILE_ELEMENT_CONTAINER container = new ProfileLoader.PROFILE_ELEMENT_CONTAINER();
            ProfileLoader.OPTIMIZE optimize = new ProfileLoader.OPTIMIZE();
            ProfileLoader.RED_EYES red_eyes = new ProfileLoader.RED_EYES();
            ProfileLoader.REPAIR repair = new ProfileLoader.REPAIR();
            ProfileLoader.RESIZE resize = new ProfileLoader.RESIZE();
            ProfileLoader.ROTATE rotate = new ProfileLoader.ROTATE();
            ProfileLoader.NEGATIVE negative = new ProfileLoader.NEGATIVE();
            ProfileLoader.TILT_SHIFT tiltShift = new ProfileLoader.TILT_SHIFT();
            ProfileLoader.EFFECT_BLACKWHITE effectBlackWhite = new ProfileLoader.EFFECT_BLACKWHITE();
            ProfileLoader.EFFECT_ANALOG effectAnalog = new ProfileLoader.EFFECT_ANALOG();
            ProfileLoader.DISTORTION distortion = new ProfileLoader.DISTORTION();
            ProfileLoader.BORDER border = new ProfileLoader.BORDER();
            ProfileLoader.OUTPUT_FORMAT output = new ProfileLoader.OUTPUT_FORMAT();

            //OPTIMIZE
            optimize.Enabled = MainVM.ModulesViewModel.IsOptimizeEnabled;
            optimize.HDR = MainVM.ConvertJobViewModel.HDRIsEnabled;
            optimize.AutoOptimize = MainVM.ConvertJobViewModel.AutoOptimizeIsEnabled;
            optimize.OptimizeValue = MainVM.ConvertJobViewModel.OptimizeValue;
            optimize.AutoColor = MainVM.ConvertJobViewModel.AutoColorIsEnabled;
            optimize.ColorValue = MainVM.ConvertJobViewModel.ColorValue;
            container.Elements.Add(optimize);

            //RED_EYES
            red_eyes.Enabled = MainVM.ModulesViewModel.IsRedEyesEnabled;
            red_eyes.Strength = MainVM.ConvertJobViewModel.RedEyesIntensity;
            container.Elements.Add(red_eyes);

            //REPAIR
            repair.Enabled = MainVM.ModulesViewModel.IsRepairEnabled;
            repair.ArtefactsValue = MainVM.ConvertJobViewModel.ArtefactsValue;
            repair.ArtefactsBlendingIntensity = MainVM.ConvertJobViewModel.ArtefactsBlendingIntensity;
            container.Elements.Add(repair);

            //RESIZE
            resize.Enabled = MainVM.ModulesViewModel.IsResizeEnabled;
            resize.Type = MainVM.SelectedResizeType;
            resize.Interpolation = MainVM.InterpolationIsEnabled;
            // The interpolation mode is stored as its integer value.
            resize.InterpolationType = (int)MainVM.ConvertJobViewModel.ResizeInterpolation;
            resize.KeepProportions = MainVM.IsResizeWithEnabled;
            // Height and width are held as text in MainVM and parsed here with the current
            // culture; Double.Parse throws FormatException on empty or non-numeric text such as ""
            // or "abc", and that exception leaves this method before anything is returned.
            resize.Height = Double.Parse(MainVM.ResizeHeightString);
            resize.Width = Double.Parse(MainVM.ResizeWidthString);
            container.Elements.Add(resize);

            //ROTATE
            rotate.Enabled = MainVM.ModulesViewModel.IsRotateEnabled;
            rotate.Angle = MainVM.ConvertJobViewModel.RotateValue;
            container.Elements.Add(rotate);

            //NEGATIVE
            negative.Enabled = MainVM.ModulesViewModel.IsNegativeEnabled;
            container.Elements.Add(negative);

            //TILT_SHIFT
            tiltShift.Enabled = MainVM.ModulesViewModel.IsTiltShiftEnabled;
            // Both tilt-shift values are truncated by the int casts, e.g. 7.8 becomes 7; Decline
            // then holds that whole number as a double.
            tiltShift.Blur = (int)MainVM.ConvertJobViewModel.TiltShiftBlurRadius;
            tiltShift.Decline = (int)MainVM.ConvertJobViewModel.TiltShiftBorderSize;
            container.Elements.Add(tiltShift);

            //EFFECT_BLACKWHITE
            effectBlackWhite.Enabled = MainVM.ModulesViewModel.IsBlackWhiteEffectsEnabled;
            // With no selection the element stores null; otherwise it stores the nested effect
            // value by its ToString name. Analog, distortion and border follow the same pattern.
            effectBlackWhite.Effect = MainVM.SelectedBlackWhiteEffect == null ? null : MainVM.SelectedBlackWhiteEffect.Effect.Effect.ToString();

            container.Elements.Add(effectBlackWhite);

            //EFFECT_ANALOG
            effectAnalog.Enabled = MainVM.ModulesViewModel.IsAnalogEffectsEnabled;
            effectAnalog.Effect = MainVM.SelectedAnalogEffect == null ? null : MainVM.SelectedAnalogEffect.Effect.Effect.ToString();
            container.Elements.Add(effectAnalog);

            //DISTORTION
            distortion.Enabled = MainVM.ModulesViewModel.IsDistortionEnabled;
            distortion.Distortion = MainVM.SelectedDistortionEffect == null ? null : MainVM.SelectedDistortionEffect.Effect.Effect.ToString();
            // Strength is stored even when no distortion effect is selected.
            distortion.Strength = MainVM.ConvertJobViewModel.DistortionEffectIntensity;
            container.Elements.Add(distortion);

            //BORDERS
            border.Enabled = MainVM.ModulesViewModel.IsBordersEnabled;
            border.Border = MainVM.SelectedBorderEffect == null ? null : MainVM.SelectedBorderEffect.Effect.Effect.ToString();
            container.Elements.Add(border);

            //OUTPUT_FORMAT
            output.Format = MainVM.SettingsViewModel.SelectedOutputFormatIndex;
            // Quality is taken from settings only when the format index is 0 or 5; for any other
            // index, e.g. 2, the expression assigns output.Quality back to itself, so it keeps its
            // default 0.
            output.Quality = (output.Format == 0 || output.Format == 5) ? MainVM.SettingsViewModel.SelectedQuality : output.Quality;
            container.Elements.Add(output);

            return container;
        }
    }
}
