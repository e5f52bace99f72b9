/*
 * Keeps the on/off state and the open/closed panel state of each image-processing module, and lets
 * a module be switched on only after a licence or trial check. Most on/off flags are stored on the
 * shared convert-job view model or on the main view model, so the Is...Enabled properties forward
 * to them. The Expanded and Visibility flags are held in this class. The constructor restores both
 * sets of flags from delimited strings in the application settings, and the main window's Closing
 * handler writes them back in the same order. Any property change here, on the job view model or
 * on the settings view model raises a change of EffectsString, whose getter rebuilds a translated,
 * comma-separated summary of the active modules through ToString.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using Ralbevel.ApplicationAssembly;
using Ralbevel.Localization;
using Photomizer3.Common;
using PhotoMizer3.Main;
using PhotoMizer3.Images;

namespace PhotoMizer3.ViewModel
{
    /// <summary>
    /// Nearly every member goes through MainViewModel.MainVM, so that instance must exist before
    /// this view model is created.
    /// </summary>
    class ModulesViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Feature name whose remaining run count lets any module be switched on while that count
        /// is above zero.
        /// </summary>
        private const string TrialFeature = "Trial";

        /// <summary>
        /// Licence source, taken from the singleton in the constructor; IsModuleLicensed, the
        /// batch-mode setter and ShowLicenseOverview all query it.
        /// </summary>
        private EMApplicationAssembly applicationAssembly;

        /// <summary>
        /// Initialize restores the saved states before the three PropertyChanged handlers are
        /// attached, so the restore does not trigger RefreshEffectsString through them. MainVM with
        /// its SettingsViewModel and ConvertJobViewModel, and Application.Current.MainWindow, must
        /// be non-null here, or a NullReferenceException is thrown.
        /// </summary>
        public ModulesViewModel()
        {
            applicationAssembly = EMApplicationAssembly.Instance;
            Initialize();
            // Listening to the settings and job view models keeps EffectsString current when
            // values shown in the summary change there, such as JPG quality or the rotation angle.
            MainVM.SettingsViewModel.PropertyChanged += new PropertyChangedEventHandler(OnSettingsPropertyChanged);
            JobViewModel.PropertyChanged += new PropertyChangedEventHandler(OnJobPropertyChanged);
            PropertyChanged += new PropertyChangedEventHandler(OnOwnPropertyChanged);
            // Hooking Closing is what persists the flags; without it the states read in Initialize
            // would never be written back.
            Application.Current.MainWindow.Closing += new CancelEventHandler(OnMainWindowClosing);
        }

        /// <summary>
        /// Handed to updateEditModeString when a module changes; the edit mode hint is built from the edit mode alone.
        /// </summary>
        public string ActiveModule { get; set; }

        /// <summary>
        /// The sharpening and red-eye views of the edit mode (left when an edited image has been saved).
        /// </summary>
        public bool SharpenView { get; set; }

        public bool RedEyeView { get; set; }

        /// <summary>
        /// Writes the argument into MainVM.EditModeString unchanged; no lookup or formatting
        /// happens here.
        /// </summary>
        public void updateEditModeString(string module)
        {
            MainVM.EditModeString = module;
        }

        /// <summary>
        /// Reapplies the licence's module restrictions after the registration state changed.
        /// </summary>
        public void ApplyImageRestrictions(bool restrict)
        {
            // ResetMaximumAvailableModulesEnabled carries a Conditional attribute, so this call is
            // compiled away unless SHOW_ONLY_LICENSED_MODULES is defined; with restrict false
            // nothing happens either way.
            if (restrict)
            {
                ResetMaximumAvailableModulesEnabled();
            }
        }

        /// <summary>
        /// When true, switching on an unlicensed module just does nothing instead of opening the
        /// licence overview. Setting it raises no change notification, and the field starts false,
        /// so it is false during the restore in the constructor.
        /// </summary>
        bool suppressLicenseOverview;
        public bool SuppressLicenseOverview
        {
            get { return suppressLicenseOverview; }
            set { suppressLicenseOverview = value; }
        }

        /// <summary>
        /// OPTIMIZE SETTINGS
        /// </summary>


        bool optimizeExpanded;
        /// <summary>
        /// Every Expanded and Visibility setter raises its notification even when the value is
        /// unchanged, and each such notification makes OnOwnPropertyChanged refresh EffectsString.
        /// </summary>
        public bool OptimizeExpanded
        {
            get { return optimizeExpanded; }
            set { optimizeExpanded = value; OnPropertyChanged("OptimizeExpanded"); }
        }

        /// <summary>
        /// The Visibility fields start at the enum default, Visibility.Visible, and only
        /// ResetMaximumAvailableModulesEnabled changes them, so all panels stay visible when that
        /// method is compiled away.
        /// </summary>
        Visibility optimizeVisibility;
        public Visibility OptimizeVisibility
        {
            get { return optimizeVisibility; }
            set { optimizeVisibility = value; OnPropertyChanged("OptimizeVisibility"); }
        }

        /// <summary>
        /// RED EYES SETTINGS
        /// </summary>

        bool redEyesExpanded;
        public bool RedEyesExpanded
        {
            get { return redEyesExpanded; }
            set { redEyesExpanded = value; OnPropertyChanged("RedEyesExpanded"); }
        }

        Visibility redEyesVisibility;
        public Visibility RedEyesVisibility
        {
            get { return redEyesVisibility; }
            set { redEyesVisibility = value; OnPropertyChanged("RedEyesVisibility"); }
        }


        /// <summary>
        /// REPAIR SETTINGS
        /// </summary>

        bool repairExpanded;
        public bool RepairExpanded
        {
            get { return repairExpanded; }
            set { repairExpanded = value; OnPropertyChanged("RepairExpanded"); }
        }

        Visibility repairVisibility;
        public Visibility RepairVisibility
        {
            get { return repairVisibility; }
            set { repairVisibility = value; OnPropertyChanged("RepairVisibility"); }
        }

        /// <summary>
        /// SCALE SETTINGS
        /// </summary>

        bool resizeExpanded;
        public bool ResizeExpanded
        {
            get { return resizeExpanded; }
            set { resizeExpanded = value; OnPropertyChanged("ResizeExpanded"); }
        }

        Visibility resizeVisibility;
        public Visibility ResizeVisibility
        {
            get { return resizeVisibility; }
            set { resizeVisibility = value; OnPropertyChanged("ResizeVisibility"); }
        }


        /// <summary>
        /// ROTATE SETTINGS
        /// </summary>

        bool rotateExpanded;
        public bool RotateExpanded
        {
            get { return rotateExpanded; }
            set { rotateExpanded = value; OnPropertyChanged("RotateExpanded"); }
        }

        Visibility rotateVisibility;
        public Visibility RotateVisibility
        {
            get { return rotateVisibility; }
            set { rotateVisibility = value; OnPropertyChanged("RotateVisibility"); }
        }


        /// <summary>
        /// NEGATIVE SETTINGS
        /// </summary>

        bool negativeExpanded;
        public bool NegativeExpanded
        {
            get { return negativeExpanded; }
            set { negativeExpanded = value; OnPropertyChanged("NegativeExpanded"); }
        }

        Visibility negativeVisibility;
        public Visibility NegativeVisibility
        {
            get { return negativeVisibility; }
            set { negativeVisibility = value; OnPropertyChanged("NegativeVisibility"); }
        }


        /// <summary>
        /// TILTSHIFT SETTINGS
        /// </summary>

        bool tiltShiftExpanded;
        public bool TiltShiftExpanded
        {
            get { return tiltShiftExpanded; }
            set { tiltShiftExpanded = value; OnPropertyChanged("TiltShiftExpanded"); }
        }

        Visibility tiltShiftVisibility;
        public Visibility TiltShiftVisibility
        {
            get { return tiltShiftVisibility; }
            set { tiltShiftVisibility = value; OnPropertyChanged("TiltShiftVisibility"); }
        }

        /// <summary>
        /// BLACKWHITE SETTINGS
        /// </summary>

        bool blackWhiteEffectsExpanded;
        public bool BlackWhiteEffectsExpanded
        {
            get { return blackWhiteEffectsExpanded; }
            set { blackWhiteEffectsExpanded = value; OnPropertyChanged("BlackWhiteEffectsExpanded"); }
        }

        Visibility blackWhiteEffectsVisibility;
        public Visibility BlackWhiteEffectsVisibility
        {
            get { return blackWhiteEffectsVisibility; }
            set { blackWhiteEffectsVisibility = value; OnPropertyChanged("BlackWhiteEffectsVisibility"); }
        }

        /// <summary>
        /// ANALOG SETTINGS
        /// </summary>

        bool analogEffectsExpanded;
        public bool AnalogEffectsExpanded
        {
            get { return analogEffectsExpanded; }
            set { analogEffectsExpanded = value; OnPropertyChanged("AnalogEffectsExpanded"); }
        }

        Visibility analogEffectsVisibility;
        public Visibility AnalogEffectsVisibility
        {
            get { return analogEffectsVisibility; }
            set { analogEffectsVisibility = value; OnPropertyChanged("AnalogEffectsVisibility"); }
        }

        /// <summary>
        /// DISTORTION SETTINGS
        /// </summary>

        bool distortionExpanded;
        public bool DistortionExpanded
        {
            get { return distortionExpanded; }
            set { distortionExpanded = value; OnPropertyChanged("DistortionExpanded"); }
        }

        Visibility distortionVisibility;
        public Visibility DistortionVisibility
        {
            get { return distortionVisibility; }
            set { distortionVisibility = value; OnPropertyChanged("DistortionVisibility"); }
        }

        /// <summary>
        /// BORDERS SETTINGS
        /// </summary>

        bool bordersExpanded;
        public bool BordersExpanded
        {
            get { return bordersExpanded; }
            set { bordersExpanded = value; OnPropertyChanged("BordersExpanded"); }
        }

        Visibility bordersVisibility;
        public Visibility BordersVisibility
        {
            get { return bordersVisibility; }
            set { bordersVisibility = value; OnPropertyChanged("BordersVisibility"); }
        }

        /// <summary>
        /// OUTPUTFORMAT SETTINGS
        /// </summary>

        bool outputFormatExpanded;
        public bool OutputFormatExpanded
        {
            get { return outputFormatExpanded; }
            set { outputFormatExpanded = value; OnPropertyChanged("OutputFormatExpanded"); }
        }

        /// <summary>
        /// Resolved from the static MainViewModel.MainVM on every access rather than cached, so the
        /// properties below always reach whichever instance is current there.
        /// </summary>
        public MainViewModel MainVM
        {
            get
            {
                return MainViewModel.MainVM;
            }
        }
        public ImagesViewModel ImagesViewModel
        {
            get
            {
                return MainVM.ImagesViewModel;
            }
        }

        /// <summary>
        /// Second name for JobViewModel; both return the main view model's ConvertJobViewModel.
        /// </summary>
        public ConvertJobViewModel ConvertJobViewModel
        {
            get
            {
                return JobViewModel;
            }
        }

        public ConvertJobViewModel JobViewModel
        {
            get
            {
                return MainVM.ConvertJobViewModel;
            }
        }

        /// <summary>
        /// A module counts as available if its own feature is licensed or if any trial runs remain.
        /// Example: feature not owned and 3 trial runs left gives true; feature not owned and 0
        /// runs gives false; an owned feature gives true whatever the run count.
        /// </summary>
        private bool IsModuleLicensed(string feature)
        {
            return applicationAssembly.IsFeatureAvailable(feature)
                || applicationAssembly.GetFeatureRunsAvailable(TrialFeature) > 0;
        }

        /// <summary>
        /// Reads and writes JobViewModel.OptimizeIsEnabled directly, so the panel checkbox and the
        /// conversion job share one flag.
        /// </summary>
        public bool IsOptimizeEnabled
        {
            get
            {
                return JobViewModel.OptimizeIsEnabled;
            }
            set
            {
                // Every module setter follows this pattern. Switching on passes through
                // IsModuleLicensed; when that fails, nothing is stored or notified and only the
                // licence overview is shown, unless suppressed. Switching off is never checked, so
                // disabling always succeeds.
                if (value == true)
                {
                    if (IsModuleLicensed("Optimize"))
                    {
                        JobViewModel.OptimizeIsEnabled = value;
                        OnPropertyChanged("IsOptimizeEnabled");
                        // With AutoExpandModules on, enabling forces the panel open; with it off,
                        // the panel keeps its current state. Example: auto on and panel closed
                        // gives true; auto off and panel closed stays false.
                        OptimizeExpanded = MainVM.SettingsViewModel.AutoExpandModules || OptimizeExpanded;
                    }
                    else if (!suppressLicenseOverview)
                    {
                        ShowLicenseOverview();
                    }
                }
                else
                {
                    JobViewModel.OptimizeIsEnabled = value;
                    OnPropertyChanged("IsOptimizeEnabled");
                    // The reverse of the enable case: with AutoExpandModules on, disabling
                    // collapses the panel; with it off, the panel keeps its state. Example: auto
                    // on and panel open gives false; auto off and panel open stays true.
                    OptimizeExpanded = !MainVM.SettingsViewModel.AutoExpandModules && OptimizeExpanded;
                }
            }
        }

        /// <summary>
        /// Unlike the other modules, the red-eye state is also held here. The getter returns this
        /// field, not the job's RedEyesIsEnabled, so the two agree only through this setter.
        /// </summary>
        bool isRedEyesEnabled;
        public bool IsRedEyesEnabled
        {
            get
            {
                return isRedEyesEnabled;
            }
            set
            {
                if (value == true)
                {
                    if (IsModuleLicensed("RedEyes"))
                    {
                        isRedEyesEnabled = value;
                        JobViewModel.RedEyesIsEnabled = value;
                        OnPropertyChanged("IsRedEyesEnabled");
                        RedEyesExpanded = MainVM.SettingsViewModel.AutoExpandModules || RedEyesExpanded;
                    }
                    else if (!suppressLicenseOverview)
                    {
                        ShowLicenseOverview();
                    }
                }
                else
                {
                    isRedEyesEnabled = value;
                    JobViewModel.RedEyesIsEnabled = value;
                    OnPropertyChanged("IsRedEyesEnabled");
                    RedEyesExpanded = !MainVM.SettingsViewModel.AutoExpandModules && RedEyesExpanded;
                }
            }
        }

        public bool IsRepairEnabled
        {
            get
            {
                return JobViewModel.RepairIsEnabled;
            }
            set
            {
                if (value == true)
                {
                    if (IsModuleLicensed("Repair"))
                    {
                        JobViewModel.RepairIsEnabled = value;
                        // Repair drives two job flags together, RepairIsEnabled and
                        // ArtefactsIsEnabled, and the getter reads only the first.
                        JobViewModel.ArtefactsIsEnabled = value;
                        OnPropertyChanged("IsRepairEnabled");
                        RepairExpanded = MainVM.SettingsViewModel.AutoExpandModules || RepairExpanded;
                    }
                    else if (!suppressLicenseOverview)
                    {
                        ShowLicenseOverview();
                    }
                }
                else
                {
                    JobViewModel.RepairIsEnabled = value;
                    JobViewModel.ArtefactsIsEnabled = value;
                    OnPropertyChanged("IsRepairEnabled");
                    RepairExpanded = !MainVM.SettingsViewModel.AutoExpandModules && RepairExpanded;
                }
            }
        }

        public bool IsResizeEnabled
        {
            get
            {
                return JobViewModel.IsResizeEnabled;
            }
            set
            {
                if (value == true)
                {
                    if (IsModuleLicensed("Resize"))
                    {
                        JobViewModel.IsResizeEnabled = value;
                        OnPropertyChanged("IsResizeEnabled");
                        ResizeExpanded = MainVM.SettingsViewModel.AutoExpandModules || ResizeExpanded;
                    }
                    else if (!suppressLicenseOverview)
                    {
                        ShowLicenseOverview();
                    }
                }
                else
                {
                    JobViewModel.IsResizeEnabled = value;
                    OnPropertyChanged("IsResizeEnabled");
                    ResizeExpanded = !MainVM.SettingsViewModel.AutoExpandModules && ResizeExpanded;
                }
            }
        }

        public bool IsRotateEnabled
        {
            get
            {
                return JobViewModel.RotateIsEnabled;
            }
            set
            {
                if (value == true)
                {
                    // Rotate is gated by the "RedEyes" feature, the same grouping
                    // ResetMaximumAvailableModulesEnabled uses when it shows or hides Rotate
                    // together with RedEyes.
                    if (IsModuleLicensed("RedEyes"))
                    {
                        JobViewModel.RotateIsEnabled = value;
                        OnPropertyChanged("IsRotateEnabled");
                        RotateExpanded = MainVM.SettingsViewModel.AutoExpandModules || RotateExpanded;
                    }
                    else if (!suppressLicenseOverview)
                    {
                        ShowLicenseOverview();
                    }
                }
                else
                {
                    JobViewModel.RotateIsEnabled = value;
                    OnPropertyChanged("IsRotateEnabled");
                    RotateExpanded = !MainVM.SettingsViewModel.AutoExpandModules && RotateExpanded;
                }
            }
        }

        public bool IsNegativeEnabled
        {
            get
            {
                return JobViewModel.NegativeIsEnabled;
            }
            set
            {
                if (value == true)
                {
                    // Negative is gated by the "Optimize" feature, matching how
                    // ResetMaximumAvailableModulesEnabled shows or hides it with Optimize.
                    // Enabling also sets InvertNegativeIsEnabled, while the getter reads only
                    // NegativeIsEnabled.
                    if (IsModuleLicensed("Optimize"))
                    {
                        JobViewModel.InvertNegativeIsEnabled = value;
                        JobViewModel.NegativeIsEnabled = value;
                        OnPropertyChanged("IsNegativeEnabled");
                        NegativeExpanded = MainVM.SettingsViewModel.AutoExpandModules || NegativeExpanded;
                    }
                    else if (!suppressLicenseOverview)
                    {
                        ShowLicenseOverview();
                    }
                }
                else
                {
                    JobViewModel.InvertNegativeIsEnabled = value;
                    JobViewModel.NegativeIsEnabled = value;
                    OnPropertyChanged("IsNegativeEnabled");
                    NegativeExpanded = !MainVM.SettingsViewModel.AutoExpandModules && NegativeExpanded;
                }
            }
        }

        public bool IsTiltShiftEnabled
        {
            get
            {
                return JobViewModel.TiltShiftIsEnabled;
            }
            set
            {
                if (value == true)
                {
                    if (IsModuleLicensed("TiltShift"))
                    {
                        JobViewModel.TiltShiftIsEnabled = value;
                        OnPropertyChanged("IsTiltShiftEnabled");
                        TiltShiftExpanded = MainVM.SettingsViewModel.AutoExpandModules || TiltShiftExpanded;
                    }
                    else if (!suppressLicenseOverview)
                    {
                        ShowLicenseOverview();
                    }
                }
                else
                {
                    JobViewModel.TiltShiftIsEnabled = value;
                    // Switching tilt-shift off also clears TiltShiftIsTechnicalEnabled, and
                    // ToString lists tilt-shift only when both flags are true; enabling does not
                    // set that second flag.
                    JobViewModel.TiltShiftIsTechnicalEnabled = false;
                    OnPropertyChanged("IsTiltShiftEnabled");
                    TiltShiftExpanded = !MainVM.SettingsViewModel.AutoExpandModules && TiltShiftExpanded;
                }
            }
        }

        /// <summary>
        /// The four effect modules (black-and-white, analog, distortion, borders) keep their flags
        /// on the main view model rather than on the job, and all four are gated by the
        /// "BlackWhite" feature.
        /// </summary>
        public bool IsBlackWhiteEffectsEnabled
        {
            get
            {
                return MainVM.IsBlackWhiteEffectsEnabled;
            }
            set
            {
                if (value == true)
                {
                    if (IsModuleLicensed("BlackWhite"))
                    {
                        MainVM.IsBlackWhiteEffectsEnabled = value;
                        OnPropertyChanged("IsBlackWhiteEffectsEnabled");
                        BlackWhiteEffectsExpanded = MainVM.SettingsViewModel.AutoExpandModules || BlackWhiteEffectsExpanded;
                    }
                    else if (!suppressLicenseOverview)
                    {
                        ShowLicenseOverview();
                    }
                }
                else
                {
                    MainVM.IsBlackWhiteEffectsEnabled = value;
                    OnPropertyChanged("IsBlackWhiteEffectsEnabled");
                    BlackWhiteEffectsExpanded = !MainVM.SettingsViewModel.AutoExpandModules && BlackWhiteEffectsExpanded;
                }
            }
        }

        public bool IsAnalogEffectsEnabled
        {
            get
            {
                return MainVM.IsAnalogEffectsEnabled;
            }
            set
            {
                if (value == true)
                {
                    if (IsModuleLicensed("BlackWhite"))
                    {
                        MainVM.IsAnalogEffectsEnabled = value;
                        OnPropertyChanged("IsAnalogEffectsEnabled");
                        AnalogEffectsExpanded = MainVM.SettingsViewModel.AutoExpandModules || AnalogEffectsExpanded;
                    }
                    else if (!suppressLicenseOverview)
                    {
                        ShowLicenseOverview();
                    }
                }
                else
                {
                    MainVM.IsAnalogEffectsEnabled = value;
                    OnPropertyChanged("IsAnalogEffectsEnabled");
                    AnalogEffectsExpanded = !MainVM.SettingsViewModel.AutoExpandModules && AnalogEffectsExpanded;
                }
            }
        }

        public bool IsDistortionEnabled
        {
            get
            {
                return MainVM.IsDistortionEffectsEnabled;
            }
            set
            {
                if (value == true)
                {
                    if (IsModuleLicensed("BlackWhite"))
                    {
                        MainVM.IsDistortionEffectsEnabled = value;
                        OnPropertyChanged("IsDistortionEnabled");
                        DistortionExpanded = MainVM.SettingsViewModel.AutoExpandModules || DistortionExpanded;
                    }
                    else if (!suppressLicenseOverview)
                    {
                        ShowLicenseOverview();
                    }
                }
                else
                {
                    MainVM.IsDistortionEffectsEnabled = value;
                    OnPropertyChanged("IsDistortionEnabled");
                    DistortionExpanded = !MainVM.SettingsViewModel.AutoExpandModules && DistortionExpanded;
                }
            }
        }

        public bool IsBordersEnabled
        {
            get
            {
                return MainVM.IsBorderEffectsEnabled;
            }
            set
            {
                if (value == true)
                {
                    if (IsModuleLicensed("BlackWhite"))
                    {
                        MainVM.IsBorderEffectsEnabled = value;
                        OnPropertyChanged("IsBordersEnabled");
                        BordersExpanded = MainVM.SettingsViewModel.AutoExpandModules || BordersExpanded;
                    }
                    else if (!suppressLicenseOverview)
                    {
                        ShowLicenseOverview();
                    }
                }
                else
                {
                    MainVM.IsBorderEffectsEnabled = value;
                    OnPropertyChanged("IsBordersEnabled");
                    BordersExpanded = !MainVM.SettingsViewModel.AutoExpandModules && BordersExpanded;
                }
            }
        }

        /// <summary>
        /// Batch mode lives only in this field and, unlike the modules, ignores trial runs: only
        /// the "BatchModus" feature itself allows switching it on. It is neither restored in
        /// Initialize nor saved on closing.
        /// </summary>
        bool isBatchModusEnabled;
        public bool IsBatchModusEnabled
        {
            get
            {
                return isBatchModusEnabled;
            }
            set
            {
                if (value == true)
                {
                    if (applicationAssembly.IsFeatureAvailable("BatchModus"))
                    {
                        isBatchModusEnabled = value;
                        OnPropertyChanged("IsBatchModusEnabled");
                    }
                    else if (!suppressLicenseOverview)
                    {
                        ShowLicenseOverview();
                    }
                }
                else
                {
                    isBatchModusEnabled = value;
                    OnPropertyChanged("IsBatchModusEnabled");
                }
            }
        }

        /// <summary>
        /// Bound summary text. The getter rebuilds it through ToString on each read; the setter
        /// ignores its value and only raises a change so bindings read it again.
        /// </summary>
        public string EffectsString
        {
            get { return ToString(); }
            set { OnPropertyChanged("EffectsString"); }
        }

        /// <summary>
        /// Looks up a key through the shared TranslationManager and turns the returned object into
        /// text with ToString.
        /// </summary>
        private string Translate(string toTranslate)
        {
            return TranslationManager.Instance.Translate(toTranslate).ToString();
        }

        /// <summary>
        /// Reads module states from two settings strings split on
        /// MainViewModel.PhotoMizerSettingsSeperator. Positions 0 to 10 follow the order Optimize,
        /// RedEyes, Repair, Resize, Rotate, Negative, TiltShift, BlackWhite, Analog, Distortion,
        /// Borders, and OnMainWindowClosing must write them in the same order.
        /// </summary>
        private void Initialize()
        {
            // This local hides the field of the same name; it stays false when the twelfth entry
            // is missing or cannot be parsed.
            bool outputFormatExpanded = false;

            // RemoveEmptyEntries drops blank items, so a blank setting yields fewer than 11 items
            // and the fixed indexes below throw IndexOutOfRangeException; a non-boolean entry
            // makes bool.Parse throw FormatException.
            string[] settingsArr = Properties.Settings.Default.SettingsModulesExpanded.Split(
                 new string[] { MainViewModel.PhotoMizerSettingsSeperator },
                 StringSplitOptions.RemoveEmptyEntries);

            /*
            * Initializing Modules Settings
            */
            OptimizeExpanded = bool.Parse(settingsArr[0].ToString());
            RedEyesExpanded = bool.Parse(settingsArr[1].ToString());
            RepairExpanded = bool.Parse(settingsArr[2].ToString());
            ResizeExpanded = bool.Parse(settingsArr[3].ToString());
            RotateExpanded = bool.Parse(settingsArr[4].ToString());
            NegativeExpanded = bool.Parse(settingsArr[5].ToString());
            TiltShiftExpanded = bool.Parse(settingsArr[6].ToString());
            BlackWhiteEffectsExpanded = bool.Parse(settingsArr[7].ToString());
            AnalogEffectsExpanded = bool.Parse(settingsArr[8].ToString());
            DistortionExpanded = bool.Parse(settingsArr[9].ToString());
            BordersExpanded = bool.Parse(settingsArr[10].ToString());

            // The output-format flag is optional: with exactly 11 entries it is false, and
            // TryParse leaves it false on bad text instead of throwing.
            if (settingsArr.Length > 11)
            {
                bool.TryParse(settingsArr[11].ToString(), out outputFormatExpanded);
            }
            OutputFormatExpanded = outputFormatExpanded;

            // Enabled states are restored only when CountProgramRuns is above zero; otherwise
            // every module keeps the defaults of the job and main view models.
            if (Properties.Settings.Default.CountProgramRuns > 0)
            {
                string[] enabledSettingsArr = Properties.Settings.Default.SettingsModulesEnabled.Split(
                     new string[] { MainViewModel.PhotoMizerSettingsSeperator },
                     StringSplitOptions.RemoveEmptyEntries);

                // These go through the public setters, so each saved true value is checked against
                // the licence again. It may request the licence overview and may open the panel
                // when AutoExpandModules is set; a module whose licence and trial runs are gone
                // stays off.
                IsOptimizeEnabled = bool.Parse(enabledSettingsArr[0].ToString());
                IsRedEyesEnabled = bool.Parse(enabledSettingsArr[1].ToString());
                IsRepairEnabled = bool.Parse(enabledSettingsArr[2].ToString());
                IsResizeEnabled = bool.Parse(enabledSettingsArr[3].ToString());
                IsRotateEnabled = bool.Parse(enabledSettingsArr[4].ToString());
                IsNegativeEnabled = bool.Parse(enabledSettingsArr[5].ToString());
                IsTiltShiftEnabled = bool.Parse(enabledSettingsArr[6].ToString());
                IsBlackWhiteEffectsEnabled = bool.Parse(enabledSettingsArr[7].ToString());
                IsAnalogEffectsEnabled = bool.Parse(enabledSettingsArr[8].ToString());
                IsDistortionEnabled = bool.Parse(enabledSettingsArr[9].ToString());
                IsBordersEnabled = bool.Parse(enabledSettingsArr[10].ToString());
            }
        }

        /// <summary>
        /// Builds the two state strings in the order Initialize reads them and stores them in the
        /// application settings.
        /// </summary>
        private void OnMainWindowClosing(object sender, CancelEventArgs e)
        {
            // Twelve entries: the eleven module panels plus OutputFormatExpanded last, which is
            // why Initialize treats index 11 as optional. bool.ToString gives "True" or "False",
            // which bool.Parse reads back.
            string expandedString = OptimizeExpanded.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + RedEyesExpanded.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + RepairExpanded.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + ResizeExpanded.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + RotateExpanded.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + NegativeExpanded.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + TiltShiftExpanded.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + BlackWhiteEffectsExpanded.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + AnalogEffectsExpanded.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + DistortionExpanded.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + BordersExpanded.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + OutputFormatExpanded.ToString();

            // Eleven entries, with no output-format or batch-mode flag.
            string enabledString = IsOptimizeEnabled.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + IsRedEyesEnabled.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + IsRepairEnabled.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + IsResizeEnabled.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + IsRotateEnabled.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + IsNegativeEnabled.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + IsTiltShiftEnabled.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + IsBlackWhiteEffectsEnabled.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + IsAnalogEffectsEnabled.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + IsDistortionEnabled.ToString() + MainViewModel.PhotoMizerSettingsSeperator
            + IsBordersEnabled.ToString();

            /*
            * Save Module Expanded States
            */
            Properties.Settings.Default.SettingsModulesExpanded = expandedString;

            /*
            * Save Module Enabled States
            */
            Properties.Settings.Default.SettingsModulesEnabled = enabledString;
            // Without Save, the assigned values would stay in memory only and be lost when the
            // process ends.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// A settings change ends in an EffectsString notification on this object. The handler is
        /// detached and re-attached around the refresh in the same way as the own-change handler.
        /// </summary>
        private void OnSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MainVM.SettingsViewModel.PropertyChanged -= new PropertyChangedEventHandler(OnSettingsPropertyChanged);
            RefreshEffectsString();
            MainVM.SettingsViewModel.PropertyChanged += new PropertyChangedEventHandler(OnSettingsPropertyChanged);
        }

        /// <summary>
        /// Same as the settings handler, for changes on the job view model.
        /// </summary>
        private void OnJobPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            JobViewModel.PropertyChanged -= new PropertyChangedEventHandler(OnJobPropertyChanged);
            RefreshEffectsString();
            JobViewModel.PropertyChanged += new PropertyChangedEventHandler(OnJobPropertyChanged);
        }

        private void OnOwnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // RefreshEffectsString raises PropertyChanged on this object, so without detaching
            // first this handler would be invoked again by its own notification and recurse
            // without end. Removing a freshly created delegate works because delegates with the
            // same target and method compare equal; re-adding puts the handler at the end of the
            // invocation list.
            PropertyChanged -= new PropertyChangedEventHandler(OnOwnPropertyChanged);
            RefreshEffectsString();
            PropertyChanged += new PropertyChangedEventHandler(OnOwnPropertyChanged);
        }

        /// <summary>
        /// Raises only the EffectsString notification; bindings then call the getter, which runs
        /// ToString again.
        /// </summary>
        public void RefreshEffectsString()
        {
            OnPropertyChanged("EffectsString");
        }

        /// <summary>
        /// Shows only the modules that are licensed or still have trial runs left and disables the others.
        /// </summary>
        [Conditional("SHOW_ONLY_LICENSED_MODULES")]
        public void ResetMaximumAvailableModulesEnabled()
        {
            // Licence groups: "Optimize" covers Optimize and Negative, "RedEyes" covers RedEyes
            // and Rotate, and "BlackWhite" covers the four effect modules, the same features their
            // setters check. An unavailable group is hidden and switched off through the setters,
            // which also collapses its panels when AutoExpandModules is on.
            if (IsModuleLicensed("Optimize"))
            {
                OptimizeVisibility = Visibility.Visible;
                NegativeVisibility = Visibility.Visible;
            }
            else
            {
                OptimizeVisibility = Visibility.Collapsed;
                NegativeVisibility = Visibility.Collapsed;
                IsOptimizeEnabled = false;
                IsNegativeEnabled = false;
            }

            if (IsModuleLicensed("RedEyes"))
            {
                RedEyesVisibility = Visibility.Visible;
                RotateVisibility = Visibility.Visible;
            }
            else
            {
                RedEyesVisibility = Visibility.Collapsed;
                RotateVisibility = Visibility.Collapsed;
                IsRedEyesEnabled = false;
                IsRotateEnabled = false;
            }

            if (IsModuleLicensed("Repair"))
            {
                RepairVisibility = Visibility.Visible;
            }
            else
            {
                RepairVisibility = Visibility.Collapsed;
                IsRepairEnabled = false;
            }

            if (IsModuleLicensed("Resize"))
            {
                ResizeVisibility = Visibility.Visible;
            }
            else
            {
                ResizeVisibility = Visibility.Collapsed;
                IsResizeEnabled = false;
            }

            if (IsModuleLicensed("TiltShift"))
            {
                TiltShiftVisibility = Visibility.Visible;
            }
            else
            {
                TiltShiftVisibility = Visibility.Collapsed;
                IsTiltShiftEnabled = false;
            }

            if (IsModuleLicensed("BlackWhite"))
            {
                BlackWhiteEffectsVisibility = Visibility.Visible;
                AnalogEffectsVisibility = Visibility.Visible;
                DistortionVisibility = Visibility.Visible;
                BordersVisibility = Visibility.Visible;
            }
            else
            {
                BlackWhiteEffectsVisibility = Visibility.Collapsed;
                AnalogEffectsVisibility = Visibility.Collapsed;
                DistortionVisibility = Visibility.Collapsed;
                BordersVisibility = Visibility.Collapsed;
                IsBlackWhiteEffectsEnabled = false;
                IsAnalogEffectsEnabled = false;
                IsDistortionEnabled = false;
                IsBordersEnabled = false;
            }
        }

        /// <summary>
        /// Sets all twelve panel flags, including OutputFormatExpanded; each assignment raises its
        /// own notification and so its own EffectsString refresh.
        /// </summary>
        public void CollapseAllModules()
        {
            AnalogEffectsExpanded = false;
            BlackWhiteEffectsExpanded = false;
            BordersExpanded = false;
            RedEyesExpanded = false;
            OptimizeExpanded = false;
            RepairExpanded = false;
            ResizeExpanded = false;
            RotateExpanded = false;
            NegativeExpanded = false;
            TiltShiftExpanded = false;
            DistortionExpanded = false;
            OutputFormatExpanded = false;
        }

        /// <summary>
        /// Same set of twelve flags as CollapseAllModules, all set to true.
        /// </summary>
        public void ExpandAllModules()
        {
            AnalogEffectsExpanded = true;
            BlackWhiteEffectsExpanded = true;
            BordersExpanded = true;
            RedEyesExpanded = true;
            OptimizeExpanded = true;
            RepairExpanded = true;
            ResizeExpanded = true;
            RotateExpanded = true;
            NegativeExpanded = true;
            TiltShiftExpanded = true;
            DistortionExpanded = true;
            OutputFormatExpanded = true;
        }

        /// <summary>
        /// Opens exactly the panels whose module is on and closes the rest; OutputFormatExpanded is
        /// not touched. Example: with only Resize on, ResizeExpanded becomes true and the other ten
        /// become false.
        /// </summary>
        public void ExpandEnabledModules()
        {
            AnalogEffectsExpanded = IsAnalogEffectsEnabled;
            BlackWhiteEffectsExpanded = IsBlackWhiteEffectsEnabled;
            BordersExpanded = IsBordersEnabled;
            RedEyesExpanded = IsRedEyesEnabled;
            OptimizeExpanded = IsOptimizeEnabled;
            RepairExpanded = IsRepairEnabled;
            ResizeExpanded = IsResizeEnabled;
            RotateExpanded = IsRotateEnabled;
            NegativeExpanded = IsNegativeEnabled;
            TiltShiftExpanded = IsTiltShiftEnabled;
            DistortionExpanded = IsDistortionEnabled;
        }

        /// <summary>
        /// Goes through the setters, so no licence check applies and each module's side effects
        /// run, such as clearing ArtefactsIsEnabled for Repair and TiltShiftIsTechnicalEnabled for
        /// tilt-shift.
        /// </summary>
        public void DisableAllModules()
        {
            IsAnalogEffectsEnabled = false;
            IsBlackWhiteEffectsEnabled = false;
            IsBordersEnabled = false;
            IsDistortionEnabled = false;
            IsNegativeEnabled = false;
            IsOptimizeEnabled = false;
            IsRedEyesEnabled = false;
            IsRepairEnabled = false;
            IsResizeEnabled = false;
            IsRotateEnabled = false;
            IsTiltShiftEnabled = false;
        }

        /// <summary>
        /// Builds every module's text first, whether the module is on or not, then appends the
        /// enabled ones in fixed order with ", " between them and always ends with the output
        /// format. Example: with only Rotate on at 90 and an output format entry "PNG", the result
        /// is "Rotate (Angle: 90°), OutputFormat: PNG", with translated labels in place of the
        /// keys.
        /// </summary>
        public override string ToString()
        {
            // Intensity shows "Automatic" when auto-optimize is on, otherwise OptimizeValue with a
            // percent sign; colour works the same way, and HDR is appended only when it is on.
            // Example: auto off, OptimizeValue 40, auto colour on and HDR off give "Optimize
            // (Intensity: 40%, Color: AutomaticColor)" before translation.
            string optimizeString = string.Concat(new string[]
            {
                Translate("Optimize"), " (",
                Translate("Intensity"), ": ",
                JobViewModel.AutoOptimizeIsEnabled ? Translate("Automatic") : JobViewModel.OptimizeValue.ToString() + "%",
                ", ",
                Translate("Color"), ": ",
                JobViewModel.AutoColorIsEnabled ? Translate("AutomaticColor") : JobViewModel.ColorValue.ToString() + "%",
                JobViewModel.HDRIsEnabled ? ", " + Translate("HDR") : "",
                ")"
            });

            string redEyesString = string.Concat(new string[]
            {
                Translate("RedEyes"), " (",
                Translate("Intensity"), ": ", JobViewModel.RedEyesIntensity.ToString(), ", ",
                Translate("BorderWidth"), ": ", JobViewModel.RedEyesBorderWidth.ToString(), " px)"
            });

            string repairString = string.Concat(new string[]
            {
                Translate("Repair"), " (",
                Translate("Artefacts"), ": ", JobViewModel.ArtefactsValue.ToString(), ", ",
                Translate("Blending"), ": ", JobViewModel.ArtefactsBlendingIntensity.ToString(), ")"
            });

            // Indexes 0 to 6 map to the keys Interpolation0 to Interpolation6, and any other index
            // leaves the text empty. With interpolation switched off, the InterpolationOff key is
            // used.
            string interpolationString = "";
            if (MainVM.InterpolationIsEnabled)
            {
                switch (MainVM.SelectedInterpolation)
                {
                    case 0:
                        interpolationString = Translate("Interpolation0");
                        break;
                    case 1:
                        interpolationString = Translate("Interpolation1");
                        break;
                    case 2:
                        interpolationString = Translate("Interpolation2");
                        break;
                    case 3:
                        interpolationString = Translate("Interpolation3");
                        break;
                    case 4:
                        interpolationString = Translate("Interpolation4");
                        break;
                    case 5:
                        interpolationString = Translate("Interpolation5");
                        break;
                    case 6:
                        interpolationString = Translate("Interpolation6");
                        break;
                }
            }
            else
            {
                interpolationString = Translate("InterpolationOff");
            }

            // Resize type 0 means percent, written with no space ("50%"); any other type means
            // pixels ("800 px"). Height and width come as ready-made strings from the main view
            // model.
            string resizeUnit = MainVM.SelectedResizeType == 0 ? "%" : " px";
            string resizeString = string.Concat(new string[]
            {
                Translate("Resize"), " (",
                Translate("Height"), ": ", MainVM.ResizeHeightString, resizeUnit, ", ",
                Translate("Width"), ": ", MainVM.ResizeWidthString, resizeUnit, ", ",
                Translate("Interpolation"), ": ", interpolationString, ")"
            });

            string rotateString = string.Concat(new string[]
            {
                Translate("Rotate"), " (",
                Translate("Angle"), ": ", JobViewModel.RotateValue.ToString(), "°)"
            });

            string negativeString = Translate("Negative");

            string tiltShiftString = string.Concat(new string[]
            {
                Translate("TiltShift"), " (",
                Translate("BlurRadius"), ": ", JobViewModel.TiltShiftBlurRadius.ToString(), ", ",
                Translate("BorderSize"), ": ", JobViewModel.TiltShiftBorderSize.ToString(), " px)"
            });

            // Each effect shows the chosen effect's name, or the translated "None" when nothing is
            // selected; distortion also adds its intensity in percent.
            string blackWhiteString = Translate("BlackWhite") + ": "
                + (MainVM.SelectedBlackWhiteEffect != null ? MainVM.SelectedBlackWhiteEffect.Effect.EffectName : Translate("None"));

            string analogString = Translate("Analog") + ": "
                + (MainVM.SelectedAnalogEffect != null ? MainVM.SelectedAnalogEffect.Effect.EffectName : Translate("None"));

            string distortionString = Translate("Distortion") + ": "
                + (MainVM.SelectedDistortionEffect != null
                    ? MainVM.SelectedDistortionEffect.Effect.EffectName + " (" + JobViewModel.DistortionEffectIntensity.ToString() + "%)"
                    : Translate("None"));

            string bordersString = Translate("Borders") + ": "
                + (MainVM.SelectedBorderEffect != null ? MainVM.SelectedBorderEffect.Effect.EffectName : Translate("None"));

            // The selected index must lie within OutputFormats or the lookup throws. Formats whose
            // text starts with "JPG" also get the quality percentage.
            string outputFormat = MainVM.SettingsViewModel.OutputFormats[MainVM.SettingsViewModel.SelectedOutputFormatIndex];
            string outputFormatString = Translate("OutputFormat") + ": " + outputFormat;
            if (outputFormat.StartsWith("JPG"))
            {
                outputFormatString = outputFormatString + " (" + MainVM.SettingsViewModel.SelectedQuality.ToString() + "%)";
            }

            // Each append adds ", " only when text is already present, so the first enabled module
            // gets no leading separator.
            string effects = "";

            if (IsOptimizeEnabled)
            {
                effects += optimizeString;
            }
            // Red-eye appears only when it is on and RedEyesValues holds at least one entry.
            if (IsRedEyesEnabled && JobViewModel.RedEyesValues.Count > 0)
            {
                effects += effects.Length > 0 ? ", " : "";
                effects += redEyesString;
            }
            if (IsRepairEnabled)
            {
                effects += effects.Length > 0 ? ", " : "";
                effects += repairString;
            }
            if (IsResizeEnabled)
            {
                effects += effects.Length > 0 ? ", " : "";
                effects += resizeString;
            }
            if (IsRotateEnabled)
            {
                effects += effects.Length > 0 ? ", " : "";
                effects += rotateString;
            }
            if (IsNegativeEnabled)
            {
                effects += effects.Length > 0 ? ", " : "";
                effects += negativeString;
            }
            // Tilt-shift appears only when its technical flag is also on, and the disable path in
            // IsTiltShiftEnabled clears that flag.
            if (IsTiltShiftEnabled && JobViewModel.TiltShiftIsTechnicalEnabled)
            {
                effects += effects.Length > 0 ? ", " : "";
                effects += tiltShiftString;
            }
            if (IsBlackWhiteEffectsEnabled)
            {
                effects += effects.Length > 0 ? ", " : "";
                effects += blackWhiteString;
            }
            if (IsAnalogEffectsEnabled)
            {
                effects += effects.Length > 0 ? ", " : "";
                effects += analogString;
            }
            if (IsDistortionEnabled)
            {
                effects += effects.Length > 0 ? ", " : "";
                effects += distortionString;
            }
            if (IsBordersEnabled)
            {
                effects += effects.Length > 0 ? ", " : "";
                effects += bordersString;
            }

            // The output format is always appended, so the result is never empty; with no module
            // enabled it is just the output format text.
            effects += effects.Length > 0 ? ", " : "";
            effects += outputFormatString;

            return effects;
        }

        /// <summary>
        /// Does nothing unless a main window exists, is visible and the licence source is set;
        /// module setters call this when an unlicensed module is switched on.
        /// </summary>
        public void ShowLicenseOverview()
        {
            if (Application.Current.MainWindow == null)
                return;

            if (Application.Current.MainWindow.IsVisible)
            {
                if (applicationAssembly == null)
                    return;

                applicationAssembly.ShowLicenseOverview(null);
            }
        }
    }
}
