/*
 * Exposes the main view model's conversion options to data binding: the resize type and
 * dimensions, interpolation, and the switches and selected items for the border, distortion,
 * analog, black-and-white, artistic, 3D and negative-invert effects. Most setters store the value
 * in a backing field and raise PropertyChanged by name so bound controls re-read it. The resize
 * properties are linked. Choosing a resize type rewrites both dimension strings. With aspect
 * locking on, editing one dimension recomputes the other from the current image's metadata. Most
 * effect switches and selections are also passed on to ConvertJobViewModel, which is the only
 * store for negative inversion.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Photomizer3.Common;
using Photomizer;
namespace PhotoMizer3.Main
{
    internal partial class MainViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Selected Resize Type
        /// </summary>
        public int SelectedResizeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            { 
                return selectedResizeType; 
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The field is stored first so that the dimension logic below, and the
                // ResizeHeightString and ResizeWidthString setters, already see the new type.
                selectedResizeType = value;

                // Type 0 sets both strings to "100". It writes the backing fields directly rather
                // than going through the public setters, so the aspect-ratio coupling in those
                // setters does not run. Both notifications are raised by hand.
                if (selectedResizeType == 0) // If Original Size
                {
                    resizeHeightString = 100.ToString();
                    resizeWidthString = 100.ToString();
                    this.OnPropertyChanged("ResizeHeightString");
                    this.OnPropertyChanged("ResizeWidthString");
                }
                else if (ConvertViewModel.ImagesViewModel.CurrentImage != null)
                {
                    // Any other type copies the current image's metadata height and width as the
                    // starting dimensions. If no image is current, both strings keep whatever they
                    // held before.
                    resizeHeightString = ConvertViewModel.ImagesViewModel.CurrentImage.MetaHeight.ToString();
                    resizeWidthString = ConvertViewModel.ImagesViewModel.CurrentImage.MetaWidth.ToString();
                    this.OnPropertyChanged("ResizeHeightString");
                    this.OnPropertyChanged("ResizeWidthString");
                }

                this.OnPropertyChanged("SelectedResizeType");
            }
        }

        /// <summary>
        /// Is Interpolation Enabled?
        /// </summary>
        public bool InterpolationIsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return interpolationIsEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only stores the flag and notifies the view. Nothing here passes it to the
                // convert job.
                interpolationIsEnabled = value;
                this.OnPropertyChanged("InterpolationIsEnabled");
            }
        }

        /// <summary>
        /// Selected Interpolation Algo
        /// </summary>
        public int SelectedInterpolation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selectedInterpolation; }
            // This setter raises no PropertyChanged, so a change made from code is not pushed to
            // bound controls. A change made through the binding is still stored.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { selectedInterpolation = value; }
        }

        /// <summary>
        /// Is Resize With Enabled?
        /// </summary>
        public bool IsResizeWithEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isResizeWithEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Acts as the aspect-ratio lock that the two dimension setters check. Turning it
                // on does not itself recompute either dimension. The coupling only applies to
                // later edits.
                isResizeWithEnabled = value;
                this.OnPropertyChanged("IsResizeWithEnabled");
            }
        }

        /// <summary>
        /// Is Visible?
        /// </summary>
        public bool IsVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { 
                // Returns true whenever all three child view models are set. Otherwise visibility
                // depends on ConvertViewModel being visible and SettingsViewModel being hidden.
                if ((this.ConvertViewModel != null) && (this.ConvertProgressViewModel != null) && (this.SettingsViewModel != null)) 
                    return true; 
                else if (!this.ConvertViewModel.IsVisible) 
                    return false; 
                return !this.SettingsViewModel.IsVisible; 
            }
            // The assigned value is ignored; assigning only raises the notification so bindings
            // re-evaluate the computed getter.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.OnPropertyChanged("IsVisible"); }
        }

        /// <summary>
        /// Resize Height as a string
        /// </summary>
        public string ResizeHeightString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return resizeHeightString; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // With the lock off, only the height is stored and the width is left as it was.
                if (this.IsResizeWithEnabled) // If resize maintains aspect ratio
                {
                    // Under type 0 the two dimensions are kept equal: the typed height text is
                    // copied unchanged into the width.
                    if (selectedResizeType == 0) // If Original Size
                    {
                        resizeWidthString = value;
                        this.OnPropertyChanged("ResizeWidthString");
                    }
                    else if (selectedResizeType == 1) // If Image Size is Custom
                    {
                        double val = 0;
                        // Parsing uses the invariant culture, so "250.5" is read with a dot as the
                        // decimal separator. If the text does not parse, val is 0 and the width is
                        // not touched.
                        double.TryParse(value, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out val);

                        // Zero, negative and unparseable input skip the recomputation, but the
                        // typed text is still stored as the height below.
                        if (val > 0)
                        {
                            // Width is derived as height × width ÷ height of the current image.
                            // For an 800×600 image, typing 300 gives 300 × 800 / 600 = 400. Typing
                            // 250 gives 333.33, which Convert.ToInt32 rounds to 333.
                            int other = Convert.ToInt32(val * Convert.ToInt32(ImagesViewModel.CurrentImage.MetaWidth.ToString()) / Convert.ToInt32(ImagesViewModel.CurrentImage.MetaHeight.ToString()));
                            resizeWidthString = other.ToString(CultureInfo.InvariantCulture.NumberFormat);
                            this.OnPropertyChanged("ResizeWidthString");
                        }
                    }
                }
                // The typed text is stored exactly as entered, even when it is not a valid number.
                // Only the derived width is normalized to an integer string.
                resizeHeightString = value;
                this.OnPropertyChanged("ResizeHeightString");
            }
        }
        /// <summary>
        /// Resize Width as a string
        /// </summary>
        public string ResizeWidthString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return resizeWidthString; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Mirror of ResizeHeightString with the roles swapped. With the lock off, only the
                // width changes.
                if (this.IsResizeWithEnabled) // If resize maintains aspect ratio
                {
                    if (selectedResizeType == 0) // If Original Size
                    {
                        // Under type 0 the typed width text is copied unchanged into the height.
                        resizeHeightString = value;
                        this.OnPropertyChanged("ResizeHeightString");
                    }
                    else if (selectedResizeType == 1) // If Image Size is Custom
                    {
                        double val1 = 0;
                        // Parsed with the invariant culture. If the text fails to parse, val1 is 0
                        // and the height is left alone.
                        double.TryParse(value, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out val1);

                        if (val1 > 0)
                        {
                            // Height is derived as width × height ÷ width of the current image.
                            // For an 800×600 image, typing 400 gives 400 × 600 / 800 = 300.
                            // Fractions are rounded by Convert.ToInt32.
                            int other = Convert.ToInt32(val1 * Convert.ToInt32(ImagesViewModel.CurrentImage.MetaHeight.ToString()) / Convert.ToInt32(ImagesViewModel.CurrentImage.MetaWidth.ToString()));
                            resizeHeightString = other.ToString(CultureInfo.InvariantCulture.NumberFormat);
                            this.OnPropertyChanged("ResizeHeightString");
                        }
                    }
                }
                // Written after the derived height, so the width notification is the last one
                // raised.
                resizeWidthString = value;
                this.OnPropertyChanged("ResizeWidthString");
            }
        }

        /// <summary>
        /// Are Border Effects Enabled?
        /// </summary>
        public bool IsBorderEffectsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isBorderEffectsEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isBorderEffectsEnabled = value;
                // Forwards the flag so the convert job and this view model hold the same border
                // setting.
                this.ConvertJobViewModel.BordersIsEnabled = value;

                this.OnPropertyChanged("IsBorderEffectsEnabled");
            }
        }
        /// <summary>
        /// Are Distortion Effects Enabled?
        /// </summary>
        public bool IsDistortionEffectsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDistortionEffectsEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isDistortionEffectsEnabled = value;
                // Keeps the convert job's distortion flag in step with this switch.
                this.ConvertJobViewModel.IsDistortionEffectEnabled = value;
                this.OnPropertyChanged("IsDistortionEffectsEnabled");
            }
        }

        /// <summary>
        /// Selected Border Effect
        /// </summary>
        public BeforeImageObject SelectedBorderEffect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The view reads the selection from the local field. Only the setter talks to
                // ConvertJobViewModel.
                return (BeforeImageObject)selectedBorderEffect;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                selectedBorderEffect = value;
                // The job receives the selected item's Effect, not the wrapper object. Clearing
                // the selection with null clears the job's border.
                this.ConvertJobViewModel.SelectedBorder = value != null ? value.Effect : null;
                this.OnPropertyChanged("SelectedBorderEffect");
            }
        }

        /// <summary>
        /// Border Effects
        /// </summary>
        public ObservableCollection<BeforeImageObject> BorderEffects
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return borderEffects;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Replacing the whole collection raises this notification. Adding or removing
                // items is reported by the ObservableCollection itself.
                borderEffects = value;
                this.OnPropertyChanged("BorderEffects");
            }
        }
        /// <summary>
        /// Selected Distortion Effect
        /// </summary>
        public BeforeImageObject SelectedDistortionEffect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (BeforeImageObject)selectedDistortionEffect;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                selectedDistortionEffect = value;
                // Passes the inner Effect to the job. A null selection clears the job's distortion
                // effect.
                this.ConvertJobViewModel.SelectedDistortionEffect = value != null ? value.Effect : null;
                this.OnPropertyChanged("SelectedDistortionEffect");
            }
        }

        /// <summary>
        /// Distortion Effects
        /// </summary>
        public ObservableCollection<BeforeImageObject> DistortionEffects
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return distortionEffects;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only a full replacement of the list notifies here. Item changes are reported by
                // the collection's own events.
                distortionEffects = value;
                this.OnPropertyChanged("DistortionEffects");
            }
        }
        /// <summary>
        /// Are Analog Effects Enabled?
        /// </summary>
        public bool IsAnalogEffectsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isAnalogEffectsEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isAnalogEffectsEnabled = value;
                // Keeps the convert job's analog flag in step with this switch.
                this.ConvertJobViewModel.IsAnalogEffectEnabled = value;
                this.OnPropertyChanged("IsAnalogEffectsEnabled");
            }
        }

        /// <summary>
        /// Are Black & White Effects Enabled?
        /// </summary>
        public bool IsBlackWhiteEffectsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isBlackWhiteEffectsEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isBlackWhiteEffectsEnabled = value;
                // Keeps the convert job's black-and-white flag in step with this switch.
                this.ConvertJobViewModel.IsBlackWhiteEffectEnabled = value;
                this.OnPropertyChanged("IsBlackWhiteEffectsEnabled");
            }
        }


        /// <summary>
        /// Are Artistic Effects Enabled?
        /// </summary>
        public bool IsArtisticEffectsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isArtisticEffectsEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Unlike the border, distortion, analog and black-and-white switches, this flag is
                // not passed to ConvertJobViewModel here. It lives only in this view model.
                isArtisticEffectsEnabled = value;
                this.OnPropertyChanged("IsArtisticEffectsEnabled");
            }
        }

        /// <summary>
        /// Are T3D Effects Enabled?
        /// </summary>
        public bool IsT3DEffectsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isT3DEffectsEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Like the artistic switch, this flag is kept only locally and is not forwarded to
                // the convert job here.
                isT3DEffectsEnabled = value;
                this.OnPropertyChanged("IsT3DEffectsEnabled");
            }
        }

        /// <summary>
        /// Are Negative Invert Effects Enabled?
        /// </summary>
        public bool IsNegativeInvertEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.ConvertJobViewModel.InvertNegativeIsEnabled !=
                this.ConvertJobViewModel.InvertNegativeIsEnabled)
                    this.ConvertJobViewModel.InvertNegativeIsEnabled =
                this.ConvertJobViewModel.InvertNegativeIsEnabled;

                // There is no backing field here; the value is read from ConvertJobViewModel each
                // time, so a change made on the job shows up here.
                return this.ConvertJobViewModel.InvertNegativeIsEnabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The value is written only to the convert job. The notification below is what
                // lets bindings on this property pick it up.
                this.ConvertJobViewModel.InvertNegativeIsEnabled = value;
                this.ConvertJobViewModel.InvertNegativeIsEnabled = value;

                this.OnPropertyChanged("IsNegativeInvertEnabled");
            }
        }

        /// <summary>
        /// Selected Analog Effect
        /// </summary>
        public BeforeImageObject SelectedAnalogEffect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the locally stored selection. The job only holds the unwrapped Effect.
                return (BeforeImageObject)selectedAnalogEffect;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                selectedAnalogEffect = value;
                // The job gets the selected item's Effect, or null when the selection is cleared.
                this.ConvertJobViewModel.SelectedAnalogEffect = value != null ? value.Effect : null;
                this.OnPropertyChanged("SelectedAnalogEffect");
            }
        }

        /// <summary>
        /// Analog Effects
        /// </summary>
        public ObservableCollection<BeforeImageObject> AnalogEffects
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return analogEffects;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Notifies only when the list itself is replaced. Edits to its items raise the
                // collection's own change events.
                analogEffects = value;
                this.OnPropertyChanged("AnalogEffects");
            }
        }
    }
}
