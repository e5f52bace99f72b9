/*
 * Code-behind for a WPF user control whose constructor just loads the layout defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace PhotoMizer3.View
{
    /// <summary>
    /// Interaction logic for NamedImageView.xaml
    /// </summary>
    public partial class NamedImageView : UserControl
    {
        public NamedImageView()
        {
            // Without this call the controls declared in the XAML are never created.
            this.InitializeComponent();
        }
    }
}
