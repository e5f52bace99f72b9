using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.IO;

namespace Ralbevel.Controls
{
  /// <summary>
  /// TextBox that only allows user to enter text that is valid filename
  /// </summary>
  public class FilenameTextBox : TextBox
  {
    /// <summary>
    /// Typed text containing any invalid filename character is rejected whole, while pasted text is
    /// kept with each invalid character replaced by '-'.
    /// </summary>
    public FilenameTextBox()
    {
      // Return commits the binding, Escape reverts it
      this.PreviewKeyDown += HandleKeydown;

      // prevent user from typing bad filename chars into textbox
      this.PreviewTextInput += ( e, i ) =>
        { i.Handled = i.Text.Any( ch => _invalidFileNameChars.Contains( ch ) ); };

      // copy/paste
      System.Windows.DataObject.AddPastingHandler( this, ( e, i ) =>
        {
          // Cancelling first stops the TextBox from running its own paste, so only the text
          // inserted below reaches the box.
          i.CancelCommand();      // cancel paste event so our code is only one that handles it

          bool isText = i.SourceDataObject.GetDataPresent( System.Windows.DataFormats.UnicodeText, true );
          if( !isText )
          {
            // Non-text clipboard content is simply dropped, because the paste is already
            // cancelled.
            return;
          }

          string text = i.SourceDataObject.GetData( System.Windows.DataFormats.UnicodeText ) as string;     // pasted data
          // Example: on Windows, "a/b:c" is inserted as "a-b-c".
          char[] pasteChars = text.Select( ch => _invalidFileNameChars.Contains( ch ) ? '-' : ch ).ToArray();
          string textToInsert = new string( pasteChars );

          int selectionStart = this.SelectionStart;
          int selectionLength = this.SelectionLength;
          int caretIndex = this.CaretIndex;                                                                 // position to insert data
          // The selection is removed first so the pasted text replaces it. For example, "abcdef"
          // with start 1 and length 2 becomes "adef".
          string withoutSelection = this.Text.Substring( 0, selectionStart ) + this.Text.Substring( selectionStart + selectionLength );
          string newText = withoutSelection.Substring( 0, caretIndex ) + textToInsert + withoutSelection.Substring( caretIndex );
          this.Text = newText;
          // Places the caret just after the inserted text.
          this.CaretIndex = caretIndex + textToInsert.Length;

          i.CancelCommand();
        } );

      // when TextBox loses focus, update binding
      this.LostFocus += ( e, i ) => { UpdateSourceInBinding(); };
    }

    /// <summary>
    /// Writes the text back to the binding source, if a binding exists
    /// </summary>
    private void UpdateSourceInBinding()
    {
      //
      // Check if this TextBox has a binding.  If so update source
      //
      BindingExpression bindingExpression = this.GetBindingExpression( TextBox.TextProperty );
      // A plain Binding takes precedence, and the MultiBinding is checked only when there is none.
      // With neither, nothing is written.
      if( bindingExpression != null )
      {
        bindingExpression.UpdateSource();
        return;
      }

      //
      // Check if part of a MultiBinding.  If so update source
      //
      MultiBindingExpression multiBindingExpression = BindingOperations.GetMultiBindingExpression( this, TextBox.TextProperty );
      if( multiBindingExpression != null )
      {
        multiBindingExpression.UpdateSource();
        return;
      }
    }

    /// <summary>
    /// Restores the text from the binding source, if a binding exists
    /// </summary>
    private void UpdateTargetInBinding()
    {
      //
      // Check if this TextBox has a binding.  If so update target
      //
      BindingExpression bindingExpression = this.GetBindingExpression( TextBox.TextProperty );
      if( bindingExpression != null )
      {
        bindingExpression.UpdateTarget();
        return;
      }

      //
      // Check if part of a MultiBinding.  If so update target
      //
      MultiBindingExpression multiBindingExpression = BindingOperations.GetMultiBindingExpression( this, TextBox.TextProperty );
      if( multiBindingExpression != null )
      {
        multiBindingExpression.UpdateTarget();
      }
    }

    /// <summary>
    /// Invoked when the user presses a key: Return commits the text, Escape reverts it
    /// </summary>
    /// <param name="e"></param>
    /// <param name="i"></param>
    private void HandleKeydown( object e, KeyEventArgs i )
    {
        if ( i.Key == Key.Return )
        {
            // Commits immediately rather than waiting for focus loss.
            UpdateSourceInBinding();
            return;
        }
        else if ( i.Key == Key.Escape )
        {
            // Discards typed edits by reloading the text from the source.
            UpdateTargetInBinding();
        }
    }

    // list of illegal characters for filenames
    private static readonly IList<char> _invalidFileNameChars = Path.GetInvalidFileNameChars();    
  }
}
