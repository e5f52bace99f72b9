/*
 * Static one-line accessors of MainViewModel, each taking its target as object, casting it to one
 * concrete view model, settings, profile or library type, and then reading a member, writing a
 * member or calling one method. No state is kept here: every value lives in the object passed in.
 * The caller must pass an instance of the exact cast type, or the cast throws
 * InvalidCastException. One group reads values from ProfileLoader and its nested element types.
 * Another writes values into ConvertJobViewModel, ModulesViewModel and SettingsViewModel. A third
 * exposes ImagesViewModel commands as object, which ExecuteCommand and CanExecuteCommand drive
 * through ICommand.
 */
namespace PhotoMizer3.Main {
    using System;
    using System.Runtime.CompilerServices;
    using Photomizer3.Common;
    using Photomizer;
    using Photomizer3.ViewModels;
    using Photomizer3.View;
    
    
    internal partial class MainViewModel : NotifyPropertyChangedBase {
                
        /// <summary>
        /// NoInlining tells the JIT to keep each of these accessors as its own call. Here the
        /// target must be a ConvertViewModel, and the flag is written straight through, so whatever
        /// the IsProcessing setter does runs inside this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConvertIsProcessing(object e, bool i) {
            ((global::PhotoMizer3.ViewModel.ConvertViewModel)(e)).IsProcessing = i;
        }
                
