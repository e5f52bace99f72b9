using PhotoMizer3.ViewModel;
using PhotoMizer3.Utils;
using Ralbevel.Localization;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shell;


namespace PhotoMizer3.View {
    /// <summary>
    /// InputStringView
    /// </summary>
    public class InputStringView : System.Windows.Window, System.Windows.Markup.IComponentConnector {

        internal System.Windows.Controls.TextBlock txtFiles;
        internal System.Windows.Controls.TextBlock txtFilename;
        internal Ralbevel.Controls.FilenameTextBox ProfileName;
        internal System.Windows.Controls.Button btnApply;
        internal System.Windows.Controls.Button btnCancel;
        private bool _contentLoaded;

        public InputStringView() {
            InitializeComponent();
            this.Loaded += new System.Windows.RoutedEventHandler(this.InputStringView_Loaded);
        }
        
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            ((System.Windows.Application)(System.Windows.Application.Current)).MainWindow.Effect = new BlurEffect();
            ((System.Windows.Application)(System.Windows.Application.Current)).MainWindow.IsEnabled = false;
        }
        
        private void Window_Closed(object sender, EventArgs e) {
            ((System.Windows.Application)(System.Windows.Application.Current)).MainWindow.Effect = null;
            ((System.Windows.Application)(System.Windows.Application.Current)).MainWindow.IsEnabled = true;
        }
        
        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key == Key.Escape) {
                this.DialogResult = false;
            }
        }
        
        private void btnApply_Click(object sender, RoutedEventArgs e) {
            InputStringViewModel vm = ((InputStringViewModel)(this.DataContext));
            if (vm.InputStringName == null || vm.InputStringName.Length == 0) {
                e.Handled = true;
                return;
            }
            if (!PhotoMizer3.Utils.ProfileLoader.Instance.ProfileExists(vm.InputStringName)) {
                this.DialogResult = true;
                return;
            }
            MessageWindow messageWindow = new MessageWindow(TranslationManager.Instance.Translate("AlreadyExistMessage").ToString(), System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.None);
            messageWindow.Owner = this;
            bool? result = messageWindow.ShowDialog();
            bool confirmed;
            if ((result == true)) {
                confirmed = true;
            }
            else {
                confirmed = false;
            }
            if (confirmed) {
                this.DialogResult = true;
                return;
            }
            this.DialogResult = false;
            return;
        }
        
        private void btnCancel_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
            return;
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Photomizer3;component/view/inputstringview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\InputStringView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            ((InputStringView)(target)).Loaded += new System.Windows.RoutedEventHandler(this.Window_Loaded);
            ((InputStringView)(target)).Closed += new System.EventHandler(this.Window_Closed);
            ((InputStringView)(target)).PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.Window_PreviewKeyDown);
            return;
            case 2:
            this.txtFiles = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 3:
            this.txtFilename = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.ProfileName = ((Ralbevel.Controls.FilenameTextBox)(target));
            return;
            case 5:
            this.btnApply = ((System.Windows.Controls.Button)(target));

            #line 25 "..\..\..\View\InputStringView.xaml"
            this.btnApply.Click += new System.Windows.RoutedEventHandler(this.btnApply_Click);

            #line default
            #line hidden
            return;
            case 6:
            this.btnCancel = ((System.Windows.Controls.Button)(target));

            #line 26 "..\..\..\View\InputStringView.xaml"
            this.btnCancel.Click += new System.Windows.RoutedEventHandler(this.btnCancel_Click);

            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Delegate _CreateDelegate(global::System.Type delegateType, string handler) {
            return global::System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        private void InputStringView_Loaded(object sender, RoutedEventArgs e) {
            this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next)
            );
        }
    }
}
