/*
 * A WPF dialog that shows a message under the product title, with an optional icon and a localized
 * header, and a set of buttons chosen by flags. One constructor takes a WPF owner window. The
 * other takes a native window handle: it runs the first constructor with no WPF owner, then
 * attaches the handle as owner. Ok, Yes and Apply set DialogResult to true, while No, Cancel and
 * close set it to false, which ends a ShowDialog call. Minimizing the dialog also minimizes its
 * WPF owner when one is set.
 */
using System.Windows;
using System.Windows.Media.Imaging;
using static Ralbevel.ApplicationAssembly.EMApplicationAssembly;
using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>
    ///     Interaction logic for EMMessageDialog.xaml
    /// </summary>
    public partial class EMMessageDialog : Window
    {
        /// <summary>
        /// Only the handle-based constructor assigns this, so it stays null for dialogs created
        /// with a Window owner.
        /// </summary>
        private System.Windows.Interop.WindowInteropHelper _helper;

        /// <summary>
        /// Owner may be null here, because the handle-based constructor passes null.
        /// </summary>
        public EMMessageDialog(Window owner, string message, EMMessageDialogButtons buttonflags, EMMessageBoxImage messageBoxImage)
        {
            InitializeComponent();
            this.Owner = owner;
            txtHeaderProduct.Text = AppHelper.Instance.ProductTitle;
            txtMessage.Text = message;

            // Each flag is tested on its own, so any combination of buttons can appear, including
            // none. For example, ButtonYes | ButtonNo shows only Yes and No.
            if (!buttonflags.HasFlag(EMMessageDialogButtons.ButtonYes))
            {
                btnYes.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                btnYes.Visibility = System.Windows.Visibility.Visible;
            }
            if (!buttonflags.HasFlag(EMMessageDialogButtons.ButtonNo))
            {
                btnNo.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                btnNo.Visibility = System.Windows.Visibility.Visible;
            }

            if (!buttonflags.HasFlag(EMMessageDialogButtons.ButtonOk))
            {
                btnOk.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                btnOk.Visibility = System.Windows.Visibility.Visible;
            }

            if (!buttonflags.HasFlag(EMMessageDialogButtons.ButtonCancel))
            {
                btnCancel.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                btnCancel.Visibility = System.Windows.Visibility.Visible;
            }

            if (!buttonflags.HasFlag(EMMessageDialogButtons.ButtonApply))
            {
                btnApply.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                btnApply.Visibility = System.Windows.Visibility.Visible;
            }

            // Exclamation reuses the "Information" header text. None hides both the image and the
            // header. A value that matches no branch leaves both as the XAML defines them.
            if (messageBoxImage == EMMessageBoxImage.Information)
            {
                MessageBoxImage.Visibility = System.Windows.Visibility.Visible;
                MessageBoxImage.Source = new BitmapImage(new System.Uri("../Images/information.png", System.UriKind.Relative));
                txtHeaderInformation.Text = TranslationManager.Instance.GetString("Information");
            }
            else if (messageBoxImage == EMMessageBoxImage.Exclamation)
            {
                MessageBoxImage.Visibility = System.Windows.Visibility.Visible;
                MessageBoxImage.Source = new BitmapImage(new System.Uri("../Images/exclamation_mark.png", System.UriKind.Relative));
                txtHeaderInformation.Text = TranslationManager.Instance.GetString("Information");
            }
            else if (messageBoxImage == EMMessageBoxImage.Question)
            {
                MessageBoxImage.Visibility = System.Windows.Visibility.Visible;
                MessageBoxImage.Source = new BitmapImage(new System.Uri("../Images/question_mark.png", System.UriKind.Relative));
                txtHeaderInformation.Text = TranslationManager.Instance.GetString("Question");
            }
            else if (messageBoxImage == EMMessageBoxImage.Error)
            {
                MessageBoxImage.Visibility = System.Windows.Visibility.Visible;
                MessageBoxImage.Source = new BitmapImage(new System.Uri("../Images/error.png", System.UriKind.Relative));
                txtHeaderInformation.Text = TranslationManager.Instance.GetString("Error");
            }
            else if (messageBoxImage == EMMessageBoxImage.None)
            {
                MessageBoxImage.Visibility = System.Windows.Visibility.Hidden;
                txtHeaderInformation.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// The cast makes the chained call bind to the Window overload, which passes null as the
        /// WPF owner.
        /// </summary>
        public EMMessageDialog(System.IntPtr owner, string message, EMMessageDialogButtons buttonflags, EMMessageBoxImage messageBoxImage)
            : this((Window)null, message, buttonflags, messageBoxImage)
        {
            // This runs after the chained constructor has called InitializeComponent. The native
            // owner is set through the helper, so the Owner property stays null and minimizing
            // will not minimize this handle's window.
            _helper = new System.Windows.Interop.WindowInteropHelper(this);
            _helper.Owner = owner;
        }

        private void movebtn_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button to be down, which this event ensures.
            DragMove(); // Handle for moving
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
            // The check is needed because dialogs built from a handle, or from a null Window, have
            // no WPF owner.
            if (Owner != null)
                Owner.WindowState = WindowState.Minimized;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing counts as a negative answer, the same as No and Cancel.
            DialogResult = false;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Ok, Yes and Apply all give the same true result, so a caller cannot tell them apart
            // from DialogResult alone.
            DialogResult = true;
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