        /// <summary>
        /// Runs UpdatePreview on a ConvertJobViewModel and returns nothing. A ConvertViewModel
        /// passed here throws InvalidCastException, because the two types are cast separately
        /// throughout this set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CallEffectSettingsMethod(object e) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).UpdatePreview();
        }
        
        /// <summary>
        /// TiltShiftIsTechnicalEnabled and CutIsEnabled are read-only views of two
        /// ConvertJobViewModel flags, and this set has no matching setters for them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetTiltShiftIsTechnicalEnabled(object e) {
            return ((PhotoMizer3.Images.ConvertJobViewModel)e).TiltShiftIsTechnicalEnabled;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetCutIsEnabled(object e) {
            return ((PhotoMizer3.Images.ConvertJobViewModel)e).CutIsEnabled;
        }
        
        /// <summary>
        /// The command comes back typed as object. To run it, it has to go through ExecuteCommand
        /// or CanExecuteCommand below, which cast to ICommand.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectionChangedCommand(object e) {
            return ((global::PhotoMizer3.ViewModel.ConvertViewModel)(e)).SelectionChangedCommand;
        }
        
        /// <summary>
        /// CurrentImage is returned as object. GetMetaHeight and GetMetaWidth cast their argument
        /// to ImageViewModel, so the current image works with them only if it is of that type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentImage(object e) {
            return ((PhotoMizer3.Images.ImagesViewModel)e).CurrentImage;
        }
        
        /// <summary>
        /// Casts the target to ICommand and calls Execute with i as the parameter, which may be
        /// null. Whether a null parameter is accepted is up to the command. This accessor does not
        /// consult CanExecute, so that check is a separate call to CanExecuteCommand.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExecuteCommand(object e, object i) {
            ((global::System.Windows.Input.ICommand)(e)).Execute(i);
        }
        
        /// <summary>
        /// Writes SettingsEditMode on the Settings instance passed in. This accessor only sets the
        /// value and makes no call that saves settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSettingsEditMode(object e, bool value) {
            ((global::PhotoMizer3.Properties.Settings)e).SettingsEditMode = value;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProductCopyright(object e) {
            return ((Ralbevel.ApplicationUtils.AppHelper)e).ProductCopyright;
        }
        
        /// <summary>
        /// String.Concat with three object arguments turns each into text with ToString and treats
        /// null as empty. So ConcatThree("a", null, 5) yields "a5", a string handed back as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThree(object e, object i, object o) {
            return System.String.Concat(e, i, o);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetImagesViewModel(object e) {
            return ((global::PhotoMizer3.ViewModel.ConvertViewModel)(e)).ImagesViewModel;
        }
        
        /// <summary>
        /// MetaHeight and MetaWidth are returned as object, so the caller must cast back to the
        /// property's own type to use the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMetaHeight(object e) {
            return ((PhotoMizer3.Images.ImageViewModel)e).MetaHeight;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMetaWidth(object e) {
            return ((PhotoMizer3.Images.ImageViewModel)e).MetaWidth;
        }
        
        /// <summary>
        /// IsVisible is read from two different types, ConvertViewModel here and SettingsViewModel
        /// next. Each accessor accepts only its own type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetConvertIsVisible(object e) {
            return ((global::PhotoMizer3.ViewModel.ConvertViewModel)(e)).IsVisible;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetSettingsIsVisible(object e) {
            return ((global::PhotoMizer3.ViewModel.SettingsViewModel)(e)).IsVisible;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentLanguage(object e) {
            return ((Ralbevel.Localization.TranslationManager)e).CurrentLanguage;
        }
        
        /// <summary>
        /// Expects a CultureInfo and returns its NumberFormatInfo, which holds that culture's
        /// decimal and group separators.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNumberFormat(object e) {
            return ((global::System.Globalization.CultureInfo)e).NumberFormat;
        }
        
        /// <summary>
        /// Int32.Parse uses the current culture and accepts surrounding white space and a sign, so
        /// " -42 " gives -42. Null throws ArgumentNullException, "4.5" or "" throws
        /// FormatException, and "3000000000" throws OverflowException. A non-string fails earlier,
        /// at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ParseInt(object e) {
            return global::System.Int32.Parse((string)e);
        }
        
        /// <summary>
        /// Convert.ToInt32(double) rounds to the nearest integer, with ties going to the even
        /// neighbour. So 2.5 gives 2, 3.5 gives 4 and -1.5 gives -2. NaN or values outside the
        /// Int32 range throw OverflowException rather than wrapping.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ToInt32(double e) {
            return System.Convert.ToInt32(e);
        }
        
        /// <summary>
        /// The ConvertJobViewModel effect flags are set one property at a time. Choosing the effect
        /// itself is a separate Selected… setter, so switching an effect on and picking it are two
        /// calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBordersIsEnabled(object e, bool i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).BordersIsEnabled = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsDistortionEffectEnabled(object e, bool i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).IsDistortionEffectEnabled = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEffect(object e) {
            return ((BeforeImageObject)e).Effect;
        }
        
        /// <summary>
        /// The second argument is cast to EffectViewModel, so any object of another type throws
        /// InvalidCastException before the property is touched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedBorder(object e, object i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).SelectedBorder = ((EffectViewModel)i);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedDistortionEffect(object e, object i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).SelectedDistortionEffect = ((EffectViewModel)i);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsAnalogEffectEnabled(object e, bool i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).IsAnalogEffectEnabled = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsBlackWhiteEffectEnabled(object e, bool i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).IsBlackWhiteEffectEnabled = i;
        }
        
        /// <summary>
        /// InvertNegativeIsEnabled and NegativeIsEnabled each have a getter and a setter here. The
        /// two are separate properties, and nothing in these accessors keeps them consistent with
        /// each other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetInvertNegativeIsEnabled(object e) {
            return ((PhotoMizer3.Images.ConvertJobViewModel)e).InvertNegativeIsEnabled;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetNegativeIsEnabled(object e) {
            return ((PhotoMizer3.Images.ConvertJobViewModel)e).NegativeIsEnabled;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetInvertNegativeIsEnabled(object e, bool i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).InvertNegativeIsEnabled = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNegativeIsEnabled(object e, bool i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).NegativeIsEnabled = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedAnalogEffect(object e, object i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).SelectedAnalogEffect = ((EffectViewModel)i);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedBlackWhiteEffect(object e, object i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).SelectedBlackWhiteEffect = ((EffectViewModel)i);
        }
        
        /// <summary>
        /// Returns true for null, for "" and for text made only of white space such as "  ". That
        /// makes it the null-tolerant counterpart to GetStringLength. A non-string target still
        /// throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrWhiteSpace(object e) {
            return global::System.String.IsNullOrWhiteSpace((string)e);
        }
        
        /// <summary>
        /// ProfileLoader.Instance is read anew on each call, and the object it returns is what
        /// LoadProfile expects as its first argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetProfileLoader() {
            return PhotoMizer3.Utils.ProfileLoader.Instance;
        }
        
        /// <summary>
        /// The second argument is cast to string and handed to ProfileLoader.LoadProfile, whose
        /// result is returned unchanged as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LoadProfile(object e, object i) {
            return ((global::PhotoMizer3.Utils.ProfileLoader)e).LoadProfile((string)i);
        }
        
        /// <summary>
        /// Uses the Type equality operator, so two null Types compare equal and a Type never equals
        /// null. A derived type is not equal to its base, which makes this an exact-type test, not
        /// an is-check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool TypesEqual(System.Type e, System.Type i) {
            return e == i;
        }
        
        /// <summary>
        /// Each getter from here on casts to one specific nested ProfileLoader type, so passing an
        /// element of a different nested type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetProfileElementEnabled(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.PROFILE_ELEMENT)e).Enabled;
        }
        
        /// <summary>
        /// OPTIMIZE yields two doubles, OptimizeValue and ColorValue, and three flags, HDR,
        /// AutoColor and AutoOptimize. Of these, only HDR has a matching setter here:
        /// SetHdrIsEnabled on ConvertJobViewModel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetOptimizeValue(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.OPTIMIZE)e).OptimizeValue;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetColorValue(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.OPTIMIZE)e).ColorValue;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetOptimizeHdr(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.OPTIMIZE)e).HDR;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHdrIsEnabled(object e, bool i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).HDRIsEnabled = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAutoColor(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.OPTIMIZE)e).AutoColor;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetAutoOptimize(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.OPTIMIZE)e).AutoOptimize;
        }
        
        /// <summary>
        /// Strength is a double and SetRedEyesIntensity takes a double, so the value passes across
        /// without conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRedEyesStrength(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.RED_EYES)e).Strength;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRedEyesIntensity(object e, double i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).RedEyesIntensity = i;
        }
        
        /// <summary>
        /// ModulesViewModel holds the per-module switches: rotate, repair, resize, negative, both
        /// effect groups, distortion, borders and batch. The detailed values go to
        /// ConvertJobViewModel, so enabling a module and giving it values are writes to two
        /// different objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsRotateEnabled(object e, bool i) {
            ((global::PhotoMizer3.ViewModel.ModulesViewModel)e).IsRotateEnabled = i;
        }
        
        /// <summary>
        /// Angle is a double, but RotateValue takes an int, so an explicit conversion such as
        /// ToInt32 is needed. With ties to even, 90.5 becomes 90 and 91.5 becomes 92.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetRotateAngle(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.ROTATE)e).Angle;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRotateValue(object e, int i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).RotateValue = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsRepairEnabled(object e, bool i) {
            ((global::PhotoMizer3.ViewModel.ModulesViewModel)e).IsRepairEnabled = i;
        }
        
        /// <summary>
        /// ArtefactsValue and ArtefactsBlendingIntensity are both readable here, but no setter in
        /// this set takes a repair value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetArtefactsValue(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.REPAIR)e).ArtefactsValue;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetArtefactsBlendingIntensity(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.REPAIR)e).ArtefactsBlendingIntensity;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsResizeEnabled(object e, bool i) {
            ((global::PhotoMizer3.ViewModel.ModulesViewModel)e).IsResizeEnabled = i;
        }
        
        /// <summary>
        /// RESIZE yields InterpolationType and Type as int, Width and Height as double, and
        /// KeepProportions and Interpolation as flags. The only resize setters here are
        /// IsResizeEnabled on ModulesViewModel and ResizeTechnicalIsEnabled on ConvertJobViewModel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetInterpolationType(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.RESIZE)e).InterpolationType;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetKeepProportions(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.RESIZE)e).KeepProportions;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetInterpolation(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.RESIZE)e).Interpolation;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetResizeType(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.RESIZE)e).Type;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetResizeWidth(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.RESIZE)e).Width;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetResizeHeight(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.RESIZE)e).Height;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsNegativeEnabled(object e, bool i) {
            ((global::PhotoMizer3.ViewModel.ModulesViewModel)e).IsNegativeEnabled = i;
        }
        
        /// <summary>
        /// Blur and Decline are ints, while TiltShiftBlurRadius and TiltShiftBorderSize take
        /// doubles. Int-to-double widening is implicit and exact, so unlike the rotate angle no
        /// rounding step is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTiltShiftBlur(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.TILT_SHIFT)e).Blur;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTiltShiftBlurRadius(object e, double i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).TiltShiftBlurRadius = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetTiltShiftDecline(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.TILT_SHIFT)e).Decline;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTiltShiftBorderSize(object e, double i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).TiltShiftBorderSize = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsBlackWhiteEffectsEnabled(object e, bool i) {
            ((global::PhotoMizer3.ViewModel.ModulesViewModel)e).IsBlackWhiteEffectsEnabled = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBlackWhiteEffect(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.EFFECT_BLACKWHITE)e).Effect;
        }
        
        /// <summary>
        /// Casts to string and reads Length. A null string throws NullReferenceException and a
        /// non-string throws InvalidCastException, so IsNullOrWhiteSpace is the test that tolerates
        /// a missing value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object e) {
            return ((string)e).Length;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsAnalogEffectsEnabled(object e, bool i) {
            ((global::PhotoMizer3.ViewModel.ModulesViewModel)e).IsAnalogEffectsEnabled = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAnalogEffect(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.EFFECT_ANALOG)e).Effect;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsDistortionEnabled(object e, bool i) {
            ((global::PhotoMizer3.ViewModel.ModulesViewModel)e).IsDistortionEnabled = i;
        }
        
        /// <summary>
        /// Distortion comes back as object and Strength as double. Strength matches the double that
        /// SetDistortionEffectIntensity takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDistortion(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.DISTORTION)e).Distortion;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetDistortionStrength(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.DISTORTION)e).Strength;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDistortionEffectIntensity(object e, double i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).DistortionEffectIntensity = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsBordersEnabled(object e, bool i) {
            ((global::PhotoMizer3.ViewModel.ModulesViewModel)e).IsBordersEnabled = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBorder(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.BORDER)e).Border;
        }
        
        /// <summary>
        /// Format is an int and fits SelectedOutputFormatIndex directly. Quality is a double, but
        /// SelectedQuality is an int, so 85.5 becomes 86 after ToInt32, because 86 is the even
        /// neighbour.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetOutputFormat(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.OUTPUT_FORMAT)e).Format;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedOutputFormatIndex(object e, int i) {
            ((global::PhotoMizer3.ViewModel.SettingsViewModel)e).SelectedOutputFormatIndex = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetOutputQuality(object e) {
            return ((global::PhotoMizer3.Utils.ProfileLoader.OUTPUT_FORMAT)e).Quality;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedQuality(object e, int i) {
            ((global::PhotoMizer3.ViewModel.SettingsViewModel)e).SelectedQuality = i;
        }
        
        /// <summary>
        /// Reads Count of a List of PROFILE_ELEMENT. An empty list gives 0, and any other
        /// collection type fails the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetProfileElementCount(object e) {
            return ((global::System.Collections.Generic.List<PhotoMizer3.Utils.ProfileLoader.PROFILE_ELEMENT>)e).Count;
        }
        
        /// <summary>
        /// SelectedProfile takes a string, so the object argument is cast first. A non-string
        /// throws InvalidCastException before the setter runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedProfile(object e, object i) {
            ((SelectProfileViewModel)e).SelectedProfile = ((string)i);
        }
        
        /// <summary>
        /// SettingsSaveType is read and written as a raw int. These accessors check no range, so
        /// any int is stored as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSettingsSaveType(object e) {
            return ((global::PhotoMizer3.Properties.Settings)e).SettingsSaveType;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSettingsSaveType(object e, int value) {
            ((global::PhotoMizer3.Properties.Settings)e).SettingsSaveType = value;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSaveFileCommand(object e) {
            return ((PhotoMizer3.Images.ImagesViewModel)e).SaveFileCommand;
        }
        
        /// <summary>
        /// Asks the command whether it can run with parameter i and returns that answer without
        /// executing anything.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CanExecuteCommand(object e, object i) {
            return ((global::System.Windows.Input.ICommand)(e)).CanExecute(i);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSaveAsFileCommand(object e) {
            return ((PhotoMizer3.Images.ImagesViewModel)e).SaveAsFileCommand;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIsBatchModusEnabled(object e, bool i) {
            ((global::PhotoMizer3.ViewModel.ModulesViewModel)e).IsBatchModusEnabled = i;
        }
        
        /// <summary>
        /// Batch mode is the only ModulesViewModel switch with a getter here. The other module
        /// switches can only be written through these accessors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsBatchModusEnabled(object e) {
            return ((global::PhotoMizer3.ViewModel.ModulesViewModel)e).IsBatchModusEnabled;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSaveFilesCommand(object e) {
            return ((PhotoMizer3.Images.ImagesViewModel)e).SaveFilesCommand;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSaveAllFilesCommand(object e) {
            return ((PhotoMizer3.Images.ImagesViewModel)e).SaveAllFilesCommand;
        }
        
        /// <summary>
        /// Convert and settings visibility are flags on two separate view models. Nothing here
        /// hides one when the other is shown, so switching between them takes a call on each.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConvertIsVisible(object e, bool i) {
            ((global::PhotoMizer3.ViewModel.ConvertViewModel)(e)).IsVisible = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSettingsIsVisible(object e, bool i) {
            ((global::PhotoMizer3.ViewModel.SettingsViewModel)(e)).IsVisible = i;
        }
        
        /// <summary>
        /// IsMultiProcessing and AbortCommand are both read from ImagesViewModel, which the command
        /// getters above also require.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsMultiProcessing(object e) {
            return ((PhotoMizer3.Images.ImagesViewModel)e).IsMultiProcessing;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAbortCommand(object e) {
            return ((PhotoMizer3.Images.ImagesViewModel)e).AbortCommand;
        }
        
        /// <summary>
        /// Math.Abs on a double turns -3.5 into 3.5 and negative zero into positive zero, and
        /// leaves NaN as NaN. This double overload never throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Abs(double e) {
            return global::System.Math.Abs(e);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetResizeTechnicalIsEnabled(object e, bool i) {
            ((PhotoMizer3.Images.ConvertJobViewModel)e).ResizeTechnicalIsEnabled = i;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLoadFilesCommand(object e) {
            return ((PhotoMizer3.Images.ImagesViewModel)e).LoadFilesCommand;
        }
        
        /// <summary>
        /// An ObservableCollection of ImageViewModel also passes this cast, since it derives from
        /// Collection. An empty collection yields 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetImageCount(object e) {
            return ((global::System.Collections.ObjectModel.Collection<PhotoMizer3.Images.ImageViewModel>)e).Count;
        }
    }
}
