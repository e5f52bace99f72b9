/*
 * This code-behind runs a WPF panel of image-processing modules. A routed resize-apply command is
 * enabled only while the resize height box and every control inside it are free of validation
 * errors, and running it hands off to the main view model's command. The button handlers either
 * put whichever window is showing into tilt-shift or red-eye editing, or undo those edits on the
 * convert job and refresh its preview. On load the sliders take their values from the convert job,
 * and the focused element is saved when the control is disabled and restored when it is enabled
 * again.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PhotoMizer3.ViewModel;

namespace PhotoMizer3.View
{
    public partial class ModulesView : UserControl
    {
        public static readonly DependencyProperty ResizeApplyCommandProperty;
        public static readonly DependencyProperty IsTransparentProperty;
        public static readonly DependencyProperty IsVerticalScrollbarInvisibleProperty;
        /// <summary>
        /// Element that had focus inside this control when it was last disabled or when the grid's
        /// Focusable changed. Null means there is nothing to restore.
        /// </summary>
        private IInputElement lastFocusedElement;

        public RoutedCommand ResizeApplyCommand
        {
            get
            {
                return (RoutedCommand)GetValue(ResizeApplyCommandProperty);
            }
            set
            {
                SetValue(ResizeApplyCommandProperty, value);
            }
        }

        public ModulesView()
        {
            // The command is created and bound before InitializeComponent, so it already exists
            // when the XAML is loaded.
            ResizeApplyCommand = new RoutedCommand();
            CommandBindings.Add(new CommandBinding(ResizeApplyCommand, ResizeApplyExecuted, ResizeApplyCanExecute));
            InitializeComponent();
        }

        private void ResizeApplyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // With a null sender, CanExecute keeps its default of false.
            if (sender != null)
                e.CanExecute = IsValid(textBoxResizeHeight);
        }

        private bool IsValid(DependencyObject element)
        {
            // Checks the whole logical tree below the element, at any depth. An element with no
            // children and no error counts as valid, because All is true on an empty sequence.
            // Children that are not DependencyObjects, such as plain strings, are skipped.
            return !Validation.GetHasError(element) && LogicalTreeHelper.GetChildren(element).OfType<DependencyObject>().All(IsValid);
        }

        private void ResizeApplyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A null DataContext ends the handler without running the command.
            ModulesViewModel viewModel = (ModulesViewModel)DataContext;
            if (viewModel == null)
                return;
            // The sender, which is the element holding the binding, is passed on as the command
            // parameter.
            viewModel.MainVM.ResizeApplyCommand.Execute(sender);
        }

        public bool IsTransparent
        {
            get
            {
                return (bool)GetValue(IsTransparentProperty);
            }
            set
            {
                SetValue(IsTransparentProperty, value);
            }
        }

        public bool IsVerticalScrollbarInvisible
        {
            get
            {
                return (bool)GetValue(IsVerticalScrollbarInvisibleProperty);
            }
            set
            {
                SetValue(IsVerticalScrollbarInvisibleProperty, value);
            }
        }

        private void TiltShiftEditButton_Click(object sender, RoutedEventArgs e)
        {
            ModulesViewModel viewModel = (ModulesViewModel)DataContext;
            // With no image selected, there is nothing to edit.
            if (viewModel.MainVM.ImagesViewModel.CurrentImage == null)
                return;
            MainWindow mainWindow = (MainWindow)Application.Current.MainWindow;
            // A main window that is not visible means fullscreen mode, so the fullscreen window's
            // context view gets the editor. Otherwise the convert view's context view does.
            if (mainWindow.Visibility != Visibility.Visible)
                mainWindow.fullscreenWindow.ImageContextView.EnableTiltShift();
            else
                mainWindow.ConvertView.ImageContextView.EnableTiltShift();
        }

        private void ModuleView_Loaded(object sender, RoutedEventArgs e)
        {
            ModulesViewModel viewModel = (ModulesViewModel)DataContext;
            if (viewModel == null)
                return;
            var convertJob = viewModel.MainVM.ConvertJobViewModel;
            // Runs every time Loaded fires, so the sliders are reset to the job's current values.
            // The explicit casts convert to the double type that Slider.Value needs.
            tiltShiftBlurRadiusSlider.Value = convertJob.TiltShiftBlurRadius;
            tiltShiftBorderSizeSlider.Value = convertJob.TiltShiftBorderSize;
            enhanceQualitySlider.Value = (double)convertJob.OptimizeValue;
            colorQualitySlider.Value = (double)convertJob.ColorValue;
            deblockQualitySlider.Value = (double)convertJob.ArtefactsValue;
            deblockBlendIntensitySlider.Value = (double)convertJob.ArtefactsBlendingIntensity;
            distortionStrengthSlider.Value = convertJob.DistortionEffectIntensity;
        }

        private void btnEditRedEye_Click(object sender, RoutedEventArgs e)
        {
            ModulesViewModel viewModel = (ModulesViewModel)DataContext;
            if (viewModel.MainVM.ImagesViewModel.CurrentImage == null)
                return;
            MainWindow mainWindow = (MainWindow)Application.Current.MainWindow;
            if (mainWindow.Visibility != Visibility.Visible)
                mainWindow.fullscreenWindow.ImageContextView.EnableRedEyes();
            else
                mainWindow.ConvertView.ImageContextView.EnableRedEyes();
        }

        private void btnEditRedEyeUndo_Click(object sender, RoutedEventArgs e)
        {
            ModulesViewModel viewModel = (ModulesViewModel)DataContext;
            if (viewModel.MainVM.ImagesViewModel.CurrentImage == null)
                return;
            var convertJob = viewModel.MainVM.ConvertJobViewModel;
            // An empty red-eye list leaves nothing to undo.
            if (convertJob.RedEyesValues.Count <= 0)
                return;
            // Removes the most recently added entry. For example, with 3 entries index 2 is
            // removed, 2 remain and undo stays enabled; with 1 entry none remain and undo is
            // turned off.
            convertJob.RedEyesValues.RemoveAt(convertJob.RedEyesValues.Count - 1);
            convertJob.UpdatePreview();
            convertJob.RedEyesUndoIsEnabled = convertJob.RedEyesValues.Count != 0;
        }

        private void btnTiltShiftUndo_Click(object sender, RoutedEventArgs e)
        {
            ModulesViewModel viewModel = (ModulesViewModel)DataContext;
            if (viewModel.MainVM.ImagesViewModel.CurrentImage == null)
                return;
            var convertJob = viewModel.MainVM.ConvertJobViewModel;
            // Tilt-shift undo has one level: it switches the effect off entirely. Both flags are
            // cleared before UpdatePreview so the preview shows the image without tilt-shift.
            if (!convertJob.TiltShiftIsTechnicalEnabled)
                return;
            convertJob.TiltShiftUndoIsEnabled = false;
            convertJob.TiltShiftIsTechnicalEnabled = false;
            convertJob.UpdatePreview();
        }

        /// <summary>
        /// The four menu items collapse all modules, expand all, expand only the enabled ones, and
        /// disable all, in that order.
        /// </summary>
        private void FirstMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ModulesViewModel viewModel = (ModulesViewModel)DataContext;
            viewModel.CollapseAllModules();
        }

        private void SecondMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ModulesViewModel viewModel = (ModulesViewModel)DataContext;
            viewModel.ExpandAllModules();
        }

        private void ThirdMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ModulesViewModel viewModel = (ModulesViewModel)DataContext;
            viewModel.ExpandEnabledModules();
        }

        private void FourthMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ModulesViewModel viewModel = (ModulesViewModel)DataContext;
            viewModel.DisableAllModules();
        }

        private void Grid_FocusableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Saves the element that currently has focus within this control's focus scope.
            lastFocusedElement = FocusManager.GetFocusedElement(this);
        }

        private void ModuleView_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                // If nothing was saved, focus is left as it is.
                if (lastFocusedElement != null)
                {
                    // Keyboard focus first moves to this control, then the saved element is made
                    // the scope's focused element, and finally it gets keyboard focus.
                    Keyboard.Focus(this);
                    FocusManager.SetFocusedElement(this, lastFocusedElement);
                    Keyboard.Focus(lastFocusedElement);
                }
            }
            else
            {
                // Disabling saves the current focus so that enabling can restore it.
                lastFocusedElement = FocusManager.GetFocusedElement(this);
            }
        }

        static ModulesView()
        {
            // The command property has no change callback. Both bool properties default to false.
            ResizeApplyCommandProperty = DependencyProperty.Register(nameof(ResizeApplyCommand), typeof(RoutedCommand), typeof(ModulesView), new UIPropertyMetadata((PropertyChangedCallback)null));
            IsTransparentProperty = DependencyProperty.Register(nameof(IsTransparent), typeof(bool), typeof(ModulesView), new PropertyMetadata(false));
            IsVerticalScrollbarInvisibleProperty = DependencyProperty.Register(nameof(IsVerticalScrollbarInvisible), typeof(bool), typeof(ModulesView), new PropertyMetadata(false));
        }
    }
}
