namespace Ralbevel.Controls
{
    /// <summary>
    /// The module panel's slider (ModulesView); its original lives in the maker's control library EMApplication, which is not at hand.
    /// </summary>
    public class MVVMSlider : System.Windows.Controls.Slider
    {
    }
}
