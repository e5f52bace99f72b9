/*
 * Builds the license list for a view by reading license XML from the RegSys4 registration
 * singleton and turning each entry into a ProductItemViewModel. The constructor reads the
 * registration model from an attribute on the entry assembly and passes it to LoadData, which only
 * loads data for the Version4 model. LoadData fills Licenses from the LICENSES_OVERVIEW element
 * and Teasers from a LICENSES_TEASER element that directly follows it. For each entry it sets a
 * Bought flag and a visibility flag by asking RegSys4 about owned licenses and conditions.
 * BoughtLicenses and AvailableLicenses are filtered from Licenses each time they are read.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Xml;
using Ralbevel.ApplicationUtils;
using MessageBox = System.Windows.MessageBox;
using System.Diagnostics;
using System.Xml.XPath;
using System.Windows.Controls;
using System.Windows;
using Microsoft.Win32;

namespace SyreFen.ViewModels
{
    class LicenseOverviewViewModel : Photomizer3.Common.NotifyPropertyChangedBase
    {
        /// <summary>
        /// LoadData clears and refills this collection in place, so bindings to the same instance
        /// see the changes; the Licenses setter swaps in a whole new collection and raises the
        /// change notification.
        /// </summary>
        private ObservableCollection<ProductItemViewModel> _licenses = new ObservableCollection<ProductItemViewModel>();
        public ObservableCollection<ProductItemViewModel> Licenses
        {
            get
            {
                return _licenses;
            }
            set
            {
                _licenses = value;
                OnPropertyChanged("Licenses");
            }
        }
        /// <summary>
        /// Each read builds a new collection holding the entries whose Bought flag is set, so
        /// adding to the result does not change _licenses. Nothing in this class raises a change
        /// notification under this property's name.
        /// </summary>
        public ObservableCollection<ProductItemViewModel> BoughtLicenses
        {
            get
            {
                return new ObservableCollection<ProductItemViewModel>(_licenses.Where(x => x.Bought));
            }
            private set { }

        }
        /// <summary>
        /// Counterpart of BoughtLicenses: a new collection of the entries not marked Bought,
        /// rebuilt on every read.
        /// </summary>
        public ObservableCollection<ProductItemViewModel> AvailableLicenses
        {
            get
            {                
                return new ObservableCollection<ProductItemViewModel>(_licenses.Where(x => !x.Bought));
            }
            private set { }
        }

        /// <summary>
        /// Holds the teaser entries from the LICENSES_TEASER element and is refilled in place by
        /// LoadData, like _licenses.
        /// </summary>
        private ObservableCollection<ProductItemViewModel> _teasers = new ObservableCollection<ProductItemViewModel>();
        public ObservableCollection<ProductItemViewModel> Teasers
        {
            get
            {
                return _teasers;
            }
            set
            {
                _teasers = value;
                OnPropertyChanged("Teasers");
            }
        }

        /// <summary>
        /// Without the attribute, the unknown model is passed on, and LoadData then leaves both
        /// collections empty.
        /// </summary>
        public LicenseOverviewViewModel()
        {
            var attribute = (AssemblyEMRegSysVersionAttribute)Attribute.GetCustomAttribute(
                     Assembly.GetEntryAssembly(), typeof(AssemblyEMRegSysVersionAttribute));
            if (attribute != null)
            {
                LoadData(attribute.EMRegSysVersion);
            }
            else
            {
                LoadData(EMREGSYSMODEL.EMRegSysModelUnkown);
            }
        }

        /// <summary>
        /// Any model other than Version4 falls through without touching Licenses or Teasers. Fetch
        /// errors return before the collections are cleared, so the previous entries stay. Parse
        /// errors are caught after clearing, so entries added before the error remain.
        /// </summary>
        public void LoadData(EMREGSYSMODEL emRegSysModel = EMREGSYSMODEL.EMRegSysModelUnkown)
        {
            string overView = "";

            if (emRegSysModel == EMREGSYSMODEL.EMRegSysModelVersion4)
            {
                // The instance is read here and checked again at the next step. If it is null,
                // overView stays empty, LoadXml below throws, and the outer catch logs it after
                // both lists have already been cleared.
                var regSys4 = Ralbevel.Registration.RegSys4.RegSys4.Instance;

                // Load LicenseInfo Data
                try
                {
                    if (Ralbevel.Registration.RegSys4.RegSys4.Instance != null)
                    {
                        overView = regSys4.GetAvailableLicenseInfoXML();
                    }
                }
                catch (Exception ex)
                {
                    Ralbevel.ApplicationUtils.AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Critical, 0, ex.Message);
                    return;
                }

                // Clearing happens only after the XML was fetched without an exception.
                Licenses.Clear();
                Teasers.Clear();

                try
                {
                    var xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(overView);
                    // Follows the chain of first children down from the root until it reaches an
                    // element named LICENSES_OVERVIEW or a node with no children. If the name is
                    // never found, the loop stops at a leaf, and its empty child list yields no
                    // licenses.
                    XmlNode firstChild = xmlDoc.DocumentElement;
                    while (firstChild.Name != "LICENSES_OVERVIEW" && firstChild.HasChildNodes)
                    {
                        firstChild = firstChild.FirstChild;
                    }
                    var licenseInfoNodes = firstChild.ChildNodes;
                    for (int i = 0; i < licenseInfoNodes.Count; ++i)
                    {
                        var licenseInfoNode = licenseInfoNodes.Item(i);
                        // The constructor receives the child's index and a flag that is true only
                        // for the last child, e.g. with 3 children the third gets (2, true).
                        var license = new ProductItemViewModel(i, i + 1 == licenseInfoNodes.Count);

                        // The currency price element is matched only if it comes after CURRENCY,
                        // because its name is built when CURRENCY is read. With CURRENCY "USD" the
                        // loop then looks for LICENSE_PRICE_USD. With CURRENCY "EUR", the
                        // LICENSE_PRICE_EUR element matches this earlier branch and fills price
                        // rather than eurPrice.
                        string licenseCurrency = "";
                        string id = null;
                        string name = null;
                        string infoLink = null;
                        string buyLink = null;
                        string price = null;
                        string eurPrice = "";
                        string visbilityCondition = "";
                        string licenseIdWithSameFeatures = "";


                        var licenseNodes = licenseInfoNode.ChildNodes;
                        for (int j = 0; j < licenseNodes.Count; ++j)
                        {
                            var licenseNode = licenseNodes.Item(j);
                            if (licenseNode.LocalName == "ID")
                            {
                                id = licenseNode.InnerText;
                            }
                            else if (licenseNode.LocalName == "NAME")
                            {
                                name = licenseNode.InnerText;
                            }
                            else if (licenseNode.LocalName == "LICENSE_INFO_URL")
                            {
                                infoLink = licenseNode.InnerText;
                            }
                            else if (licenseNode.LocalName == "CURRENCY")
                            {
                                licenseCurrency = "LICENSE_PRICE_" + licenseNode.InnerText;
                            }
                            else if (licenseNode.LocalName == licenseCurrency)
                            {
                                price = licenseNode.InnerText;
                            }
                            else if (licenseNode.LocalName == "LICENSE_PRICE_EUR")
                            {
                                eurPrice = licenseNode.InnerText;
                            }
                            else if (licenseNode.LocalName == "LICENSE_BUY_URL")
                            {
                                buyLink = licenseNode.InnerText;
                            }
                            else if (licenseNode.LocalName == "LICENSE_OVERVIEW_VISIBLE_CONDITION")
                            {
                                visbilityCondition = licenseNode.InnerText;
                            }
                            else if (licenseNode.LocalName == "LICENSE_IDS_WITH_SAME_FEATURES")
                            {
                                licenseIdWithSameFeatures = licenseNode.InnerText;
                            }
                        }

                        license.Id = id;
                        // The display name is a resource key built from the ID, e.g. ID "12" gives
                        // "IDS_TXT_T0_LICENSE_NAME_12". The NAME element is used only for the
                        // ownership check below. A missing ID makes id null, and ToString throws
                        // into the outer catch, which ends loading for all later entries.
                        license.Name = "IDS_TXT_T0_LICENSE_NAME_" + id.ToString();
                        license.InfoLink = infoLink;
                        // Falls back to the EUR price when the currency price is missing or blank.
                        // If both are missing, Price becomes an empty string.
                        if(String.IsNullOrWhiteSpace(price))
                        {
                            price = eurPrice;
                        }
                        license.Price = price;
                        license.BuyLink = buyLink;
                        // Bought is only ever set to true in this method; every node gets a new
                        // item, so an entry that matches nothing keeps the item's default.
                        if (regSys4.IsNamedLicenseAvailable(name))
                        {
                            license.Bought = true;
                        }

                        // Marks the entry as bought if any license ID in the semicolon-separated
                        // list is available, e.g. "A;B" checks A and then B and stops at the first
                        // match.
                        if (!String.IsNullOrWhiteSpace(licenseIdWithSameFeatures))
                        {
                            foreach (string subLicense in licenseIdWithSameFeatures.Split(';').AsEnumerable())
                            {
                                if (regSys4.IsNamedLicenseAvailable(subLicense))
                                {
                                    license.Bought = true;
                                    break;
                                }
                            }
                        }

                        // Visibilty is assigned only when a condition is given; otherwise the item
                        // keeps its default value.
                        if (!String.IsNullOrWhiteSpace(visbilityCondition))
                        {
                            license.Visibilty = regSys4.EvaluateCondition(visbilityCondition);                            
                        }

                        Licenses.Add(license);
                    }

                    // Teasers are read only when LICENSES_TEASER is the node directly after
                    // LICENSES_OVERVIEW; any other sibling leaves Teasers empty.
                    firstChild = firstChild.NextSibling;

                    if (firstChild != null && firstChild.Name == "LICENSES_TEASER")
                    {
                        licenseInfoNodes = firstChild.ChildNodes;
                        for (int i = 0; i < licenseInfoNodes.Count; ++i)
                        {
                            var licenseInfoNode = licenseInfoNodes.Item(i);
                            // Same parsing as the overview loop, but there is no list of IDs with
                            // the same features, and the visibility condition comes from
                            // LICENSE_TEASER_VISIBLE_CONDITION.
                            var license = new ProductItemViewModel(i, i + 1 == licenseInfoNodes.Count);

                            string licenseCurrency = "";
                            string id = null;
                            string name = null;
                            string infoLink = null;
                            string buyLink = null;
                            string price = null;
                            string eurPrice = "";
                            string visbilityCondition = "";

                            var licenseNodes = licenseInfoNode.ChildNodes;
                            for (int j = 0; j < licenseNodes.Count; ++j)
                            {
                                var licenseNode = licenseNodes.Item(j);
                                if (licenseNode.LocalName == "ID")
                                {
                                    id = licenseNode.InnerText;
                                }
                                else if (licenseNode.LocalName == "NAME")
                                {
                                    name = licenseNode.InnerText;
                                }
                                else if (licenseNode.LocalName == "LICENSE_INFO_URL")
                                {
                                    infoLink = licenseNode.InnerText;
                                }
                                else if (licenseNode.LocalName == "CURRENCY")
                                {
                                    licenseCurrency = "LICENSE_PRICE_" + licenseNode.InnerText;
                                }
                                else if (licenseNode.LocalName == licenseCurrency)
                                {
                                    price = licenseNode.InnerText;
                                }
                                else if (licenseNode.LocalName == "LICENSE_PRICE_EUR")
                                {
                                    eurPrice = licenseNode.InnerText;
                                }
                                else if (licenseNode.LocalName == "LICENSE_BUY_URL")
                                {
                                    buyLink = licenseNode.InnerText;
                                }
                                else if (licenseNode.LocalName == "LICENSE_TEASER_VISIBLE_CONDITION")
                                {
                                    visbilityCondition = licenseNode.InnerText;
                                }
                            }

                            license.Id = id;
                            // As in the overview loop, a teaser without an ID throws here and
                            // stops loading the remaining teasers.
                            license.Name = "IDS_TXT_T0_LICENSE_NAME_" + id.ToString();
                            license.InfoLink = infoLink;
                            if (String.IsNullOrWhiteSpace(price))
                            {
                                price = eurPrice;
                            }
                            license.Price = price;
                            license.BuyLink = buyLink;
                            if (regSys4.IsNamedLicenseAvailable(name))
                            {
                                license.Bought = true;
                            }
                            if (!String.IsNullOrWhiteSpace(visbilityCondition))
                            {
                                license.Visibilty = regSys4.EvaluateCondition(visbilityCondition);
                            }

                            Teasers.Add(license);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Logged at Error level, while a fetch failure above is logged as Critical.
                    // Entries added before the exception stay in the collections.
                    Ralbevel.ApplicationUtils.AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Error, 0, e.Message);
                }
            }
        }
    }
}
