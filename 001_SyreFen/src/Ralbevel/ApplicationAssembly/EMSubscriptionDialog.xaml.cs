/*
 * Shows a modal dialog for managing subscription licence quantities, which are fetched from the
 * RegSys4 singleton. From it the user can open or create a project for a quantity, cancel or
 * reactivate one, remove several, or buy more. The window has two pages: an overview grid that the
 * load handler fills, and a confirmation grid that each pricing handler fills with the old and new
 * quantity, net price, VAT and total before switching to it. Each pricing handler records its
 * intent in shared state (mDescriptionCollection, mSelectedFeaturesCollection or
 * CountNewLicenses), and the confirm handler later reads that state to send at most one kind of
 * request. Prices arrive as XML in German number format and are shown in a culture picked from the
 * subscription currency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Xml;
using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;
using Ralbevel.Registration.RegSys4;
using SyreFenAssembly = Ralbevel.ApplicationAssembly.EMApplicationAssembly;

namespace Ralbevel.ApplicationAssembly
{ 
	/// <summary>
	/// Interaktionslogik für EMSubscriptionDialog.xaml
	/// </summary>
	public partial class EMSubscriptionDialog : Window
	{
		/// <summary>
		/// When this is non-null, its Owner becomes the parent of every error message box;
		/// otherwise the dialog's own Owner is used. Each message site repeats the same two-way
		/// choice.
		/// </summary>
		WindowInteropHelper mOwner = null;
        /// <summary>
        /// Optional host object passed to the constructor. The open and create handlers skip their
        /// call when it is null, but the multi-selection removal path calls GetRegSys4 on it
        /// directly, so that path needs it set.
        /// </summary>
        SyreFenAssembly mPluginInstance = null;

        /// <summary>
        /// Filled in the load handler from the comma-separated quantity numbers; each entry must
        /// parse as an int because it becomes an item ID.
        /// </summary>
        IList<string> mFeaturesTitleCollection = null;
        /// <summary>
        /// Filled in the load handler from the comma-separated feature list and matched to the ID
        /// list by position; a "-" entry marks a quantity shown as in use.
        /// </summary>
        IList<string> mFeaturesButtonCollection = null;
        /// <summary>
        /// IDs waiting to be cancelled; when it is non-empty, the confirm handler sends a removal
        /// request and ignores the other two modes.
        /// </summary>
        IList<string> mDescriptionCollection = null;
        IList<string> mFeaturesStatusCollection = null;
		IList<string> mFeaturesPriceCollection = null;
		/// <summary>
		/// IDs waiting to be reactivated; the confirm handler uses this only when no cancellation
		/// is pending, and it sends just the first entry.
		/// </summary>
		IList<string> mSelectedFeaturesCollection = null;

        /// <summary>
        /// Set to the server's total quantity each time a pricing handler gets past its
        /// empty-response check.
        /// </summary>
        int CountAvailableLicenses = 0;
        /// <summary>
        /// Quantity the user chose to buy; a value above zero selects the purchase request at
        /// confirmation, and only when both ID lists are empty.
        /// </summary>
        int CountNewLicenses = 0;

        EMREGSYSMODEL mEMRegSysModel;

        /// <summary>
        /// Builds the dialog in its overview state: the overview page is visible, the confirmation
        /// styling is neutral, and the lists the confirm handler reads already exist.
        /// </summary>
        public EMSubscriptionDialog(Window owner,
			                        int demodays,
			                        int trialdays,
                                    EMREGSYSMODEL emRegSysModel,
                                    SyreFenAssembly appAssembly = null)
		{
			// Must run first so the named XAML elements used below exist before they are touched.
			this.InitializeComponent();

			// Insert code required on object creation below this point.
        
			this.Owner = owner;

			// Kept for this instance; the shown handlers talk to RegSys4 instead.
			this.mEMRegSysModel = emRegSysModel;

			this.mPluginInstance = appAssembly;

			// Start on the overview page; a pricing handler swaps these two visibilities when it
			// has prices to show.
			this.gridSubscriptionOverview.Visibility = Visibility.Visible;

			this.gridSubscriptionConfirmation.Visibility = Visibility.Collapsed;

			// Black is the neutral look of the terms checkbox and its text; the confirm handler
			// turns both red when the box is unchecked, and nothing in the shown code turns them
			// back.
			this.chkBoxConfirmation.BorderBrush = Brushes.Black;

			this.txtConfirmation.Foreground = Brushes.Black;

			this.txtHeaderProduct.Text = AppHelper.Instance.ProductTitle;

			MessageBoxImage.Visibility = System.Windows.Visibility.Visible;
			// Pack URI to an image embedded as a resource in the named component assembly; the
			// relative-or-absolute kind lets the leading slash resolve against the application.
			MessageBoxImage.Source = new BitmapImage(new Uri("/PhotoMizer3;component/Resources/emlicense.png", UriKind.RelativeOrAbsolute));

            // These lists are created here because the confirm and pricing handlers read or add to
            // them at any time; the ID and feature lists, by contrast, stay null until the load
            // handler parses server data.
            this.mDescriptionCollection = new List<string>();

			this.mFeaturesPriceCollection = new List<string>();

			this.mSelectedFeaturesCollection = new List<string>();

			// Subscribe to language changes, then call the handler once by hand so the current
			// language applies right away instead of only after the first change.
			TranslationManager.Instance.LanguageChanged += new EventHandler(TranslationManager_LanguageChanged);

			TranslationManager_LanguageChanged(this, null);
        }

        private void TranslationManager_LanguageChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fills the overview list once the window has loaded. It reads two parallel
        /// comma-separated strings from RegSys4: the numbers become item IDs, and the features give
        /// each item its text and decide which project button shows. Each item's cancellation state
        /// then decides whether Cancel or Reactivate appears.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A wait cursor covers the blocking server calls below; it is cleared before any
            // message box so the box shows a normal pointer.
            Mouse.OverrideCursor = Cursors.Wait;

            this.txtBlockSubscriptionID.Text = RegSys4.Instance.GetSubscriptionId();

            string features = "";
            string numbers = "";

            // If either call throws a RegSys4Exception, both strings can stay empty. A no-internet
            // code shows a message; any other code is swallowed silently, and the empty strings
            // later end the method with an empty list.
            try
            {
                features = RegSys4.Instance.GetSubscriptionQuantityFeatures();
                numbers = RegSys4.Instance.GetSubscriptionQuantityNumbers();
            }
            catch (RegSys4Exception ex)
            {
                // Only this error code gets a message here; the cursor is reset first so the modal
                // box is usable.
                if (ex.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION) {
                    Mouse.OverrideCursor = null;

                    // Pick the message parent: this dialog's owner by default, or the owner behind
                    // mOwner when that is set.
                    if (this.mOwner == null) {
                        new EMMessageDialog(this.Owner, 
                                            TranslationManager.Instance.Translate("No internet connection.").ToString(),
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    } else {
                        new EMMessageDialog(this.mOwner.Owner,
                                            TranslationManager.Instance.Translate("No internet connection.").ToString(),
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    }
                }
            }

            // Reset the cursor for the successful path too; the catch branch has already done this
            // for the no-internet case.
            Mouse.OverrideCursor = null;

            // RemoveEmptyEntries drops blank fields, so "A,,B" gives two entries, not three; a
            // blank field therefore shifts every later position against the ID list.
            if (!string.IsNullOrEmpty(features))
            {
                this.mFeaturesButtonCollection = new List<string>(features.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
            }

            if (!string.IsNullOrEmpty(numbers))
            {
                this.mFeaturesTitleCollection = new List<string>(numbers.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
            }

            // Without any quantity numbers there is nothing to list, so the overview stays empty.
            if (this.mFeaturesTitleCollection == null)
            {
                return;
            }

            // Example: numbers "101,102" and features "Report,-" give item 101 with text "Report"
            // in black and an Open button, and item 102 with text "In Use" in gray and a Create
            // button.
            for (int i = 0; i < this.mFeaturesTitleCollection.Count; i++)
            {
                ListBoxSubscriptionItem curItem = new ListBoxSubscriptionItem();

                // Both action buttons start visible; the status check below replaces these values
                // in every branch.
                curItem.IsButtonReactivateVisible = true;
                curItem.IsButtonCancelVisible = true;
                // int.Parse throws on a non-numeric entry, so every number field must be a plain
                // integer.
                curItem.ID = int.Parse(this.mFeaturesTitleCollection[i]);

                // Positions are matched by index, so the features list must exist and have at
                // least as many entries as the numbers list, or this lookup throws.
                string feature = this.mFeaturesButtonCollection[i];

                // "-" marks a quantity shown as in use: the item offers Create instead of Open,
                // with translated gray text.
                if (feature != null && feature == "-")
                {
                    curItem.IsButtonOpenVisible = false;
                    curItem.IsButtonCreateVisible = true;
                    curItem.Text = TranslationManager.Instance.Translate("In Use").ToString();
                    curItem.TextColor = System.Windows.Media.Brushes.Gray;
                }
                else
                {
                    // Any other value is shown as the item's text, and the item offers Open.
                    curItem.IsButtonOpenVisible = true;
                    curItem.IsButtonCreateVisible = false;
                    curItem.Text = feature;
                    curItem.TextColor = System.Windows.Media.Brushes.Black;
                }

                // The status checks go in order: already removed, then removable, then neither. A
                // removed quantity offers only Reactivate, a removable one only Cancel, and the
                // last case offers neither.
                if (RegSys4.Instance.IsSubscriptionQuantityRemoved(curItem.ID.ToString()))
                {
                    // The end date is assumed to be present for a removed quantity; .Value below
                    // throws when the server gives none.
                    DateTime? endDate = RegSys4.Instance.GetSubscriptionQuantityEndDate(curItem.ID.ToString());

                    curItem.IsButtonCancelVisible = false;
                    curItem.IsButtonReactivateVisible = true;
                    // Appends a translated note with the end date in the current language's
                    // short-date pattern; for example, "Report" becomes "Report (Cancelled, valid
                    // until 31.12.2030)" under a German culture.
                    curItem.Text = curItem.Text + " (" + string.Format(TranslationManager.Instance.Translate("Cancelled, valid until {0}").ToString(), endDate.Value.ToString("d", TranslationManager.Instance.CurrentLanguage.DateTimeFormat)) + ")";
                }
                else if (RegSys4.Instance.IsSubscriptionQuantityRemovable(curItem.ID.ToString()))
                {
                    curItem.IsButtonCancelVisible = true;
                    curItem.IsButtonReactivateVisible = false;
                }
                else
                {
                    curItem.IsButtonCancelVisible = false;
                    curItem.IsButtonReactivateVisible = false;
                }

                // Items are added in server order, and the later button handlers find them again
                // by ElementId.
                this.listBoxFeatures.Items.Add(curItem);
            }
        }

        /// <summary>
        /// DragMove needs the left mouse button held down, which this handler guarantees, so the
        /// borderless window can be moved by its header.
        /// </summary>
        private void gridHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Minimizes the owner together with this dialog so the two windows are not split up on
        /// screen.
        /// </summary>
        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;

            if (this.Owner != null)
            {
                this.Owner.WindowState = WindowState.Minimized;
            }
        }

        /// <summary>
        /// Setting DialogResult closes a window opened with ShowDialog. WPF throws if the window
        /// was not shown modally, and the catch ignores that case.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {      
                this.DialogResult = false;
            }
            catch
            { /* don't warry about exceptions while closing */ }
        }

        /// <summary>
        /// Same close-with-false path as the header close button.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DialogResult = false;
            }
            catch
            { /* don't warry about exceptions while closing */ }
        }

        /// <summary>
        /// Prices the removal of every selected list entry. It queues the entries in
        /// mDescriptionCollection, fetches the price at the current total and at the total minus
        /// the selection count, then shows the confirmation page.
        /// </summary>
        private void btnRemoveSubscriptions_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, no pricing request is made and the overview stays open.
            if (this.listBoxFeatures.SelectedItems.Count == 0)
            {
                return;
            }

            for (int i = 0; i < this.listBoxFeatures.SelectedItems.Count; i++)
            {
                // Adds each selected item's ToString text to the cancellation list without
                // clearing it first, so entries from earlier calls remain.
                this.mDescriptionCollection.Add(this.listBoxFeatures.SelectedItems[i].ToString());
            }

            // Wait cursor for the four blocking server calls; every exit below resets it.
            Mouse.OverrideCursor = Cursors.Wait;

            int countTotal = 0;
            string lastPriceResponse = "";
            string newPriceResponse = "";

            try
            {
                // Example: with a server total of 5 and 2 items selected, the current price is
                // asked for 5 and the new price for 3. These calls go through the host's RegSys4
                // accessor, so mPluginInstance must be set here.
                countTotal = this.mPluginInstance.GetRegSys4().GetSubscriptionQuantityTotal();
                this.mPluginInstance.GetRegSys4().GetSubscriptionQuantityAvailable();
                lastPriceResponse = this.mPluginInstance.GetRegSys4().GetSubscriptionQuantityPrice(this.mPluginInstance.GetRegSys4().GetSubscriptionQuantityTotal());
                newPriceResponse = this.mPluginInstance.GetRegSys4().GetSubscriptionQuantityPrice(countTotal - this.listBoxFeatures.SelectedItems.Count);
            }
            catch (RegSys4Exception ex)
            {
                // Only a no-internet error stops here. Other RegSys4 error codes fall through with
                // empty responses and end in the price-list message below.
                if (ex.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION) {
                    Mouse.OverrideCursor = null;

                    if (this.mOwner == null) {
                        new EMMessageDialog(this.Owner, 
                                            TranslationManager.Instance.Translate("No internet connection.").ToString(),
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    } else {
                        new EMMessageDialog(this.mOwner.Owner,
                                            TranslationManager.Instance.Translate("No internet connection.").ToString(),
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    }
                    return;
                }
            }

            Mouse.OverrideCursor = null;

            // Both price documents are needed for the comparison; if either is missing, the user
            // sees one generic error and stays on the overview.
            if (string.IsNullOrEmpty(lastPriceResponse) || string.IsNullOrEmpty(newPriceResponse))
            {
                if (this.mOwner == null) {
                    new EMMessageDialog(this.Owner, 
                                        TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(),
                                        SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                        SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                } else {
                    new EMMessageDialog(this.mOwner.Owner,
                                        TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(),
                                        SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                        SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                }
                return;
            }

            // Recorded only after both prices arrived, so a failed lookup leaves the previous
            // value.
            this.CountAvailableLicenses = countTotal;

            // A null XmlResolver stops LoadXml from fetching external DTDs or entities named in
            // the server response; malformed XML throws XmlException from LoadXml.
            XmlDocument xmlResponse = new XmlDocument();
            xmlResponse.XmlResolver = null;
            xmlResponse.LoadXml(lastPriceResponse);
            // The attribute is set on this in-memory copy only; the response text itself is
            // unchanged.
            xmlResponse.DocumentElement.SetAttribute("TotalPriceNetto", "true");

            string lastPriceText = null;
            string lastVatText = null;

            // Scans only the root's direct children: TARIFF gives the net price and VAT gives the
            // tax. If a name repeats, the last one wins; if one is missing, its text stays null.
            for (int j = 0; j < xmlResponse.DocumentElement.ChildNodes.Count; j++) {
                if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "TARIFF") {
                    lastPriceText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                } else if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "VAT") {
                    lastVatText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                }
            }

            xmlResponse = new XmlDocument();
            xmlResponse.XmlResolver = null;
            xmlResponse.LoadXml(newPriceResponse);
            xmlResponse.DocumentElement.SetAttribute("TotalPriceNetto", "true");

            string newPriceText = null;
            string newVatText = null;

            for (int j = 0; j < xmlResponse.DocumentElement.ChildNodes.Count; j++) {
                if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "TARIFF") {
                    newPriceText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                } else if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "VAT") {
                    newVatText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                }
            }

            // Old and new quantities for the confirmation page; the new one is the total minus the
            // number of selected items.
            this.textFieldLastAmount.Text = countTotal.ToString();
            this.textFieldNewAmount.Text = (countTotal - this.listBoxFeatures.SelectedItems.Count).ToString();

            // Server amounts use German number format, so "12,50" parses as 12.50; parsing them
            // with the display culture could misread the comma.
            System.Globalization.CultureInfo parseCulture = new System.Globalization.CultureInfo("de-DE");
            System.Globalization.CultureInfo ci = TranslationManager.Instance.CurrentLanguage;

            // A non-empty currency code picks a display culture with that currency; otherwise the
            // current UI language formats the numbers.
            string currency = RegSys4.Instance.GetSubscriptionCurrency();

            if (!string.IsNullOrEmpty(currency))
            {
                ci = GetCultureInfoByCurrency(currency);
            }

            // Convert.ToDecimal returns 0 for a null string, so a missing TARIFF or VAT element
            // shows as 0.00 instead of failing; unparsable text throws FormatException.
            decimal lastVat = Convert.ToDecimal(lastVatText, parseCulture.NumberFormat);
            decimal lastPrice = Convert.ToDecimal(lastPriceText, parseCulture.NumberFormat);
            decimal newVat = Convert.ToDecimal(newVatText, parseCulture.NumberFormat);
            decimal newPrice = Convert.ToDecimal(newPriceText, parseCulture.NumberFormat);

            // Gross total is net plus VAT; for example, TARIFF "10,00" and VAT "1,90" give 11.90.
            decimal lastSum = lastPrice + lastVat;
            decimal newSum = newPrice + newVat;

            // Each amount is shown with two decimals using the chosen culture's separator, so 11.9
            // shows as "11,90" under a German culture and "11.90" under an English one.
            this.textFieldLastVat.Text = lastVat.ToString("0.00", ci.NumberFormat);
            this.textFieldLastPrice.Text = lastPrice.ToString("0.00", ci.NumberFormat);
            this.textFieldNewVat.Text = newVat.ToString("0.00", ci.NumberFormat);
            this.textFieldNewPrice.Text = newPrice.ToString("0.00", ci.NumberFormat);
            this.textFieldLastSum.Text = lastSum.ToString("0.00", ci.NumberFormat);
            this.textFieldNewSum.Text = newSum.ToString("0.00", ci.NumberFormat);

            // The confirmation page replaces the overview; the confirm handler then acts on the
            // queued state.
            this.gridSubscriptionOverview.Visibility = System.Windows.Visibility.Collapsed;
            this.gridSubscriptionConfirmation.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Raises the purchase count by one; an empty box becomes 1, the smallest allowed count.
        /// </summary>
        private void btnCountFeaturesNumericUp_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textBoxCountFeatures.Text))
            {
                this.textBoxCountFeatures.Text = "1";
                return;
            }

            // Relies on the box holding an integer; text that doesn't parse makes int.Parse throw.
            int countFeatures = int.Parse(this.textBoxCountFeatures.Text);
            this.textBoxCountFeatures.Text = (++countFeatures).ToString();
        }        

        /// <summary>
        /// Rejects each piece of typed text that isn't an integer, and also rejects a lone "0". As
        /// a result the zero digit can't be typed at all; values such as 10 are reached only with
        /// the up button.
        /// </summary>
        private void textBoxCountFeatures_TextInput(object sender, System.Windows.Input.TextCompositionEventArgs e) // Restricts input to numbers only
        {
            int n;

            if (!int.TryParse(e.Text, out n) || e.Text == "0")
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Lowers the purchase count by one; an empty box becomes 1.
        /// </summary>
        private void btnCountFeaturesNumericDown_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textBoxCountFeatures.Text))
            {
                this.textBoxCountFeatures.Text = "1";
                return;
            }

            int countFeatures = int.Parse(this.textBoxCountFeatures.Text);

            // Keeps the count at 1 or more: at 1 nothing happens, at 2 the box shows 1.
            if (countFeatures - 1 == 0)
            {
                return;
            }

            this.textBoxCountFeatures.Text = (--countFeatures).ToString();
        }

        /// <summary>
        /// Sends the request that the last pricing step prepared, once the terms checkbox is
        /// ticked. The mode goes by priority: pending cancellations first, then reactivation, then
        /// purchase.
        /// </summary>
        private void btnConfirmBuySubscription_Click(object sender, RoutedEventArgs e)
        {
            bool? acceptTermsAndConditions = this.chkBoxConfirmation.IsChecked;

            // An unchecked or indeterminate (null) box blocks the request: the checkbox and its
            // text turn red, and the dialog stays open on the confirmation page.
            if (!acceptTermsAndConditions.HasValue || !acceptTermsAndConditions.Value)
            {
                this.chkBoxConfirmation.BorderBrush = Brushes.Red;
                this.txtConfirmation.Foreground = Brushes.Red;
                return;
            }

            // Wait cursor during the blocking request; each branch clears it before any message
            // box.
            Mouse.OverrideCursor = Cursors.Wait;

            // Cancellation wins whenever any ID is queued, even if a reactivation or purchase
            // count was also recorded.
            if (this.mDescriptionCollection.Count > 0)
            {
                string[] subscriptionIds = this.mDescriptionCollection.ToArray();

                bool isRemoved = false;

                try {
                    // One ID uses the single-item call; two or more are sent together in one bulk
                    // call.
                    if (subscriptionIds.Length == 1)
                    {
                        isRemoved = RegSys4.Instance.RemoveSusbscriptionQuantity(subscriptionIds[0]);
                    }
                    else
                    {
                        isRemoved = RegSys4.Instance.RemoveSusbscriptionQuantities(subscriptionIds);
                    }
                } catch (RegSys4Exception exc) {
                    Mouse.OverrideCursor = null;
                    if (exc.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION) {
                        
                        if (this.mOwner == null) {
                            new EMMessageDialog(this.Owner, 
                                                TranslationManager.Instance.Translate("No internet connection.").ToString(), 
                                                SyreFenAssembly.EMMessageDialogButtons.ButtonOk, 
                                                SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                        } else {
                            new EMMessageDialog(this.mOwner.Owner,
                                                TranslationManager.Instance.Translate("No internet connection.").ToString(),
                                                SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                                SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                        }
                    }
                }

                Mouse.OverrideCursor = null;

                // Any unsuccessful removal, whether thrown or returned as false, shows the
                // translated message text below and then tries to close with false.
                if (!isRemoved)
                {
                    if (this.mOwner == null) {
                        new EMMessageDialog(this.Owner, 
                                            TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(), 
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk, 
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    } else {
                        new EMMessageDialog(this.mOwner.Owner,
                                            TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(),
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    }

                    try
                    {
                        this.DialogResult = false;
                    }
                    catch
                    { /* don't warry about exceptions while closing */ }
                }
            }
            else if (this.mSelectedFeaturesCollection.Count > 0)
            {
                string[] subscriptionIds = this.mSelectedFeaturesCollection.ToArray();

                bool activate_response = false;

                try {
                    activate_response = RegSys4.Instance.ReactivateSubscriptionQuantity(subscriptionIds[0]);
                } catch (RegSys4Exception ex) {
                    Mouse.OverrideCursor = null;
                    if (ex.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION) {
                        
                        if (this.mOwner == null) {
                            new EMMessageDialog(this.Owner, 
                                                TranslationManager.Instance.Translate("No internet connection.").ToString(), 
                                                SyreFenAssembly.EMMessageDialogButtons.ButtonOk, 
                                                SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                        } else {
                            new EMMessageDialog(this.mOwner.Owner,
                                                TranslationManager.Instance.Translate("No internet connection.").ToString(),
                                                SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                                SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                        }
                    }
                }
                
                Mouse.OverrideCursor = null;

                if (activate_response == false)
                {
                    if (this.mOwner == null) {
                        new EMMessageDialog(this.Owner, 
                                            TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(), 
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk, 
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    } else {
                        new EMMessageDialog(this.mOwner.Owner,
                                            TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(),
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    }

                    try
                    {
                        this.DialogResult = false;
                    }
                    catch
                    { /* don't warry about exceptions while closing */ }
                }
            }
            else if (this.CountNewLicenses > 0)
            {
                // This call has no catch of its own, and a false result shows the translated
                // message and tries to close with false.
                if (!RegSys4.Instance.AddSubscriptionQuantity(this.CountNewLicenses))
                {
                    Mouse.OverrideCursor = null;

                    if (this.mOwner == null) {
                        new EMMessageDialog(this.Owner, 
                                            TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(), 
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk, 
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    } else {
                        new EMMessageDialog(this.mOwner.Owner,
                                            TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(),
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    }

                    try
                    {
                        this.DialogResult = false;
                    }
                    catch
                    { /* don't warry about exceptions while closing */ }
                }
            }

            // Reset in case no branch ran, for example when nothing was queued.
            Mouse.OverrideCursor = null;

			try
			{
				// Closes with true after the branch above has run.
				this.DialogResult = true;
			}
			catch
			{ /* don't warry about exceptions while closing */ }
        }

        /// <summary>
        /// Prices a purchase of the number in the count box: it stores that count in
        /// CountNewLicenses, fetches prices for the current total and for the total plus the count,
        /// then shows the confirmation page.
        /// </summary>
        private void btnBuySubscription_Click(object sender, RoutedEventArgs e)
        {
            // An empty box means no purchase, so no server call is made.
            if (string.IsNullOrEmpty(this.textBoxCountFeatures.Text))
            {
                return;
            }

            // Stored before any server call, so the count is set even if pricing then fails.
            int countFeatures = int.Parse(this.textBoxCountFeatures.Text);

            this.CountNewLicenses = countFeatures;

            int countTotal = 0;
            string lastPriceResponse = "";
            string newPriceResponse = "";

            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                countTotal = RegSys4.Instance.GetSubscriptionQuantityTotal();
                RegSys4.Instance.GetSubscriptionQuantityAvailable();
                lastPriceResponse = RegSys4.Instance.GetSubscriptionQuantityPrice(RegSys4.Instance.GetSubscriptionQuantityTotal());
                // Example: with a server total of 3 and a count of 2, the current price is asked
                // for 3 and the new price for 5.
                newPriceResponse = RegSys4.Instance.GetSubscriptionQuantityPrice(countTotal + countFeatures);
            }
            catch (RegSys4Exception ex)
            {
                // Only a no-internet error stops here; other codes fall through to the
                // empty-response message below.
                if (ex.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION) {
                    Mouse.OverrideCursor = null;

                    if (this.mOwner == null) {
                        new EMMessageDialog(this.Owner, 
                                            TranslationManager.Instance.Translate("No internet connection.").ToString(),
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    } else {
                        new EMMessageDialog(this.mOwner.Owner,
                                            TranslationManager.Instance.Translate("No internet connection.").ToString(),
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    }
                    return;
                }
            }

            // Set before the empty-response check here, unlike the other pricing handlers, so a
            // failed lookup still records the total.
            this.CountAvailableLicenses = countTotal;

            Mouse.OverrideCursor = null;

            if (string.IsNullOrEmpty(lastPriceResponse) || string.IsNullOrEmpty(newPriceResponse))
            {
                if (this.mOwner == null) {
                    new EMMessageDialog(this.Owner, 
                                        TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(),
                                        SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                        SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                } else {
                    new EMMessageDialog(this.mOwner.Owner,
                                        TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(),
                                        SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                        SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                }
                return;
            }

            XmlDocument xmlResponse = new XmlDocument();
            xmlResponse.XmlResolver = null;
            xmlResponse.LoadXml(lastPriceResponse);
            xmlResponse.DocumentElement.SetAttribute("TotalPriceNetto", "true");

            string lastPriceText = null;
            string lastVatText = null;

            for (int j = 0; j < xmlResponse.DocumentElement.ChildNodes.Count; j++) {
                if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "TARIFF") {
                    lastPriceText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                } else if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "VAT") {
                    lastVatText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                }
            }

            xmlResponse = new XmlDocument();
            xmlResponse.XmlResolver = null;
            xmlResponse.LoadXml(newPriceResponse);
            xmlResponse.DocumentElement.SetAttribute("TotalPriceNetto", "true");

            string newPriceText = null;
            string newVatText = null;

            for (int j = 0; j < xmlResponse.DocumentElement.ChildNodes.Count; j++) {
                if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "TARIFF") {
                    newPriceText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                } else if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "VAT") {
                    newVatText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                }
            }

            this.textFieldLastAmount.Text = countTotal.ToString();
            // The new quantity shown is the current total plus the requested count.
            this.textFieldNewAmount.Text = (countTotal + countFeatures).ToString();

            System.Globalization.CultureInfo parseCulture = new System.Globalization.CultureInfo("de-DE");
            System.Globalization.CultureInfo ci = TranslationManager.Instance.CurrentLanguage;

            string currency = RegSys4.Instance.GetSubscriptionCurrency();

            if (!string.IsNullOrEmpty(currency))
            {
                ci = GetCultureInfoByCurrency(currency);
            }

            decimal lastVat = Convert.ToDecimal(lastVatText, parseCulture.NumberFormat);
            decimal lastPrice = Convert.ToDecimal(lastPriceText, parseCulture.NumberFormat);
            decimal newVat = Convert.ToDecimal(newVatText, parseCulture.NumberFormat);
            decimal newPrice = Convert.ToDecimal(newPriceText, parseCulture.NumberFormat);

            decimal lastSum = (lastPrice + lastVat);
            decimal newSum = (newPrice + newVat);

            this.textFieldLastVat.Text = lastVat.ToString("0.00", ci.NumberFormat);
            this.textFieldLastPrice.Text = lastPrice.ToString("0.00", ci.NumberFormat);
            this.textFieldNewVat.Text = newVat.ToString("0.00", ci.NumberFormat);
            this.textFieldNewPrice.Text = newPrice.ToString("0.00", ci.NumberFormat);
            this.textFieldLastSum.Text = lastSum.ToString("0.00", ci.NumberFormat);
            this.textFieldNewSum.Text = newSum.ToString("0.00", ci.NumberFormat);

            this.gridSubscriptionOverview.Visibility = System.Windows.Visibility.Collapsed;
            this.gridSubscriptionConfirmation.Visibility = System.Windows.Visibility.Visible;
        }

		/// <summary>
		/// Returns the first specific culture whose region has ISO currency code c, so formatting
		/// follows that culture's separators. If none matches, it falls back to the current UI
		/// language.
		/// </summary>
		private System.Globalization.CultureInfo GetCultureInfoByCurrency(string c) {

			// Only specific cultures are tried, since they carry a region; the match depends on
			// enumeration order, so a currency shared by many regions gets whichever culture comes
			// first.
			var ci = System.Linq.Enumerable.ToList<System.Globalization.CultureInfo>(System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures));

			foreach (System.Globalization.CultureInfo culture in ci) {

				try
				{

					// RegionInfo built from an LCID throws for some cultures, such as custom ones;
					// the empty catch skips them and the search goes on.
					System.Globalization.RegionInfo regionInfo = new System.Globalization.RegionInfo(culture.LCID);

					// Only the region's code is upper-cased, and == is an ordinal, case-sensitive
					// test, so c must already be upper case: "EUR" can match but "eur" never does.
					if (regionInfo.ISOCurrencySymbol.ToUpper() == c)
					{
						return culture;
					}
				}
				catch { }
			}

			return TranslationManager.Instance.CurrentLanguage;
		}

        private void listBoxFeatures_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Asks the host to create a project for the list item whose ElementId matches the clicked
        /// button's Uid, then closes the dialog with true.
        /// </summary>
        private void btnCreateProject_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;

            // A button inside an item template identifies its row by Uid, which must equal the
            // item's ElementId as text; the first match wins.
            for (int i = 0; i < this.listBoxFeatures.Items.Count; i++)
            {
                ListBoxSubscriptionItem item = (ListBoxSubscriptionItem)this.listBoxFeatures.Items[i];

                if (item == null || item.ElementId.ToString() != button.Uid)
                {
                    continue;
                }

                // Without a host the matched item is ignored, but the dialog still closes.
                if (this.mPluginInstance != null)
                {
                    this.mPluginInstance.ExecuteSubscriptionCreateProject(item.ID.ToString());
                }

                break;
            }

            // Set with no try block and whether or not an item matched, so this handler expects
            // the dialog to have been shown modally.
            this.DialogResult = true;
        }

        /// <summary>
        /// Same lookup as the create handler but calls the host's open action; it is also reached
        /// from a double-click through a synthetic button.
        /// </summary>
        private void btnOpenProject_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;

            Mouse.OverrideCursor = Cursors.Wait;

            for (int i = 0; i < this.listBoxFeatures.Items.Count; i++)
            {
                ListBoxSubscriptionItem item = (ListBoxSubscriptionItem)this.listBoxFeatures.Items[i];

                // A null host makes every row skip, so the loop ends with no call, and the dialog
                // still closes with true.
                if (item == null || item.ElementId.ToString() != button.Uid || this.mPluginInstance == null)
                {
                    continue;
                }

                this.mPluginInstance.ExecuteSubscriptionOpenProject(item.ID.ToString());

                break;
            }

            Mouse.OverrideCursor = null;

            this.DialogResult = true;
        }

        /// <summary>
        /// Prices the cancellation of the single item whose ElementId matches the clicked button's
        /// Uid. It queues that one ID, compares the price at the current total with the price at
        /// one fewer, and shows the confirmation page.
        /// </summary>
        private void btnCancelSubscription_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;

            // Cleared first so only this one item is queued, whatever earlier selections added.
            this.mDescriptionCollection.Clear();

            for (int i = 0; i < this.listBoxFeatures.Items.Count; i++)
            {
                ListBoxSubscriptionItem item = (ListBoxSubscriptionItem)this.listBoxFeatures.Items[i];

                if (item == null || item.ElementId.ToString() != button.Uid)
                {
                    continue;
                }

                this.mDescriptionCollection.Add(item.ID.ToString());

                Mouse.OverrideCursor = Cursors.Wait;

                int countTotal = 0;
                string lastPriceResponse = "";
                string newPriceResponse = "";

                try
                {
                    countTotal = RegSys4.Instance.GetSubscriptionQuantityTotal();
                    RegSys4.Instance.GetSubscriptionQuantityAvailable();
                    lastPriceResponse = RegSys4.Instance.GetSubscriptionQuantityPrice(RegSys4.Instance.GetSubscriptionQuantityTotal());
                    // Example: with a server total of 4, the new price is asked for 3, since
                    // exactly one ID is queued.
                    newPriceResponse = RegSys4.Instance.GetSubscriptionQuantityPrice(countTotal - this.mDescriptionCollection.Count);
                }
                catch (RegSys4Exception ex)
                {
                    // No-internet returns here; other RegSys4 codes fall through to the
                    // empty-response message.
                    if (ex.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION) {
                        Mouse.OverrideCursor = null;

                        if (this.mOwner == null) {
                            new EMMessageDialog(this.Owner, 
                                                TranslationManager.Instance.Translate("No internet connection.").ToString(),
                                                SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                                SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                        } else {
                            new EMMessageDialog(this.mOwner.Owner,
                                                TranslationManager.Instance.Translate("No internet connection.").ToString(),
                                                SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                                SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                        }
                        return;
                    }
                }

                Mouse.OverrideCursor = null;

                if (string.IsNullOrEmpty(lastPriceResponse) || string.IsNullOrEmpty(newPriceResponse))
                {
                    if (this.mOwner == null) {
                        new EMMessageDialog(this.Owner, 
                                            TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(),
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    } else {
                        new EMMessageDialog(this.mOwner.Owner,
                                            TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(),
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    }
                    return;
                }

                this.CountAvailableLicenses = countTotal;

                XmlDocument xmlResponse = new XmlDocument();
                xmlResponse.XmlResolver = null;
                xmlResponse.LoadXml(lastPriceResponse);
                xmlResponse.DocumentElement.SetAttribute("TotalPriceNetto", "true");

                string lastPriceText = null;
                string lastVatText = null;

                for (int j = 0; j < xmlResponse.DocumentElement.ChildNodes.Count; j++) {
                    if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "TARIFF") {
                        lastPriceText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                    } else if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "VAT") {
                        lastVatText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                    }
                }

                xmlResponse = new XmlDocument();
                xmlResponse.XmlResolver = null;
                xmlResponse.LoadXml(newPriceResponse);
                xmlResponse.DocumentElement.SetAttribute("TotalPriceNetto", "true");

                string newPriceText = null;
                string newVatText = null;

                for (int j = 0; j < xmlResponse.DocumentElement.ChildNodes.Count; j++) {
                    if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "TARIFF") {
                        newPriceText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                    } else if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "VAT") {
                        newVatText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                    }
                }

                this.textFieldLastAmount.Text = countTotal.ToString();
                // New quantity is the total minus the single queued ID.
                this.textFieldNewAmount.Text = (countTotal - this.mDescriptionCollection.Count).ToString();

                System.Globalization.CultureInfo parseCulture = new System.Globalization.CultureInfo("de-DE");
                System.Globalization.CultureInfo ci = TranslationManager.Instance.CurrentLanguage;

                string currency = RegSys4.Instance.GetSubscriptionCurrency();

                if (!string.IsNullOrEmpty(currency))
                {
                    ci = GetCultureInfoByCurrency(currency);
                }

                decimal lastVat = Convert.ToDecimal(lastVatText, parseCulture.NumberFormat);
                decimal lastPrice = Convert.ToDecimal(lastPriceText, parseCulture.NumberFormat);
                decimal newVat = Convert.ToDecimal(newVatText, parseCulture.NumberFormat);
                decimal newPrice = Convert.ToDecimal(newPriceText, parseCulture.NumberFormat);

                decimal lastSum = lastPrice + lastVat;
                decimal newSum = newPrice + newVat;

                this.textFieldLastVat.Text = lastVat.ToString("0.00", ci.NumberFormat);
                this.textFieldLastPrice.Text = lastPrice.ToString("0.00", ci.NumberFormat);
                this.textFieldNewVat.Text = newVat.ToString("0.00", ci.NumberFormat);
                this.textFieldNewPrice.Text = newPrice.ToString("0.00", ci.NumberFormat);
                this.textFieldLastSum.Text = lastSum.ToString("0.00", ci.NumberFormat);
                this.textFieldNewSum.Text = newSum.ToString("0.00", ci.NumberFormat);

                this.gridSubscriptionOverview.Visibility = System.Windows.Visibility.Collapsed;
                this.gridSubscriptionConfirmation.Visibility = System.Windows.Visibility.Visible;

                // Stops after the first matching row, so only one item is priced per click.
                return;
            }
        }

        /// <summary>
        /// Prices the reactivation of the item whose ElementId matches the clicked button's Uid. It
        /// compares the price at the current total with the price at the total plus the number of
        /// queued IDs, then shows the confirmation page.
        /// </summary>
        private void btnReactivateSubscription_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;

            for (int i = 0; i < this.listBoxFeatures.Items.Count; i++)
            {
                ListBoxSubscriptionItem item = (ListBoxSubscriptionItem)this.listBoxFeatures.Items[i];

                if (item == null || item.ElementId.ToString() != button.Uid)
                {
                    continue;
                }

                // Unlike the cancellation path, this list isn't cleared here, so each click adds
                // another ID and the priced increase grows with the list's size.
                this.mSelectedFeaturesCollection.Add(item.ID.ToString());

                Mouse.OverrideCursor = Cursors.Wait;

                int countTotal = 0;
                string lastPriceResponse = "";
                string newPriceResponse = "";

                try
                {
                    countTotal = RegSys4.Instance.GetSubscriptionQuantityTotal();
                    RegSys4.Instance.GetSubscriptionQuantityAvailable();
                    // Uses the total fetched just above, rather than asking the server a second
                    // time as the other handlers do.
                    lastPriceResponse = RegSys4.Instance.GetSubscriptionQuantityPrice(countTotal);
                    newPriceResponse = RegSys4.Instance.GetSubscriptionQuantityPrice(countTotal + this.mSelectedFeaturesCollection.Count);
                }
                catch (RegSys4Exception ex)
                {
                    // Every RegSys4Exception ends this handler, not only the no-internet one; only
                    // that code also shows a message.
                    Mouse.OverrideCursor = null;

                    if (ex.Error == RegSys4Exception.REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION) {
                        if (this.mOwner == null) {
                            new EMMessageDialog(this.Owner, 
                                                TranslationManager.Instance.Translate("No internet connection.").ToString(),
                                                SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                                SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                        } else {
                            new EMMessageDialog(this.mOwner.Owner,
                                                TranslationManager.Instance.Translate("No internet connection.").ToString(),
                                                SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                                SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                        }
                    }
                    return;
                }

                Mouse.OverrideCursor = null;

                if (string.IsNullOrEmpty(lastPriceResponse) || string.IsNullOrEmpty(newPriceResponse))
                {
                    if (this.mOwner == null) {
                        new EMMessageDialog(this.Owner, 
                                            TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(),
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    } else {
                        new EMMessageDialog(this.mOwner.Owner,
                                            TranslationManager.Instance.Translate("An error occurred while retrieving the price list. Please try again.").ToString(),
                                            SyreFenAssembly.EMMessageDialogButtons.ButtonOk,
                                            SyreFenAssembly.EMMessageBoxImage.Error).ShowDialog();
                    }
                    return;
                }

                this.CountAvailableLicenses = countTotal;

                XmlDocument xmlResponse = new XmlDocument();
                xmlResponse.XmlResolver = null;
                xmlResponse.LoadXml(lastPriceResponse);
                xmlResponse.DocumentElement.SetAttribute("TotalPriceNetto", "true");

                string lastPriceText = null;
                string lastVatText = null;

                for (int j = 0; j < xmlResponse.DocumentElement.ChildNodes.Count; j++) {
                    if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "TARIFF") {
                        lastPriceText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                    } else if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "VAT") {
                        lastVatText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                    }
                }

                xmlResponse = new XmlDocument();
                xmlResponse.XmlResolver = null;
                xmlResponse.LoadXml(newPriceResponse);
                xmlResponse.DocumentElement.SetAttribute("TotalPriceNetto", "true");

                string newPriceText = null;
                string newVatText = null;

                for (int j = 0; j < xmlResponse.DocumentElement.ChildNodes.Count; j++) {
                    if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "TARIFF") {
                        newPriceText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                    } else if (xmlResponse.DocumentElement.ChildNodes.Item(j).LocalName == "VAT") {
                        newVatText = xmlResponse.DocumentElement.ChildNodes.Item(j).InnerText;
                    }
                }

                this.textFieldLastAmount.Text = countTotal.ToString();
                // New quantity is the total plus every queued reactivation ID.
                this.textFieldNewAmount.Text = (countTotal + this.mSelectedFeaturesCollection.Count).ToString();

                System.Globalization.CultureInfo parseCulture = new System.Globalization.CultureInfo("de-DE");
                System.Globalization.CultureInfo ci = TranslationManager.Instance.CurrentLanguage;

                string currency = RegSys4.Instance.GetSubscriptionCurrency();

                if (!string.IsNullOrEmpty(currency))
                {
                    ci = GetCultureInfoByCurrency(currency);
                }

                decimal lastVat = Convert.ToDecimal(lastVatText, parseCulture.NumberFormat);
                decimal lastPrice = Convert.ToDecimal(lastPriceText, parseCulture.NumberFormat);
                decimal newVat = Convert.ToDecimal(newVatText, parseCulture.NumberFormat);
                decimal newPrice = Convert.ToDecimal(newPriceText, parseCulture.NumberFormat);

                decimal lastSum = lastPrice + lastVat;
                decimal newSum = newPrice + newVat;

                this.textFieldLastVat.Text = lastVat.ToString("0.00", ci.NumberFormat);
                this.textFieldLastPrice.Text = lastPrice.ToString("0.00", ci.NumberFormat);
                this.textFieldNewVat.Text = newVat.ToString("0.00", ci.NumberFormat);
                this.textFieldNewPrice.Text = newPrice.ToString("0.00", ci.NumberFormat);
                this.textFieldLastSum.Text = lastSum.ToString("0.00", ci.NumberFormat);
                this.textFieldNewSum.Text = newSum.ToString("0.00", ci.NumberFormat);

                this.gridSubscriptionOverview.Visibility = System.Windows.Visibility.Collapsed;
                this.gridSubscriptionConfirmation.Visibility = System.Windows.Visibility.Visible;

                // Stops after the first matching row.
                return;
            }
        }

        /// <summary>
        /// A double-click on an item that offers Open acts like clicking its Open button; rows
        /// without it, such as in-use ones, are ignored.
        /// </summary>
        private void listBoxFeatures_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var selection = this.listBoxFeatures.SelectedItem;
            if (selection == null)
            {
                return;
            }

            ListBoxSubscriptionItem item = (ListBoxSubscriptionItem)selection;

            if (!item.IsButtonOpenVisible)
            {
                return;
            }

            // A throwaway button carries the item's ElementId as its Uid so the open handler's row
            // lookup finds this item.
            Button button = new Button();
            button.Uid = item.ElementId.ToString();

            btnOpenProject_Click(button, e);
        }
    }
}
