/*
 * Turns a XAML key into a one-way-readable binding on the Value property of a new TranslationData
 * built from that key, so the target shows whatever that object exposes. Each call first records
 * designer state on the shared TranslationManager instance.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Ralbevel.Localization
{
    public class TranslateExtension : MarkupExtension
    {
        private static readonly DependencyObject _dependencyObject = new DependencyObject();
        private string _key;

        public TranslateExtension(string key)
        {
            _key = key;
        }

        [ConstructorArgument("Key")]
        public string Key
        {
            get => _key;
            set => _key = value;
        }

        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            // The designer sets this property's default metadata value to true, so reading it
            // needs no target element; the flag is rewritten on every call.
            if (DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue is true)
            {
                TranslationManager.Instance.IsInDesignMode = true;
            }
            else
            {
                TranslationManager.Instance.IsInDesignMode = false;
            }

            var binding = new Binding("Value")
            {
                Source = new TranslationData(_key)
            };

            // Returns the binding's result for the current target rather than the Binding object
            // itself.
            return binding.ProvideValue(serviceProvider);
        }
    }
}
