using System.Windows.Media;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>
    /// Row model for one subscription entry in a list box: display text, text brush, and which
    /// action buttons show. The button flags start false, so every button stays hidden until a
    /// caller sets it.
    /// </summary>
    public class ListBoxSubscriptionItem
    {
        /// <summary>
        /// Element ID Counter increments whenever an instance of ListBoxSubscriptionItem is created to ensure that the ID property is always unique.
        /// </summary>
        public static int ElementIdCounter = 1;

        /// <summary>
        /// Unique ID that is used for the ListBox Item value.
        /// </summary>
        private int elementId;
        /// <summary>
        /// The text that will be shown on screen.
        /// </summary>
        private string text;

        /// <summary>
        /// The color that the text will appear in.
        /// </summary>
        private Brush textColor;

        /// <summary>
        /// The ID that is binded to that particular ListBoxItem.
        /// </summary>
        private int iD;

        /// <summary>
        /// Decides if the open elements button, that opens the element, is visible.
        /// </summary>
        private bool isButtonOpenVisible;
        /// <summary>
        /// Decides if the Create button is visible.
        /// </summary>
        private bool isButtonCreateVisible;

        /// <summary>
        /// Decides if the Reactivate button is visible.
        /// </summary>
        private bool isButtonReactivateVisible;

        /// <summary>
        /// Decides if the Cancel button is visible.
        /// </summary>
        private bool isButtonCancelVisible;

		/// <summary>
		/// Post-increment hands out the current counter value and then advances it. The first item
		/// gets ElementId 1 and leaves the counter at 2; the next gets 2.
		/// </summary>
		public ListBoxSubscriptionItem()
        {
            //Increment ElementIdCounter
            ElementId = ElementIdCounter++;
		}

        /// <summary>
        /// Element ID that is used for the ListBox Item Value
        /// </summary>
        public int ElementId
        {
            // The setter is public, so the counter-assigned value can be replaced; uniqueness then
            // depends on the caller.
            get { return elementId; }
            set { elementId = value; }
        }

        /// <summary>
        /// Contains what the text shown on screen.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Contains the color that the text on the ListBox Item will be shown as.
        /// </summary>
        public Brush TextColor
        {
            get { return textColor; }
            set { textColor = value; }
        }

        /// <summary>
        /// The ID of the ListBox item.
        /// </summary>
        public int ID
        {
            // Independent of ElementId. The constructor never sets it, so it stays 0 until a
            // caller assigns one.
            get { return iD; }
            set { iD = value; }
        }

        /// <summary>
        /// Sets the visibility of the "Open" event button.
        /// </summary>
        public bool IsButtonOpenVisible
        {
            get { return isButtonOpenVisible; }
            set { isButtonOpenVisible = value; }
        }
        /// <summary>
        ///  Sets the Visibility of the "Create" event button.
        /// </summary>
        public bool IsButtonCreateVisible
        {
            get { return isButtonCreateVisible; }
            set { isButtonCreateVisible = value; }
        }
        /// <summary>
        /// Sets the visibility of the "Reactivate" event button.
        /// </summary>
        public bool IsButtonReactivateVisible
        {
            get { return isButtonReactivateVisible; }
            set { isButtonReactivateVisible = value; }
        }
        /// <summary>
        /// Sets the visibility of the "Cancel" event button.
        /// </summary>
        public bool IsButtonCancelVisible
        {
            get { return isButtonCancelVisible; }
            set { isButtonCancelVisible = value; }
        }
    }
}
