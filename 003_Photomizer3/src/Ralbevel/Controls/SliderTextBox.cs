/*
 * A text box that accepts only digits and periods, whether typed or pasted, and commits or reverts
 * its bound Text from the keyboard. The constructor wires up three filters. Typed text and pasted
 * text are each checked against the same pattern and refused if any other character appears.
 * Return or Tab pushes the current Text to its binding source, and Escape reloads it from the
 * source. A single Binding is tried before a MultiBinding, and only the first one found is
 * updated.
 */
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Windows.Data;
using System.Windows.Input;

namespace Ralbevel.Controls
{
    public class SliderTextBox : TextBox
    {
        public SliderTextBox()
        {
            LostFocus += new RoutedEventHandler(SliderTextBox_LostFocus);
            // Installed to only allow numbers and decimal places in this textbox.

            DataObject.AddPastingHandler(this, new DataObjectPastingEventHandler(TextBoxInteger_Pasting));

            this.PreviewKeyDown += new KeyEventHandler(SliderTextBox_PreviewKeyDown);

            // To handle typing of integers, we will register a method to handle text input events.
            this.PreviewTextInput += new TextCompositionEventHandler(CheckInput);

        }

        private void SliderTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void TextBoxInteger_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            // Ensure the data has the appropriate format to paste into our textbox.
            if (!e.SourceDataObject.GetDataPresent(DataFormats.UnicodeText, true))
            {
                e.CancelCommand();
                return;
            }

            // Test the string to see
            string value = e.SourceDataObject.GetData(DataFormats.UnicodeText) as string;
            // The pattern accepts any run of digits and periods, including several periods or an
            // empty string, so "1.2.3" passes and "1,5" is refused.
            Regex regEx = new Regex("^[0-9.]*$");
            if (!regEx.IsMatch(value))
            {
                e.CancelCommand();
            }
            else
            {
                e.Handled = true;
            }
        }

        private void CheckInput(object sender, TextCompositionEventArgs e)
        {
            Regex regEx = new Regex("^[0-9.]*$");
            // Marking the event handled drops the typed characters, so a letter such as "a" never
            // reaches Text.
            e.Handled = !regEx.IsMatch(e.Text);
        }


        private void SetBinding()
        {
            BindingExpression bindingExpression = GetBindingExpression(TextBox.TextProperty);

            if (bindingExpression != null)
            {
                // UpdateSource writes the current Text into the bound property now, instead of
                // waiting for the binding's own trigger.
                bindingExpression.UpdateSource();
                return;
            }

            MultiBindingExpression multiBindingExpression = BindingOperations.GetMultiBindingExpression(this, TextBox.TextProperty);

            if (multiBindingExpression != null)
            {
                multiBindingExpression.UpdateSource();
                return;
            }
        }

        private void ClearBinding()
        {
            BindingExpression bindingExpression = GetBindingExpression(TextBox.TextProperty);

            if (bindingExpression != null)
            {
                // UpdateTarget reloads the source value and discards what was typed.
                bindingExpression.UpdateTarget();
                return;
            }

            MultiBindingExpression multiBindingExpression = BindingOperations.GetMultiBindingExpression(this, TextBox.TextProperty);

            if (multiBindingExpression != null)
            {
                multiBindingExpression.UpdateTarget();
                return;
            }
        }

        private void SliderTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The key event is never marked handled, so Tab still moves focus after the commit.
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                // An empty box is not committed, so Return or Tab on it changes nothing.
                if (this.Text.Length > 0)
                {
                    SetBinding();
                    return;
                }
            }
            if (e.Key == Key.Escape)
            {
                ClearBinding();
            }
        }
    }
}
