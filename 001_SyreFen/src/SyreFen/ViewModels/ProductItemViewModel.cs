/*
 * Holds one product entry for data binding: its id, price, translated name, purchase flag, buy and
 * info links, and its position in a list, with each setter raising a change notification. The
 * constructor fixes the position and the first and last flags, and IsEven is computed from
 * Position. Two relay commands, each created on first read, open the buy link and the info link
 * through the shell. Each command is enabled only when its link is non-empty and contains neither
 * a space nor the text <None>. Before opening, the buy link has its bracketed culture placeholders
 * filled from the current translation language.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Input;

namespace SyreFen.ViewModels
{
    class ProductItemViewModel : Photomizer3.Common.NotifyPropertyChangedBase
    {
        private string id;
        private string price;
        private string name;
        private bool bought;
        private string buyLink;
        private string infoLink;
        private bool visibilty;
        private bool isFirstItem;
        private bool isLastItem;
        /// <summary>
        /// Backing field for BuyCommand; it stays null until that property is first read.
        /// </summary>
        private ICommand loginOnWebPageToProlongCommand;
        /// <summary>
        /// Backing field for BuyInfoCommand; it stays null until that property is first read.
        /// </summary>
        private ICommand buyInfoProductCommand;

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                OnPropertyChanged("New Type Name");
            }
        }
        public string Price
        {
            get
            {
                return price;
            }
            set
            {
                price = value;
                OnPropertyChanged("New Type Name");
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // The stored value is the translation of the key that was passed in, so reading
                // Name back gives the translated text rather than the raw key.
                this.name = Ralbevel.Localization.TranslationManager.Instance.GetString(value);
                OnPropertyChanged("New Type Name");
            }
        }
        public bool Bought
        {
            get
            {
                return bought;
            }
            set
            {
                bought = value;
                OnPropertyChanged("New Type Name");
            }
        }
        public string BuyLink
        {
            get
            {
                return buyLink;
            }
            set
            {
                buyLink = value;
                OnPropertyChanged("New Type Name");
            }
        }
        public string InfoLink
        {
            get
            {
                return infoLink;
            }
            set
            {
                infoLink = value;
                OnPropertyChanged("New Type Name");
                OnPropertyChanged("New Type Name");
            }
        }
        /// <summary>
        /// True only when InfoLink is non-null, non-empty, has no space and does not contain
        /// &lt;None&gt;; for example, "&lt;None&gt;" and "a b" both give false. This is the same
        /// test that CanBuyInfoForItem uses.
        /// </summary>
        public bool InfoExists
        {
            get
            {
                if (InfoLink != null )
                {
                    if (InfoLink.Length > 0 && !(InfoLink.Contains(" ") || InfoLink.Contains("<None>")))
                    {
                        return true;
                    }
                }
                return false;
            }
            set
            {
                // The assigned value is ignored, because the result is always computed from
                // InfoLink; setting it only raises a notification.
                OnPropertyChanged("New Type Name");
            }
        }
        public bool Visibilty
        {
            get
            {
                return visibilty;
            }
            set
            {
                visibilty = value;
                OnPropertyChanged("New Type Name");
            }
        }
        
        /// <summary>
        /// The first flag is derived from position 0, while the last flag must come from the
        /// caller, since one item cannot know the list length.
        /// </summary>
        public ProductItemViewModel(int position, bool isLast)
        {
            this.position = position;
            this.isFirstItem = position == 0;
            this.isLastItem = isLast;
        }

        private int position = 0;
        public int Position
        {
            get
            {
                return position;
            }
            set
            {
                // Changing Position does not recompute isFirstItem, which keeps the value from
                // construction.
                position = value;
                OnPropertyChanged("New Type Name");
                OnPropertyChanged("New Type Name");
            }
            }
           
        public bool IsEven
        {
            get
            {
                // Position 0 or 4 gives true and 3 gives false; in C#, -1 % 2 is -1, so negative
                // odd positions also give false.
                return this.Position % 2 == 0;
            }
            set
            {
                OnPropertyChanged("New Type Name");
            }
        }

        public bool IsFirstItem
        {
            get
            {
                return isFirstItem;
            }
            set
            {
                isFirstItem = value;
                OnPropertyChanged("New Type Name");
            }
        }

        public bool IsLastItem
        {
            get
            {
                return isLastItem;
            }
            set
            {
                isLastItem = value;
                OnPropertyChanged("New Type Name");
            }
        }

        /// <summary>
        /// Command to open the buy link of the item in the browser.
        /// </summary>
        public virtual ICommand BuyCommand
        {
            get
            {
                // The command is built once and cached, so every binding that reads BuyCommand
                // gets the same instance.
                if (this.loginOnWebPageToProlongCommand == null)
                {
                    this.loginOnWebPageToProlongCommand = new Ralbevel.Mvvm.RelayCommand(this.BuyItem, this.CanBuyItem);
                }

                return this.loginOnWebPageToProlongCommand;
            }
        }

        /// <summary>
        /// Buys the item 
        /// </summary>
        /// <param name="c">The event argument</param>
        private void BuyItem(object c)
        {
            // Each replacement is written back through the BuyLink setter, so the placeholders are
            // replaced in the stored link for good and a later click finds none left. For a
            // culture such as de-DE, [culture] becomes de-DE, [dealerName] becomes deu and
            // [language] becomes de.
            BuyLink = BuyLink.Replace("[culture]", Ralbevel.Localization.TranslationManager.Instance.CurrentLanguage.ToString());
            BuyLink = BuyLink.Replace("[cultureLower]", Ralbevel.Localization.TranslationManager.Instance.CurrentLanguage.ToString().ToLower());
            BuyLink = BuyLink.Replace("[cultureUpper]", Ralbevel.Localization.TranslationManager.Instance.CurrentLanguage.ToString().ToUpper());
            BuyLink = BuyLink.Replace("[dealerName]", Ralbevel.Localization.TranslationManager.Instance.CurrentLanguage.ThreeLetterISOLanguageName);
            BuyLink = BuyLink.Replace("[dealerNameLower]", Ralbevel.Localization.TranslationManager.Instance.CurrentLanguage.ThreeLetterISOLanguageName.ToLower());
            BuyLink = BuyLink.Replace("[dealerNameUpper]", Ralbevel.Localization.TranslationManager.Instance.CurrentLanguage.ThreeLetterISOLanguageName.ToUpper());
            BuyLink = BuyLink.Replace("[language]", Ralbevel.Localization.TranslationManager.Instance.CurrentLanguage.TwoLetterISOLanguageName);
            BuyLink = BuyLink.Replace("[languageLower]", Ralbevel.Localization.TranslationManager.Instance.CurrentLanguage.TwoLetterISOLanguageName.ToLower());
            BuyLink = BuyLink.Replace("[languageUpper]", Ralbevel.Localization.TranslationManager.Instance.CurrentLanguage.TwoLetterISOLanguageName.ToUpper());
            // LCID is the numeric culture identifier, for example 1031 for de-DE.
            BuyLink = BuyLink.Replace("[langAsNumber]", Ralbevel.Localization.TranslationManager.Instance.CurrentLanguage.LCID.ToString());
            // UseShellExecute lets the operating system open the link with its default handler
            // instead of treating it as an executable path.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(BuyLink) { UseShellExecute = true });
        }
        private bool CanBuyItem(object c)
        {
         
            // Enables the buy command only for a non-empty link that has no space and does not
            // contain <None>; a null link disables it.
            if (BuyLink != null && BuyLink.Length > 0 && !(BuyLink.Contains(" ") || BuyLink.Contains("<None>")))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public  virtual ICommand BuyInfoCommand
        {
            get
            {
                if (this.buyInfoProductCommand== null)
                {
                    this.buyInfoProductCommand = new Ralbevel.Mvvm.RelayCommand(this.BuyInfoForItem, this.CanBuyInfoForItem);
                }

                return this.buyInfoProductCommand;
            }
        }

        private void BuyInfoForItem(object c)
        {

            // Opens InfoLink as given; no placeholders are replaced here, unlike in BuyItem.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(this.InfoLink) { UseShellExecute = true });
        }
        private bool CanBuyInfoForItem(object c)
        {
            if (InfoLink != null && InfoLink.Length > 0 && !(InfoLink.Contains(" ") || InfoLink.Contains("<None>")))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
