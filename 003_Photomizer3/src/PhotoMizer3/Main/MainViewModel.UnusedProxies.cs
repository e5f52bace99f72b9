/*
 * Gathers one-line static wrappers, most of which cast an untyped target, and often an untyped
 * value, to a concrete view-model, settings, window or registration type. Each wrapper then reads
 * a property, writes a property, subscribes to an event or calls one method on that object. The
 * wrappers keep no state, so callers decide the order in which images, job values, module flags
 * and settings are written. Where a target is cast, a target of the wrong runtime type throws
 * InvalidCastException, and a null target throws NullReferenceException once a member is touched.
 * NoInlining keeps every wrapper as its own call frame.
 */
using System;
using System.Runtime.CompilerServices;
using Ralbevel.ApplicationAssembly;
using Ralbevel.Localization;
using Ralbevel.Registration.RegSys4.RegSys4;
using PhotoMizer3.Images;
using IP2ViewModel;
using PhotoMizer3.View;
using PhotoMizer3.ViewModel;
using PhotoMizer3.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;

#pragma warning disable
namespace PhotoMizer3.Main
{
    internal partial class MainViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Casts value to the nested parameter type of one ImagesViewModel method and forwards it.
        /// ApplySetting2 through ApplySetting14 follow the same shape with other methods and types.
        /// A value of the wrong runtime type throws at the cast, before the method runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting1(object target, object value)
        {
            ((ImagesViewModel)target).BODKHDACMHIPGFNJCCHDPFCKDAFCJGPKOPID((ImagesViewModel.BJGDHIMFAMNIOEAGPKBMGCCDMPFMFPPBEGAD)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting2(object target, object value)
        {
            ((ImagesViewModel)target).FGHDKKHGEOPJFEPDPLCGJFNJEOPHOIANOAOM((ImagesViewModel.NPLPHPLFMEDAFIOFPAFECPOOEJKCBNJLDOBL)value);
        }
        /// <summary>
        /// ApplySetting3 and ApplySetting8 accept the same nested type but call different methods.
        /// Swapping the two changes which ImagesViewModel method receives the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting3(object target, object value)
        {
            ((ImagesViewModel)target).JEOACOLFPNOFGNNIAIHALFEDANBHMBHJPEKJ((ImagesViewModel.DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting4(object target, object value)
        {
            ((ImagesViewModel)target).PGFGAMKHIPMNKFHDPEKIGKPIDIFNGOELIIOL((ImagesViewModel.BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting5(object target, object value)
        {
            ((ImagesViewModel)target).BFIBCCABEMABBKPDLLPNAEDOOLGEGALMJJOB((ImagesViewModel.EKNMFMEFJBPOJOPCGAKCGKLMNEDEHJKMKBKA)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting6(object target, object value)
        {
            ((ImagesViewModel)target).KIEDFCHGDHFLCAMMFNEFIDLOIFOLADDPHDCF((ImagesViewModel.PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting7(object target, object value)
        {
            ((ImagesViewModel)target).DNIJOFLEIPAIDJIEAAPKOCFLCPADKLHHMPOD((ImagesViewModel.MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting8(object target, object value)
        {
            ((ImagesViewModel)target).OOICEFKJBEGDHIHNMCAMPEFCBDDPFLGKAGJJ((ImagesViewModel.DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM)value);
        }
        /// <summary>
        /// ApplySetting9 and ApplySetting11 share a parameter type but call different methods, so
        /// the right one must be chosen by name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting9(object target, object value)
        {
            ((ImagesViewModel)target).EIJGMNNIIPPDCKCCHCIJPGJBALNECBOBGADA((ImagesViewModel.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting10(object target, object value)
        {
            ((ImagesViewModel)target).KPBJBGFLOABHMOJNEMAOIKGMLMANEJGBNOHC((ImagesViewModel.IOLNEJIMCAPPEKCNIKLKGCCDAFILABPEBMBH)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting11(object target, object value)
        {
            ((ImagesViewModel)target).CBKBHBBMJCDJEDFBBKLHNBKAPKNAHJEAEIPI((ImagesViewModel.DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting12(object target, object value)
        {
            ((ImagesViewModel)target).CHNAKFEPDLJPHEMNLGGFPJLFGNBBHLOMJHMJ((ImagesViewModel.NGOBMMGNDNOIBGCNACJCJDKNEGNJIJMANEPM)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting13(object target, object value)
        {
            ((ImagesViewModel)target).FOOFEIONFMCGGKBHKGMEDDCHIBPIJAOFPMGJ((ImagesViewModel.PMEDEHADHNNJMLGCFKEAKBEGAGPIMLACALCH)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySetting14(object target, object value)
        {
            ((ImagesViewModel)target).OECCHJINGKJBJCGHDHDFBOFCIFKHLOAOFJJK((ImagesViewModel.KIEBFHHJOEALKGEPGLHCLPKMLOAKMLLNHPGE)value);
        }
        /// <summary>
        /// The ConvertJobViewModel setters from here on write straight to job properties and add no
        /// check of their own. Whatever range a property accepts is the only limit on the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetResizeInterpolation(object target, IP2ViewModel.IP2INTERPOLATIONS value)
        {
            ((ConvertJobViewModel)target).ResizeInterpolation = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetResizeParams(object target, IP2ViewModel.IP2RESIZEPARAMS value)
        {
            ((ConvertJobViewModel)target).ResizeParams = value;
        }
        /// <summary>
        /// Height and width scale are written by separate wrappers, and nothing here updates both
        /// at once. A caller that changes the scale must call both and keep them in step itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetResizeScaleHeight(object target, double value)
        {
            ((ConvertJobViewModel)target).ResizeScaleHeight = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetResizeScaleWidth(object target, double value)
        {
            ((ConvertJobViewModel)target).ResizeScaleWidth = value;
        }
        /// <summary>
        /// Artefacts value and blending intensity are independent ints set by separate calls.
        /// Setting one leaves the other as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetArtefactsValue(object target, int value)
        {
            ((ConvertJobViewModel)target).ArtefactsValue = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetArtefactsBlendingIntensity(object target, int value)
        {
            ((ConvertJobViewModel)target).ArtefactsBlendingIntensity = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColorValue(object target, int value)
        {
            ((ConvertJobViewModel)target).ColorValue = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOptimizeValue(object target, int value)
        {
            ((ConvertJobViewModel)target).OptimizeValue = value;
        }
        /// <summary>
        /// Unlike the module-flag property setters further down, this routes the bool through a
        /// method call on ModulesViewModel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyModulesToggle(object target, bool value)
        {
            ((ModulesViewModel)target).ICFMEHOKJJOLIEECNAPDNKJLALLLMJCJJEIP(value);
        }
        /// <summary>
        /// A null value passes the EffectViewModel cast and is assigned as is, because casting null
        /// to a reference type succeeds. An object of any other type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEffect(object target, object value)
        {
            ((BeforeImageObject)target).Effect = (EffectViewModel)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageFilePath(object target, object value)
        {
            ((BeforeImageObject)target).ImageFilePath = (string)value;
        }
        /// <summary>
        /// Returns the path that SetImageFilePath writes, typed as object, so callers cast it back
        /// to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetImageFilePath(object target)
        {
            return ((BeforeImageObject)target).ImageFilePath;
        }
        /// <summary>
        /// value must be a BitmapImage or null. A WriteableBitmap throws at this cast even though
        /// both are image sources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImage(object target, object value)
        {
            ((BeforeImageObject)target).Image = (BitmapImage)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetEffectCount(object target)
        {
            // Any collection deriving from Collection<EffectViewModel>, such as
            // ObservableCollection<EffectViewModel>, passes this cast, and an empty one yields 0.
            // A List<EffectViewModel> throws InvalidCastException because it does not derive from
            // Collection<T>.
            return ((Collection<EffectViewModel>)target).Count;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetResizeScaleHeight(object target)
        {
            // Reads the same property that SetResizeScaleHeight writes, so it reports whatever the
            // job now holds.
            return ((ConvertJobViewModel)target).ResizeScaleHeight;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTranslationManager()
        {
            // Needs no target: it returns the shared TranslationManager.Instance, which
            // AddLanguageChangedHandler and Translate expect as their target.
            return TranslationManager.Instance;
        }
        /// <summary>
        /// value must be exactly an EventHandler. A delegate of another type with the same
        /// signature still throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddLanguageChangedHandler(object target, object value)
        {
            ((TranslationManager)target).LanguageChanged += (EventHandler)value;
        }
        /// <summary>
        /// Runs one parameterless SettingsViewModel method. Nothing is passed in or returned, so
        /// the caller gets no result back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplySettingsAction(object target)
        {
            ((SettingsViewModel)target).LIPPFCEDFBPABJLNJKCJJLHIIBMBHELHGIJN();
        }
        /// <summary>
        /// Returns a constant true as a method call; ReturnFalse below does the same for false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnTrue()
        {
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnFalse()
        {
            return false;
        }
        /// <summary>
        /// In WPF, an owned window is minimized and closed with its owner and stays above it.
        /// Passing the target itself as owner throws, while a null value clears the ownership.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOwner(object target, object value)
        {
            ((Window)target).Owner = (Window)value;
        }
        /// <summary>
        /// Input and output directories are separate writes to Settings. Nothing in these wrappers
        /// saves Settings, so persisting them is up to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDefaultInputDir(object target, object value)
        {
            ((Settings)target).DefaultInputDir = (string)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDefaultOutputDir(object target, object value)
        {
            ((Settings)target).DefaultOutputDir = (string)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEffectsString(object target)
        {
            return ((ModulesViewModel)target).EffectsString;
        }
        /// <summary>
        /// A null value passes the string cast, so this can set EffectsString to null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEffectsString(object target, object value)
        {
            ((ModulesViewModel)target).EffectsString = (string)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Translate(object target, object value)
        {
            // The key is cast, not converted. A non-string key throws InvalidCastException rather
            // than being turned into text with ToString.
            return ((TranslationManager)target).Translate((string)value);
        }
        /// <summary>
        /// Subscribes value to Window.Closed, which WPF raises after the window has closed. value
        /// must be an EventHandler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddClosedHandler(object target, object value)
        {
            ((Window)target).Closed += (EventHandler)value;
        }
        /// <summary>
        /// Show opens the window modelessly and returns at once, unlike ShowDialog. Code after this
        /// call runs while the message window is still open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowMessageWindow(object target)
        {
            ((MessageWindow)target).Show();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ApplicationState GetRegistrationAppState(object target)
        {
            // Returns the registration state from EMApplicationAssembly unchanged. Nothing is
            // cached here, so every call queries the assembly again.
            return ((EMApplicationAssembly)target).GetRegistrationAppState();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSettingsDefaultPreset(object target)
        {
            // Returns the default preset typed as object, so callers must cast it back to the
            // property's type.
            return ((Settings)target).SettingsDefaultPreset;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringsDiffer(object target, object value)
        {
            // Uses the string != operator, which compares contents ordinally and accepts null. Two
            // nulls give false, null against "" gives true, and "a" against "A" gives true. Either
            // argument that is not a string throws at its cast.
            return ((string)target) != (string)value;
        }
        /// <summary>
        /// The module flag on ModulesViewModel and the matching job flag on ConvertJobViewModel,
        /// set by SetOptimizeIsEnabled, are written by different wrappers. Calling one does not
        /// update the other, so keeping them aligned takes both calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModulesOptimizeEnabled(object target, bool value)
        {
            ((ModulesViewModel)target).IsOptimizeEnabled = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOptimizeIsEnabled(object target, bool value)
        {
            ((ConvertJobViewModel)target).OptimizeIsEnabled = value;
        }
        /// <summary>
        /// Auto color and auto optimize are independent job flags, each written by its own wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoColorIsEnabled(object target, bool value)
        {
            ((ConvertJobViewModel)target).AutoColorIsEnabled = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoOptimizeIsEnabled(object target, bool value)
        {
            ((ConvertJobViewModel)target).AutoOptimizeIsEnabled = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetSettingsEditMode(object target)
        {
            return ((Settings)target).SettingsEditMode;
        }
        /// <summary>
        /// In WPF, a SelectedIndex of -1 clears the selection; other values index into the
        /// control's Items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSelectedIndex(object target, int value)
        {
            ((Selector)target).SelectedIndex = value;
        }
        /// <summary>
        /// A null value passes the ImageViewModel cast and is stored as Current.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCurrent(object target, object value)
        {
            ((ICMJMPMJOMNDCFODGLBBEOOOLNPMHOKDKMKK)target).Current = (ImageViewModel)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedImageViewModel(object target)
        {
            // With GetThumbnail and SetCurrentThumbnail, a caller can copy the selected image's
            // thumbnail into CurrentThumbnail. If this returns null, passing that result to
            // GetThumbnail throws NullReferenceException.
            return ((ConvertViewModel)target).SelectedIP2ImageViewModel;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetThumbnail(object target)
        {
            return ((ImageViewModel)target).Thumbnail;
        }
        /// <summary>
        /// value must be a WriteableBitmap or null. A BitmapImage thumbnail throws
        /// InvalidCastException here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCurrentThumbnail(object target, object value)
        {
            ((ConvertViewModel)target).CurrentThumbnail = (WriteableBitmap)value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCountExecutedPhotoJobs(object target)
        {
            // Reading and writing the counter are separate calls, so an increment is a read, add
            // and write. For example, read 4, then SetCountExecutedPhotoJobs with 5. Nothing here
            // makes that sequence atomic.
            return ((SettingsViewModel)target).CountExecutedPhotoJobs;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCountExecutedPhotoJobs(object target, int value)
        {
            ((SettingsViewModel)target).CountExecutedPhotoJobs = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetFeatureRunsAvailable(object target, object value)
        {
            // Looks up the available runs for the feature named by value. A non-string value
            // throws at the cast before the assembly is queried.
            return ((EMApplicationAssembly)target).GetFeatureRunsAvailable((string)value);
        }
        /// <summary>
        /// Each getter from here through GetIsBordersEnabled reads one ModulesViewModel flag, one
        /// call per module.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsRedEyesEnabled(object target)
        {
            return ((ModulesViewModel)target).IsRedEyesEnabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsRotateEnabled(object target)
        {
            return ((ModulesViewModel)target).IsRotateEnabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsOptimizeEnabled(object target)
        {
            return ((ModulesViewModel)target).IsOptimizeEnabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsNegativeEnabled(object target)
        {
            return ((ModulesViewModel)target).IsNegativeEnabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsRepairEnabled(object target)
        {
            return ((ModulesViewModel)target).IsRepairEnabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsResizeEnabled(object target)
        {
            return ((ModulesViewModel)target).IsResizeEnabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsTiltShiftEnabled(object target)
        {
            return ((ModulesViewModel)target).IsTiltShiftEnabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsBlackWhiteEffectsEnabled(object target)
        {
            return ((ModulesViewModel)target).IsBlackWhiteEffectsEnabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsAnalogEffectsEnabled(object target)
        {
            return ((ModulesViewModel)target).IsAnalogEffectsEnabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsDistortionEnabled(object target)
        {
            return ((ModulesViewModel)target).IsDistortionEnabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetIsBordersEnabled(object target)
        {
            return ((ModulesViewModel)target).IsBordersEnabled;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int DecrementFeatureRuns(object target, object value, int count)
        {
            // Passes the feature name and count through unchanged and returns the assembly's int
            // result. count is not checked here, so zero or negative values reach
            // DecrementFeatureRuns as given.
            return ((EMApplicationAssembly)target).DecrementFeatureRuns((string)value, count);
        }
        /// <summary>
        /// Because the target is cast to the base type, any view model deriving from
        /// NotifyPropertyChangedBase is accepted. The property name is passed as is, without
        /// checking that such a property exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaisePropertyChanged(object target, object value)
        {
            ((NotifyPropertyChangedBase)target).OnPropertyChanged((string)value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCutIsEnabled(object target, bool value)
        {
            ((ConvertJobViewModel)target).CutIsEnabled = value;
        }
        /// <summary>
        /// Tilt-shift state is spread across three wrappers: the module flag here, then the job's
        /// TiltShiftIsEnabled and TiltShiftIsTechnicalEnabled below. Each must be set separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModulesTiltShiftEnabled(object target, bool value)
        {
            ((ModulesViewModel)target).IsTiltShiftEnabled = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTiltShiftIsEnabled(object target, bool value)
        {
            ((ConvertJobViewModel)target).TiltShiftIsEnabled = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTiltShiftIsTechnicalEnabled(object target, bool value)
        {
            ((ConvertJobViewModel)target).TiltShiftIsTechnicalEnabled = value;
        }
        /// <summary>
        /// The red-eyes module flag is separate from the job's RedEyesIsEnabled and
        /// RedEyesUndoIsEnabled. Each is written only by its own wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetModulesRedEyesEnabled(object target, bool value)
        {
            ((ModulesViewModel)target).IsRedEyesEnabled = value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRedEyesIsEnabled(object target, bool value)
        {
            ((ConvertJobViewModel)target).RedEyesIsEnabled = value;
        }
        /// <summary>
        /// ICollection&lt;T&gt;.Clear removes every item. On a read-only implementation such as an
        /// array, it throws NotSupportedException instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearItems(object target)
        {
            ((ICollection<ConvertJobViewModel.MCGGEFBKAHECNHLLIBPBJMPDOMAPFBGEMPJM>)target).Clear();
        }
        /// <summary>
        /// Setting the undo flag leaves RedEyesIsEnabled as it was, because nothing here links the
        /// two properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRedEyesUndoIsEnabled(object target, bool value)
        {
            ((ConvertJobViewModel)target).RedEyesUndoIsEnabled = value;
        }
    }
}
