/*
 * Drives the registration window. On load it asks the registration component, through
 * string-returning reflection calls, for the license text, pulls a key number and a date out of
 * that text, and rewrites the license label according to which license kind the text names. The
 * five key boxes are joined into one serial and split on dashes. Each piece either opens a browser
 * page whose address ProdWallUrl builds, acts as a command word, or is passed on for registration,
 * which then switches the view model and buttons to the registered state. CalculateDate fills the
 * shared AppHelper singleton with a central time and, when the first time lookup fails, with a
 * request address built from machine and application details that are hashed with
 * CalculateMD5Hash. DownloadFileCompleted turns downloaded addon XML into the addon view model and
 * notification texts, while the remaining handlers move focus between key boxes and size or move
 * the window.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;
using Ralbevel.Registration.RegSys;
using Ralbevel.Registration.RegSys4;


namespace Ralbevel.ApplicationAssembly
	{
	/// <summary>
	/// Interaction logic for the Registration Dialog Window.
	/// This Window is the main interface that is used to register
	/// and unregister the product. It includes functions to check
	/// important information from our servers.
	/// </summary>
	public partial class EMRegistrationDialog : Window
		{
		/// <summary>
		/// Constructor
		/// </summary>
		public EMRegistrationDialog()
			{
			// initializes components
			this.InitializeComponent();
			// we set the owner window
			// important for dialog rendering on multi monitor systems
			this.Owner = System.Windows.Application.Current.MainWindow;
			}

		/// <summary>
		/// Every value used here comes back as a string from a reflection call. The label first
		/// gets the raw license text. The if/else-if chain further down then overwrites it with the
		/// branch that matches, and its last else clears the label when no license kind is
		/// recognised.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
			{
			/// Used to show License Info
			string license = SyreFenAssembly.Instance.CallEmRegSysReflection("GetRegInfo");
			txtLICENSEType.Text = license;
			// Only an exact match on the not-registered text hides the license close button and
			// its caption; any other license text leaves both visible.
			if (license == "License Type: Not Registered")
				{
				btnCloseLicense.Visibility = Visibility.Hidden;
				btnCloseLicenseText.Visibility = Visibility.Hidden;
				}

			string codedPlatform = SyreFenAssembly.Instance.CallEmRegSysReflection("GetApplicationName");
			txtLICENSEType.Text = license;
			txtKeyExpireDate.Text = "";

			string mtlString = SyreFenAssembly.Instance.CallEmRegSysReflection("IfApplicationIsMultitouchLicensed");
			
			// Used only by the time-limited branch, where it is split on '.'. That branch needs at
			// least three dot-separated parts, which it rejoins with '/'.
			string ATPAtomDate = SyreFenAssembly.Instance.CallEmRegSysReflection("AtomExpiryDate");
			// parse for key number
			var lkeynumb = System.Text.RegularExpressions.Regex.Match(license, @"\d+");
			string keynumber = lkeynumb.Value;
			// Upper-cased copy used for case-insensitive Contains checks and, in several branches,
			// as the leading part of the rebuilt label text.
			string lkeydate = license.ToUpper();
			
			// Matches two digits, two digits and four digits separated by '/' or '-' as a whole
			// word, such as "dd/mm/yyyy". Only the first match in the license text is kept; with
			// no match keydate is empty.
			var regexp = @"\b(\d{2})[/-](\d{2})[/-](\d{4})\b";
			// parse for expiry date
			var lkeydates = System.Text.RegularExpressions.Regex.Match(license, regexp);
			string keydate = lkeydates.Value;


			string[] strYearSplit;


			string licensedate = "";

			// Check if License is Demo
			if (lkeydate.Contains(UtilsFunctions.emDemoText.ToUpper()))
				{
				txtLICENSEType.Text = license + " " + keydate;
				}


            // Check if it is Subscription License and display expiry date if given error
			if (license.ToUpper().Contains(Ralbevel.Registration.RegSys4.RegSys4.EMSubText.ToUpper()))
				{
				// Inside a subscription license, only the expired form (text containing the first
				// error text) is rewritten. Both error texts are removed from the upper-cased
				// license and " / Expired: " plus the found date is appended. Otherwise the label
				// keeps what was set before.
				if (lkeydate.Contains(Ralbevel.Registration.RegSys4.RegSys4.EMSubErrText1.ToUpper()))
					{
					string lsubexpiry = license.ToUpper().Replace(Ralbevel.Registration.RegSys4.RegSys4.EMSubErrText1.ToUpper(), "")
					.Replace(Ralbevel.Registration.RegSys4.RegSys4.EMSubErrText2.ToUpper(), "");

					txtLICENSEType.Text = lsubexpiry + " / Expired: " + keydate;
					}
				}
			else if ((license.ToUpper().Contains(Ralbevel.Registration.RegSys4.RegSys4.EMAtomTimeText1.ToUpper()))
                     && (license.ToUpper().Contains(Ralbevel.Registration.RegSys4.RegSys4.EMDemoText.ToUpper()))
			         && (!string.IsNullOrEmpty(keydate)))
				{
			
				// For a time-limited demo that has a date, every "DEMO" in the upper-cased text
				// gets the expiry appended. For example "... DEMO" with keydate "aa/bb/yyyy"
				// becomes "... DEMO - Expires aa/bb/yyyy".
				txtLICENSEType.Text = license.ToUpper().Replace("DEMO", string.Format($"DEMO - Expires {keydate}"));

				}

			else if (license.ToUpper().Contains(Ralbevel.Registration.RegSys4.RegSys4.EMAtomTimeText1.ToUpper()))
				{
					
				// Filled only when the separately queried date is used; it stays empty otherwise,
				// so nothing extra is appended.
				string ATPATomlicensedate = "";

				// licensedate holds the full license text here. The expired case below prefixes
				// the error text to this whole text.
				licensedate = license;
				

				DateTime dtParse;
				// With no date in the license text, the label is built from the separately queried
				// date. When that is empty as well, the label keeps its earlier text.
				if (string.IsNullOrEmpty(keydate))
					{
					if (!string.IsNullOrEmpty(ATPAtomDate))
						{
                       
						strYearSplit = ATPAtomDate.Split('.');
						// Turns three dot-separated parts into the same three parts joined by '/',
						// for example "aa.bb.yyyy" becomes "aa/bb/yyyy". Any parts after the third
						// are dropped.
						licensedate = (strYearSplit[0] + '/' + strYearSplit[1] + '/' + strYearSplit[2]);

                        ATPATomlicensedate = " " + licensedate;
						// No separator is put between the upper-cased license text and the key
						// number; the date follows after a single space.
						txtLICENSEType.Text = lkeydate + keynumber + ATPATomlicensedate;
						}
					}
				else
					{
					strYearSplit = keydate.Split('/');
					// Swaps the first two fields, so "aa/bb/yyyy" becomes "bb/aa/yyyy", before it
					// is parsed.
					keydate = (strYearSplit[1] + '/' + strYearSplit[0] + '/' + strYearSplit[2]);
				
					// TryParse and Convert.ToDateTime both use the current culture, so whether the
					// swapped order reads as day/month or month/day depends on system settings. An
					// unparsable date leaves only the license text and the key number.
					if (DateTime.TryParse(keydate, out dtParse))
						{
						
						DateTime boguntyd = Convert.ToDateTime(keydate);
						// A date on or before today's UTC date counts as expired: the error text
						// is put in front of the full license text and the label turns red. The
						// red brush stays for the rest of the window's life.
						if (boguntyd.Date <= DateTime.UtcNow.Date)
							{
							licensedate = string.Concat(Ralbevel.Registration.RegSys4.RegSys4.EMSubErrText1, " ", licensedate);
							txtLICENSEType.Foreground = new SolidColorBrush(Colors.Red);
							txtLICENSEType.Text = lkeydate + keynumber + " " + licensedate;
							}
						else
							{
							
                            // Date still in the future: when the separately queried date exists,
                            // it is appended as " and Expires" plus that date; otherwise only the
                            // license text and key number are shown.
                            if (!string.IsNullOrEmpty(ATPAtomDate))
                            {

                                strYearSplit = ATPAtomDate.Split('.');
                                licensedate = (strYearSplit[0] + '/' + strYearSplit[1] + '/' + strYearSplit[2]);

                                ATPATomlicensedate = " and Expires " + licensedate;

                            }

                            txtLICENSEType.Text = lkeydate + keynumber  + ATPATomlicensedate;
							}
						}
					else
						{
						txtLICENSEType.Text = lkeydate + keynumber;
						}
					}

				}else if (license.ToUpper().Contains(Ralbevel.Registration.RegSys4.RegSys4.EMATPText.ToUpper()))
			    {
				string lkeymtldate = "";
				// The license text with the product marker removed is what appears after the key
				// number; the found date itself is not appended in this branch.
				licensedate = license.ToUpper().Replace(Ralbevel.Registration.RegSys4.RegSys4.EMATPText.ToUpper(), "");
				string licensemtldate = "";
				licensemtldate = licensedate;
				
				DateTime dtParse;
				if (!string.IsNullOrEmpty(keydate))
					{
					strYearSplit = keydate.Split('/');
					// With no date, or fewer than three '/'-separated parts (a date written with
					// '-'), the label keeps the text set before this chain.
					if (strYearSplit != null && strYearSplit.Length > 2)
						{
						keydate = (strYearSplit[1] + '/' + strYearSplit[0] + '/' + strYearSplit[2]);

						if (DateTime.TryParse(keydate, out dtParse))
							{
							DateTime boguntyd = Convert.ToDateTime(keydate);
							// Same expiry rule as the time-limited branch: on or before today's
							// UTC date the error text is added in front and the label turns red.
							if (boguntyd.Date <= DateTime.UtcNow.Date)
								{
								lkeymtldate = string.Concat(Ralbevel.Registration.RegSys4.RegSys4.EMSubErrText1, " ", licensemtldate);
								txtLICENSEType.Foreground = new SolidColorBrush(Colors.Red);
								txtLICENSEType.Text = lkeydate + keynumber + " " + lkeymtldate;
								}
							else
								{
								txtLICENSEType.Text = lkeydate + keynumber + " " + licensemtldate;
								}
							}
						else
							{
							txtLICENSEType.Text = lkeydate + keynumber;
							}
						}
					}
				}
			else
				{
				// No license kind recognised: the label is emptied, which also discards the raw
				// text and any demo text set above.
				txtLICENSEType.Text = "";
				}
		}



		/// <summary>
		/// Acts only while one of the five key boxes holds keyboard focus. Down moves forward and
		/// Up moves backward through KeyUpCaller; all other keys are ignored.
		/// </summary>
		private void KeyUpDownArrow(Key key, TextBox txt1, TextBox txt2, TextBox txt3, TextBox txt4, TextBox txt5)
			{
			if (
				txt1.IsKeyboardFocusWithin == true
				|| txt2.IsKeyboardFocusWithin == true
				|| txt3.IsKeyboardFocusWithin == true
				|| txt4.IsKeyboardFocusWithin == true
				|| txt5.IsKeyboardFocusWithin == true
				)
				{
				if (key.Equals(Key.Down))
					{
					KeyUpCaller(true);
					}
				if (key.Equals(Key.Up))
					{
					KeyUpCaller(false);
					}
				}
			}

		/// <summary>
		/// Moves focus one box along the fixed order txtKey1 to txtKey5. The first box ignores
		/// backward moves and the last ignores forward moves, so focus never wraps around.
		/// </summary>
		private void KeyUpCaller(bool forward)
			{
			if (this.txtKey1.IsKeyboardFocusWithin == true)
				{
				if (forward == true)
					{
					this.txtKey2.Focus();
					}
				}
			else if (this.txtKey2.IsKeyboardFocusWithin == true)
				{
				if (forward == true)
					{
					this.txtKey3.Focus();
					}
				else
					{
					this.txtKey1.Focus();
					}
				}
			else if (this.txtKey3.IsKeyboardFocusWithin == true)
				{
				if (forward == true)
					{
					this.txtKey4.Focus();
					}
				else
					{
					this.txtKey2.Focus();
					}
				}
			else if (this.txtKey4.IsKeyboardFocusWithin == true)
				{
				if (forward == true)
					{
					this.txtKey5.Focus();
					}
				else
					{
					this.txtKey3.Focus();
					}
				}
			else if (this.txtKey5.IsKeyboardFocusWithin == true)
				{
				if (forward == false)
					{
					this.txtKey4.Focus();
					}
				}
			}

		/// <summary>
		/// Gets the license key content as string
		/// </summary>
		/// <returns>The key as string</returns>
		protected string getKeyAsString()
			{
			// Joins the five boxes with no separator, for example "ABCD" and "EFGH" give
			// "ABCDEFGH...". The only dashes in the result are those the user typed, so CheckKey
			// sees several words only when dashes were entered.
			string ret = "";
			ret += txtKey1.Text;
			ret += txtKey2.Text;
			ret += txtKey3.Text;
			ret += txtKey4.Text;
			ret += txtKey5.Text;
			return ret;
			}

		/// <summary>
		/// Checks a given word for "AID-"
		/// </summary>
		protected void CheckIfWordIsAddon(string word)
			{
			

			#region checks for AID-
			// A word that starts with the app-ID prefix has its first four characters removed
			// before it is compared with each addon's AddonID. Only exact matches are handled, and
			// an addon whose ID appears twice in the list is handled twice.
			if (word.ToUpper().StartsWith(UtilsFunctions.emAppIDText) == true)
                {
                string appName = AppHelper.Instance.FullApplication;
                word = word.Substring(4);
				foreach (SyreFen.DataModels.AddonDataModel addonDataModel in SyreFen.ViewModels.AddonViewModel.Instance.Addons)
					{
					if (addonDataModel.AddonID == word)
					    {
						switch (word)
							{
							// This addon opens a page only for the lite edition name strings: the
							// obsolete page when the obsolete flag is "1", otherwise the add page.
							// Any other edition does nothing.
							case "0001":
								{
								if (appName.ToUpper() == "E.M.P. LITE" || appName.ToUpper() == "E.M.P.LITE")
									{
									if (addonDataModel.AddonObsolete == "1")
										{
										Process.Start(this.ProdWallUrl("obsolete", word, AppHelper.Instance.FullApplication));
										}
									else
										{
										Process.Start(this.ProdWallUrl("add", word, AppHelper.Instance.FullApplication));
										}
									}
								}
								break;
							// Same two-way choice as above, but only for the basic edition name;
							// other editions open nothing.
							case "0049":
								{
								if (appName.ToUpper() == "E.M.P. BASIC")
									{
									if (addonDataModel.AddonObsolete == "1")
										{
										Process.Start(this.ProdWallUrl("obsolete", word, AppHelper.Instance.FullApplication));
										}
									else
										{
										Process.Start(this.ProdWallUrl("add", word, AppHelper.Instance.FullApplication));
										}
									}
								}
								break;
							default:
								{
								// bIsUnlicensed starts false. It becomes true when the addon's
								// availability flag for the current edition is "0", and always for
								// names outside the three listed editions. An obsolete addon takes
								// precedence, then an unlicensed one opens the add page, and the
								// rest open the store page.
								bool bIsUnlicensed = false;
								if (appName.ToUpper() == "E.M.P. BASIC" || appName.ToUpper() == "E.M.P. LITE" || appName.ToUpper() == "E.M.P.LITE")
									{
									if (addonDataModel.AddonsAvailableforLite == "0" && appName.ToUpper() == "E.M.P. LITE")
										{
										bIsUnlicensed = true;
										}
									if (addonDataModel.AddonsAvailableforlocked == "0" && appName.ToUpper() == "E.M.P. BASIC")
										{
										bIsUnlicensed = true;
										}
									// This flag covers all three edition names, so "0" here marks
									// the addon unlicensed even when the edition-specific flags
									// above are not "0".
									if ((addonDataModel.AddonsAvailableforBasic == "0") && (appName.ToUpper()== "E.M.P. BASIC" || appName.ToUpper()== "E.M.P. LITE" || appName.ToUpper()== "E.M.P.LITE"))
                                    {
										bIsUnlicensed = true;
										}
									}
								else
									{
                                    bIsUnlicensed = true;
                                    }
								if (addonDataModel.AddonObsolete == "1")
									{
									Process.Start(this.ProdWallUrl("obsolete", word, AppHelper.Instance.FullApplication));
									}
								else if (bIsUnlicensed == true)
									{
									Process.Start(this.ProdWallUrl("add", word, AppHelper.Instance.FullApplication));
									}
								else
									{
									Process.Start(this.ProdWallUrl("store", word, AppHelper.Instance.FullApplication));
									}
								}
								break;
							}
						}
					}
				}
			else
				{
				// A word without the prefix opens the page ProdWallUrl gives for numb "1" and this
				// word. CheckKey calls this method for every dash-separated word, so each such
				// word starts its own browser process.
				Process.Start(this.ProdWallUrl("1", word, AppHelper.Instance.FullApplication));
				}
			#endregion

			}

		/// <summary>
		/// Checks and handles license key input from textfields
		/// </summary>
		private void CheckKey()
			{
			string snFullword = getKeyAsString();
			// Upper-casing happens before the split, so command words match regardless of the case
			// the user typed.
			string[] SNlist = snFullword.ToUpper().Split('-');

			// check for blacklisted strings and SNIP SN from word
			#region Check for blacklist
			foreach (string word in SNlist)
                {
                // Each word goes through CheckIfWordIsAddon first, so one word can open a page
                // there and also match a command below.
                CheckIfWordIsAddon(word);

                // Command words open fixed pages or trigger actions. Every other word reaches the
                // default branch, which registers.
                switch (word)
					{
					case "NEWS3":
                        {
                        Process.Start("http://www.newsletter.example/email");
                        }
                        break;
					case "NEWS1":
						{
                            // Same edition choice as btnNews1_Click: basic edition news, then lite
                            // edition news (also for player type 2), otherwise the generic page.
                            string appName = AppHelper.Instance.FullApplication;
                            int currAppNo = AppHelper.Instance.EmplayerType;
                            if (appName.ToUpper() == "E.M.P. BASIC")
                            {
                                Process.Start(this.ProdWallUrl("basicNews", "1", AppHelper.Instance.FullApplication));
                            }
                            else if (appName.ToUpper() == "E.M.P. LITE" || appName.ToUpper() == "E.M.P.LITE" || currAppNo.Equals(2))
                            {
                                Process.Start(this.ProdWallUrl("liteND", "1", AppHelper.Instance.FullApplication));
                            }
                            else
                            {
                                Process.Start(this.ProdWallUrl("1", "1", AppHelper.Instance.FullApplication));
                            }
                        }
						break;
					case "MSI":
						{	
								Process.Start(this.ProdWallUrl("msi", "1", AppHelper.Instance.FullApplication));
							break;
						}
					case "ADDONS":
						{
							// Selects the addons toggle button instead of opening a page.
							this.btnKeyAddons.IsChecked = true;
							break;
						}
					case "STARTDEMO":
						{
							this.StartDemo();
							break;
						}
					default:
						{
						// Default branch: the app-ID box and four further key boxes are compared
						// with fixed combinations. A match registers through the
						// "RegisterPerVision" call only for the application names listed in the
						// next check; otherwise the translated error text goes to the message
						// area.
						if (this.txtKeyAppID.Text == "AID-0001" &&
						this.txtKeyKey1.Text.ToUpper() == "HPSS" &&
						this.txtKeyKey2.Text.ToUpper() == "WHGK" &&
						this.txtKeyKey3.Text.ToUpper() == "MYXZ" &&
						this.txtKeyKey4.Text.ToUpper() == "FSRU")
							{
							if (AppHelper.Instance.Application == "E.M.P. BASIC" || AppHelper.Instance.Application =="E.M.P. LITE" || AppHelper.Instance.Application =="E.M.P.LITE" || AppHelper.Instance.Application == "Main Music Trainer" || AppHelper.Instance.Application == "MUSIC 4 HEARING TRAINER" || AppHelper.Instance.Application =="HD3" || AppHelper.Instance.Application =="MTL")
								{
								SyreFenAssembly.Instance.CallEmRegSysReflection("RegisterPerVision");
								// refresh ui
								SyreFen.ViewModels.SyreFenViewModel vm = SyreFen.ViewModels.SyreFenViewModel.Instance;
								vm.ApplicationRegisterText = "Successfully registered";
								vm.ApplicationExpireText = "";
								btnCheckKey.IsEnabled = false;
								btnGetDemoLicense.IsEnabled = false;
								btnGetFreeLicense.IsEnabled = false;
								btnStartDemoVersion.IsEnabled = false;
								btnStartFullVersion.IsEnabled = false;
								txtKeyExpireDate.Text = "";
								}
							else
								{
								// showenterkeymessages is true only while btnMessage is being
								// checked, so anything reacting to that change during this call
								// sees it set. It is reset straight afterwards.
								this.showenterkeymessages = true;
								this.txtNewsCount.Text = getTranslation("ShowError");
								this.imgKeyInfo.Visibility = Visibility.Visible;
								this.btnMessage.IsChecked = true;
								this.showenterkeymessages = false;
								}
							}
						else if	(this.txtKeyAppID.Text == "AID-0002" &&
						this.txtKeyKey1.Text.ToUpper() == "TBCU" &&
						this.txtKeyKey2.Text.ToUpper() == "WHGK" &&
						this.txtKeyKey3.Text.ToUpper() == "MYXZ" &&
						this.txtKeyKey4.Text.ToUpper() == "FSRU")
							{
							if (AppHelper.Instance.Application == "E.M.P. LITE" || AppHelper.Instance.Application == "E.M.P. BASIC" || AppHelper.Instance.Application =="E.M.P.LITE" || AppHelper.Instance.Application =="HD3" || AppHelper.Instance.Application =="MTL")
								{
								SyreFenAssembly.Instance.CallEmRegSysReflection("RegisterPerVision");
								// refresh ui
								SyreFen.ViewModels.SyreFenViewModel vm = SyreFen.ViewModels.SyreFenViewModel.Instance;
								vm.ApplicationRegisterText = "Successfully registered";
								vm.ApplicationExpireText = "";
								btnCheckKey.IsEnabled = false;
								btnGetDemoLicense.IsEnabled = false;
								btnGetFreeLicense.IsEnabled = false;
								btnStartDemoVersion.IsEnabled = false;
								btnStartFullVersion.IsEnabled = false;
								txtKeyExpireDate.Text = "";
								}
							else
								{
								this.showenterkeymessages = true;
								this.txtNewsCount.Text = getTranslation("ShowError");
								this.imgKeyInfo.Visibility = Visibility.Visible;
								this.btnMessage.IsChecked = true;
								this.showenterkeymessages = false;
								}
							}
						else if	(this.txtKeyAppID.Text == "AID-0003" &&
						this.txtKeyKey1.Text.ToUpper() == "NDJD" &&
						this.txtKeyKey2.Text.ToUpper() == "QYBC" &&
						this.txtKeyKey3.Text.ToUpper() == "1L5F" &&
						this.txtKeyKey4.Text.ToUpper() == "QQS2")
							{
							if (AppHelper.Instance.Application == "E.M.P.LITE" || AppHelper.Instance.Application == "E.M.P. LITE" || AppHelper.Instance.Application =="E. M. P. L.I.T.E." || AppHelper.Instance.Application =="E M P LITE")
								{
								SyreFenAssembly.Instance.CallEmRegSysReflection("RegisterPerVision");
								// refresh ui
								SyreFen.ViewModels.SyreFenViewModel vm = SyreFen.ViewModels.SyreFenViewModel.Instance;
								vm.ApplicationRegisterText = "Successfully registered";
								vm.ApplicationExpireText = "";
								btnCheckKey.IsEnabled = false;
								btnGetDemoLicense.IsEnabled = false;
								btnGetFreeLicense.IsEnabled = false;
								btnStartDemoVersion.IsEnabled = false;
								btnStartFullVersion.IsEnabled = false;
								txtKeyExpireDate.Text = "";
								}
							else
								{
								this.showenterkeymessages = true;
								this.txtNewsCount.Text = getTranslation("ShowError");
								this.imgKeyInfo.Visibility = Visibility.Visible;
								this.btnMessage.IsChecked = true;
								this.showenterkeymessages = false;
								}
							}
						else
							// normal serial number (not news, not blacklisted)
							{
							// For input that matches no combination, the full joined serial, not
							// the single word, goes to the registration component. Because this
							// branch runs once per word that matched no command, a serial with
							// several such words is passed once for each of them.
							SyreFenAssembly.Instance.CallEmRegSysReflection("RegisterSN", this.getKeyAsString());
							// refresh ui
							SyreFen.ViewModels.SyreFenViewModel vm = SyreFen.ViewModels.SyreFenViewModel.Instance;
							vm.ApplicationRegisterText = "Successfully registered";
							vm.ApplicationExpireText = "";
							btnCheckKey.IsEnabled = false;
							btnGetDemoLicense.IsEnabled = false;
							btnGetFreeLicense.IsEnabled = false;
							btnStartDemoVersion.IsEnabled = false;
							btnStartFullVersion.IsEnabled = false;
							txtKeyExpireDate.Text = "";
							}

						// auto close
						if (SyreFen.ViewModels.SyreFenViewModel.Instance.ShowMessages == false)
							{
							try
								{
									this.DialogResult = false;
								}
							catch (System.Exception ex)
								{
								this.DialogResult = false;
								}
							}
						break;
						}
					}
				}
			#endregion

			}

		System.Windows.Controls.TextBlock[] txtlkser3;
		
		System.Windows.Controls.TextBlock[] txtlvalid;
		
		System.Windows.Controls.TextBlock[] txtlvalid2;
		System.Windows.Controls.TextBlock[] txtlvalid3;
		System.Windows.Controls.TextBlock[] txtlvalid4;
		System.Windows.Controls.TextBlock[] txtlvalid5;
		System.Windows.Controls.TextBlock[] txtlvalid6;
		System.Windows.Controls.TextBlock[] txtlvalid7;
		System.Windows.Controls.TextBlock[] txtlvalid8;
		System.Windows.Controls.TextBlock[] txtlvalid9;
		System.Windows.Controls.TextBlock[] txtlvalid10;

		/// <summary>
		/// Gets the Product Wall URL for E.M.P. applications
		/// </summary>
		/// <param name="numb"> number </param>
		/// <param name="key"> key </param>
		/// <returns> url string </returns>
		protected string ProdWallUrl(string numb, string key, string emcrop)
			{
			// emurl is decrypted on every call and placed after "http:" in most branches, so it
			// supplies the rest of each address. Each branch returns its address only when
			// IsValidUrl accepts it and returns an empty string otherwise.
			string emurl = SyreFenAssembly.Instance.DecryptString("<DECRYPTION_KEY>", "5909C2F7DB4A16F0F97EE860DFC8A06A9B06A71BEB48519F");
			if (numb == "basicNews")
				{
				// The checks run in order and the first match wins: the two news kinds, the
				// obsolete page, the edition names in emcrop, the store kinds, and finally the
				// app-ID page. In the news branches, key is inserted between the scheme and emurl.
				return Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidUrl("http:" + key + emurl + "news/v2/emb-news") == true ? "http:" + key + emurl + "news/v2/emb-news" : "";
				}
			if (numb == "liteND")
				{
				return Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidUrl("http:" + key + emurl + "news/v2/empl-news") == true ? "http:" + key + emurl + "news/v2/empl-news" : "";
				}
			if (numb == "obsolete")
				{
				return Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidUrl("http:" + emurl + "store/1.9/" + "aid-" + key + "-osolete" + "-en") == true ? "http:" + emurl + "store/1.9/" + "aid-" + key + "-osolete" + "-en" : "";
				}
			if (emcrop == "D3" || emcrop == "MTL")
				{
				return Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidUrl("http:" + key + emurl + "news/v2/v3-news") == true ? "http:" + key + emurl + "news/v2/v3-news" : "";
				}
			// Store branch, also taken whenever key is "1", which covers the generic news buttons
			// and the NEWS1 command.
			if (key == "1" || numb == "add" || numb == "store" || numb == "msi" || numb == "rw")
				{
				int currAppNo = AppHelper.Instance.EmplayerType;
				// A null MSIBuild counts as 0; any other value must parse as an int.
				int emmsinum = (AppHelper.Instance.MSIBuild == null ? 0 : int.Parse(AppHelper.Instance.MSIBuild));
				// The msi page uses the stored application language; every other kind translates
				// the current UI language name with KeyLanguageTranslation.
				string langkey = (numb != "msi" ? KeyLanguageTranslation(LanguageManager.Instance.CurrentLanguageName) : AppHelper.Instance.EMLanguage);
				string strip = AppHelper.Instance.AddonDataVersion;
				string striptostring = strip.Replace("v", "").Replace(".", "");
				// AddonDataVersion "v1.10" becomes "110", which is above 19 and selects "1.10";
				// "v1.9" gives 19 and keeps "1.9". A value that is not all digits after stripping
				// makes Convert.ToInt32 throw.
				int numberstr = Convert.ToInt32(striptostring);
				string nextversion = "1.9";
				if (numberstr > 19)
					{
					nextversion = "1.10";
					}
				string emURL = AppHelper.Instance.RegSysAddonsUrl(langkey, AppHelper.Instance.Application, nextversion, currAppNo, emmsinum.ToString());
				// When the helper's address does not end in "-en", it is replaced by a store path
				// built from emurl, the chosen version, key and the language key.
				if (!emURL.EndsWith("-en"))
					{
					emURL = emurl + "store/" + nextversion + "/" + key + "-" + langkey;
					}
				return Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidUrl(emURL) == true ? emURL : "";
				}
			else
				{
				// Remaining kinds open the app-ID page for key under store version 1.9: "aid-",
				// then key, then "-full-en".
				string emurlappid = "aid-" + key + "-full-";
				return Ralbevel.ApplicationUtils.StringExtensionsClass.IsValidUrl("http:" + emurl + "store/1.9/" + emurlappid + "en") == true ? "http:" + emurl + "store/1.9/" + emurlappid + "en" : "";
				}
			}

        /// <summary>
        /// Gets the Time got From Server World Clock API
        /// </summary>

        private void CalculateDate(StringDictionary psettings)
            {
            /*
             * Get Current Time From Server
             */
                DateTime centralTime = DateTime.UtcNow;
                // centralTime starts as the current UTC time. The first attempt reads the Date
                // header of a response from the configured clock address and converts it to the
                // zone named by the TimeZone setting. If the header does not parse, dt stays
                // DateTime.MinValue and is converted as is. Any exception, such as a missing or
                // unknown zone id, moves to the fallback.
                try
                {
                    string timezoneID = psettings["TimeZone"];
                    var request = (HttpWebRequest)WebRequest.Create(AppHelper.Instance.WorldClockAPIUrl);
                    var response = (HttpWebResponse)request.GetResponse();
                    var dtravel = response.Headers["Date"];
                    DateTime dt;
                    DateTime.TryParse(dtravel, out dt);

                    centralTime = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(dt, timezoneID);
                    AppHelper.Instance.CentralisedTime = centralTime;

                }
                catch (Exception ex)
            {
                // Fallback: queries a network time server into UTCTime, then gathers application,
                // OS and machine details into a request address, which ends up as the only entry
                // with ID "newsURL" in AppHelper.URLDataList.
                try {

                const string NtpServer = "pool.ntp.org";

                var client = new TimeServerQuery();
                UTCTime = client.GetNetworkTime(NtpServer);

                var sReqType = "N";
                var sReqState = "A";
                var currTime = DateTime.UtcNow;
                // The device ID is used only through CalculateMD5Hash in everything below, both in
                // PWHASH and in the query values.
                var sReqDeviceID = UtilsFunctions.GetMACAddress();
                var sProtocolVersion = AppHelper.Instance.ProtocolVersion;
                var sApplicationName = AppHelper.Instance.FullApplication;
                var sDataVersion = AppHelper.Instance.AddonDataVersion;
                var sApplicationID = AppHelper.Instance.ApplicationID;
                var sLanguage = AppHelper.Instance.EMLanguage;
                var sAppUpgrade = AppHelper.Instance.AppUpgrade;
                int currAppNo = AppHelper.Instance.EmplayerType;
                string sMSINumber = AppHelper.Instance.MSIBuild;
                var SchemeNumber = Ralbevel.Registration.RegSys.RegSysProtocol.GetSchemeNumber();
                string entryDate = AppHelper.Instance.EntryDate;
                string firstEntryDate = AppHelper.Instance.FirstEntryDate;
                string licensedHDModules = AppHelper.Instance.CheckLicensedHDModules();
                string licensedHDMusicModules = AppHelper.Instance.CheckLicensedHDMusicModules();
                string licensedMOTUModules = AppHelper.Instance.CheckLicensedMOTUModules();
                string langKey = (!string.IsNullOrEmpty(LanguageManager.Instance.CurrentLanguageName) ? KeyLanguageTranslation(LanguageManager.Instance.CurrentLanguageName) : "");
                string couponOrLicenseNumberForRegen = "";
                var sMachine = System.Environment.GetEnvironmentVariable("COMPUTERNAME");
                var sOS = System.Environment.GetEnvironmentVariable("OS");
                // Counts as 64-bit when the processor architecture variable is AMD64 or the 32-bit
                // Program Files variable exists; the second check is also true for a 32-bit
                // process running on a 64-bit system.
                var x64 = ((System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE") == "AMD64") ||
                           !String.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("ProgramFiles(x86)")));
                var sOSName = ""; 
                // Formats the date 30 days ahead as eight digits yyyyMMdd. That value becomes the
                // last segment of PWHASH.
                var URLRepl = currTime.AddDays(30).ToString("yyyyMMdd")
                                                      .Replace("-", "")
                                                      .Replace("_", "")
                                                      .Replace(":", "");
                var sOSBuild = "";
                var sOSSP = "";
                var sOSVersion = "";
                var sOSArch = x64 ? "64-bit" : "32-bit";
                var platform = "";
                string svernew = "v3.8";
                var EXTSN = "";
                NameValueCollection vals2 = new NameValueCollection();

                // Each WMI operating-system record adds its Name to sOSName, which is then cut at
                // the first '|'. The raw name, build, service pack, version and architecture are
                // stored under the WMI.* keys; with several records, the last one wins.
                ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");

                foreach (ManagementObject osInfo in query.Get())
                {
                    sOSName += osInfo.GetPropertyValue("Name");
                    sOSName = sOSName.Split('|')[0];
                    var osName = osInfo.GetPropertyValue("Name");
                    AppHelper.Instance.StoreKeyValue("WMI.Name", osName);
                    var osBuild = osInfo.GetPropertyValue("BuildNumber");
                    AppHelper.Instance.StoreKeyValue("WMI.Build", osBuild);
                    var osSP = osInfo.GetPropertyValue("ServicePackMajorVersion");
                    AppHelper.Instance.StoreKeyValue("WMI.SP", osSP);
                    var osVersion = osInfo.GetPropertyValue("Version");
                    AppHelper.Instance.StoreKeyValue("WMI.Vers", osVersion);
                    var osArch = x64 ? "64-bit" : "32-bit";
                    AppHelper.Instance.StoreKeyValue("WMI.Arch", osArch);


                }
                // Only the MD5 of the trimmed OS name is handed to connectOS.
                connectOS.ConnectToOS(CalculateMD5Hash(sOSName));
                // PWHASH is first written for a new request (type N, state A). sOSVersion is still
                // empty at this point, so its segment is blank.
                AppHelper.Instance.StoreKeyValue("PWHASH", "/" + sReqType + "/" + CalculateMD5Hash(sReqDeviceID) + "/" + sApplicationID + "/" + sDataVersion + "/" + sOSVersion + "/v3.8/" + sLanguage + "/" + sApplicationName + "/" + sReqState + "/" + URLRepl);

                string arrRet = ExternalValuesStore.GetValueFromList("sn");
                // A stored serial or an entry date turns the request into an update (type U), and
                // an entry date also sets state B. PWHASH is then overwritten, with the serial in
                // the segment the OS version used.
                if (arrRet != null || AppHelper.Instance.EntryDate != null)
                {
                    EXTSN = arrRet;
                    sReqType = "U";
                    sReqState = (AppHelper.Instance.EntryDate != null) ? "B" : sReqState;
                    AppHelper.Instance.StoreKeyValue("PWHASH", "/" + sReqType + "/" + CalculateMD5Hash(sReqDeviceID) + "/" + sApplicationID + "/" + sDataVersion + "/" + arrRet + "/v3.8/" + sLanguage + "/" + sApplicationName + "/" + sReqState + "/" + URLRepl);
                }

                // platform is empty, so the address starts with "/i/" and the application ID. A
                // blank entry date, or one equal to "NONE", is replaced by centralTime as
                // dd/MM/yyyy, using whatever value centralTime held when the first attempt failed.
                var sURL = String.Format(
                "{0}/i/{1}?rq={2}&mid={3}&pv={4}&pm={5}&os={6}&osv={7}&osb={8}&ln={9}&st={10}&sp={11}&ut={12}&sn={13}&appname={14}&appversion={15}&vsn={16}&SchemeNumber={17}&dt={18}&fdt={19}&ahd={20}&mhd={21}&mod={22}&var={23}",
                platform,
                AppHelper.Instance.ApplicationID,
                sReqType,
                CalculateMD5Hash(sReqDeviceID),
                sProtocolVersion,
                sMachine,
                sOSName,
                sOSSP,
                sOSBuild,
                sLanguage,
                Uri.EscapeDataString(svernew),
                '0',
                Uri.EscapeDataString(sApplicationID),
                Uri.EscapeDataString(sApplicationName),
                Uri.EscapeDataString(sDataVersion),
                EXTSN,
                Uri.EscapeDataString(SchemeNumber),
                (String.IsNullOrWhiteSpace(entryDate) || entryDate == "NONE") ? centralTime.ToString("dd/MM/yyyy") : entryDate,
                (String.IsNullOrWhiteSpace(firstEntryDate) || firstEntryDate == "NONE") ? centralTime.ToString("dd/MM/yyyy") : firstEntryDate,
                Uri.EscapeDataString(licensedHDModules),
                Uri.EscapeDataString(licensedHDMusicModules),
                Uri.EscapeDataString(licensedMOTUModules),
                Uri.EscapeDataString(langKey)
                );
                SyreFen.DataModels.UrlDataModel dm = new SyreFen.DataModels.UrlDataModel();

                string loResFile = "1";

                var LoResNews = AppHelper.Instance.AppUpgrade;

                // store in object
                if (currAppNo.Equals(2)|| int.Parse(LoResNews) == 1)
                {
                    loResFile = "1";
                }

                string lang = System.Globalization.CultureInfo.CurrentCulture.ThreeLetterISOLanguageName;
                int langint = int.Parse(lang == "old" ? "ger" : lang);
                vals2["la"] = langint.ToString();
                vals2["lr"] = "0";
                // vals2 repeats most of the same values under short keys; NVCToStr turns it into
                // the query string appended after '?'.
                vals2["lu"] = AppHelper.Instance.WebUrl + @"/r";
                vals2["ma"] = CalculateMD5Hash(sReqDeviceID);
                vals2["pm"] = sMachine;
                vals2["st"] = sReqState;
                vals2["pv"] = sProtocolVersion;
                vals2["rq"] = sReqType;
                vals2["si"] = AppHelper.Instance.ApplicationID;
                vals2["sl"] = sLanguage;
                vals2["os"] = sOSName;
                vals2["osv"] = sOSSP;
                vals2["osb"] = sOSBuild;
                vals2["sn"] = "";
                vals2["ut"] = "";
                vals2["vp"] = svernew;
                vals2["va"] = "0";
                vals2["sp"] = sApplicationName;
                vals2["vd"] = sDataVersion;
                vals2["vr"] = EXTSN;
                vals2["p1"] = Uri.EscapeDataString(SchemeNumber);
                vals2["md"] = (String.IsNullOrWhiteSpace(entryDate) || entryDate == "NONE") ? centralTime.ToString("dd/MM/yyyy") : Uri.EscapeDataString(entryDate);
                vals2["fdt"] = (String.IsNullOrWhiteSpace(firstEntryDate) || firstEntryDate == "NONE") ? centralTime.ToString("dd/MM/yyyy") : Uri.EscapeDataString(firstEntryDate);
                vals2["ahd"] = Uri.EscapeDataString(licensedHDModules);
                vals2["mhd"] = Uri.EscapeDataString(licensedHDMusicModules);
                vals2["mod"] = Uri.EscapeDataString(licensedMOTUModules);
                vals2["var"] = Uri.EscapeDataString(langKey);
                // generate query
                sURL += "?" + UtilsFunctions.NVCToStr(vals2);
                dm.Url = sURL;
                dm.ID = "newsURL";
                // The list is cleared first, so after this it holds exactly the one address entry.
                AppHelper.Instance.URLDataList.Clear();
                AppHelper.Instance.URLDataList.Add(dm);


                
            }
                   
                catch (Exception e) {
                    // Any failure in the fallback, from the time query to WMI, is only written to
                    // the trace output.
                    System.Diagnostics.Trace.WriteLine("exception : " + e.ToString());
                }
            }

            // Stored in every case: the converted server time when the first attempt got that far,
            // otherwise the UTC time taken at the start.
            AppHelper.Instance.CentralisedTime = centralTime;
        }

        /// <summary>
        /// Called on completion of downloading the data
        /// </summary>
        public void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
			{
			
				// some code to run when the downloading has completed
				if (e.Error == null)
					{
						// The XML arrives as the event's UserState byte array rather than as a
						// file and is decoded as UTF-8. It is used only when the download reported
						// no error and the text is not empty.
						string emxml = System.Text.Encoding.UTF8.GetString(e.UserState as byte[]);

						// update view model if news data
						if (emxml != "")
						{
							// The addon list is replaced before the protocol check, so this
							// happens for every protocol version; everything after the parse runs
							// only for protocol "4.3".
							SyreFen.ViewModels.AddonViewModel.Instance.Addons = SyreFen.ViewModels.AddonViewModel.ParseAddonXml(emxml);
							btnMinimize.Visibility = Visibility.Hidden;

							string protocol = AppHelper.Instance.ProtocolVersion;

							// Check if new version is available
							XDocument xDoc = XDocument.Parse(emxml);
							XNamespace ns = "http://www.regsys.example/emregsys";

							// parse dates and refresh headers if complete
							if (protocol == "4.3")
								{
								SyreFen.ViewModels.SyreFenViewModel vm = SyreFen.ViewModels.SyreFenViewModel.Instance;

								// Element returns null when an element is absent, so the root
								// element and its DataVersion child must both exist in the
								// namespace.
								var dataVersion = xDoc.Element(ns + "E.M.P").Element(ns + "DataVersion");
								IEnumerable<XElement> addonItems = dataVersion.Elements(ns + "Addon");


								// An expired demo forces the count to 500 so the messages area
								// shows, though the message text below still states the real
								// number of Addon elements.
								vm.ApplicationNotificationCount = AppHelper.Instance.DemoAppExpired == false ? addonItems.Count() : 500;


								if (vm.ApplicationNotificationCount >= 1)
									{
									vm.MessagesVisibility = Visibility.Visible;
									vm.ApplicationNotificationMessages = addonItems.Count().ToString() + " " + AppHelper.Instance.getTranslation("new addons");
									}
								else
									{
									// News is only checked when the count is below 1, that is,
									// when there are no new addons.
									vm.MessagesVisibility = Visibility.Hidden;

									// check news
									var news = xDoc.Element(ns + "E.M.P").Element(ns + "News");
									vm.getDispNewsLinks(xDoc);

									// parse news text
									if (!(news == null))
										{
										var newsText = news.Value;
										// The News element has to carry a newsID attribute; both
										// values are trimmed before they are stored on AppHelper.
										var newsID = news.Attribute("newsID").Value;
										AppHelper.Instance.NewsText = newsText.Trim();
										AppHelper.Instance.NewsID = newsID.Trim();
										}

									// NewsText can still hold a value from an earlier download
									// when this XML has no News element. The marker text "errmsg"
									// is never shown.
									if (!string.IsNullOrEmpty(AppHelper.Instance.NewsText) && !(AppHelper.Instance.NewsText == "errmsg"))
										{
										vm.MessagesVisibility = Visibility.Visible;
										vm.ApplicationNotificationMessages = AppHelper.Instance.NewsText;
										}

									// Header information and the news display are refreshed only
									// while the demo has not expired.
									if (AppHelper.Instance.DemoAppExpired == false)
										{
										UpdateHeaderInfo();
										vm.DisplayNews();
										}
									}
								}

							}
						}

			}

		/// <summary>
		/// Show License Dialog Window
		/// </summary>
		private void ShowLicenseDialog()
			{
				try
				{
					// false is passed as the single argument of the reflected call; any exception
					// is logged instead of being shown to the user.
					SyreFenAssembly.Instance.CallEmRegSysReflection("ShowLicenseDialog", false);
				}
				catch (Exception e) {
				ErrorLogger.Log(e);
				}
			}

		/// <summary>  
		/// Returns MD5 hash of string
		/// Used to create irreversible unique machine identifier
		/// </summary> 
		/// <returns>String</returns> 
		protected string CalculateMD5Hash(string input)
			{
			// step 1, calculate MD5 hash from input
			System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
			// The input is hashed as UTF-8 bytes. A null input makes GetBytes throw.
			byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
			byte[] hash = md5.ComputeHash(inputBytes);

			// step 2, convert byte array to hex string
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < hash.Length; i++)
				{
				// Each of the 16 hash bytes becomes two uppercase hex digits, giving 32
				// characters; byte 0x0A, for example, becomes "0A".
				sb.Append(hash[i].ToString("X2"));
				}
			return sb.ToString();
			}

		#region Events

		/// <summary>
		/// Called on key up - check for arrow keys
		/// </summary>
		void Control_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
			{
			// Passes the five serial boxes, so arrow navigation only works inside that group.
			KeyUpDownArrow(e.Key, this.txtKey1, this.txtKey2, this.txtKey3, this.txtKey4, this.txtKey5);
			}

		/// <summary>
		/// Closing Event - switch
		/// </summary>
		private void EMRegistrationDialog_Closing(object sender, CancelEventArgs e)
			{
			}

		
		


		/// <summary>
		/// Called on mouse down (only over header grid) - move window
		/// </summary>
		private void gridHeader_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
			{
			// DragMove must be called while the left button is down, which this handler
			// guarantees.
			this.DragMove();
			}


		/// <summary>
		/// Called on minimize click - switch state
		/// </summary>
		private void btnMinimize_Click(object sender, RoutedEventArgs e)
			{
			if (this.WindowState == WindowState.Normal)
				{
                // stackButtonWidth is read from ActualWidth below, which reflects the last layout
                // pass, so it can still be the width from before this assignment.
                this.btnMinimize.Width = 73;
                // Get current screen width
                double screenWidth = System.Windows.SystemParameters.PrimaryScreenWidth;
				double stackButtonWidth = this.btnMinimize.ActualWidth;
				double txtWidth = this.RegisterHeaderText.ActualWidth;

				int layoutwidth = 0;
				if (screenWidth <= 1024)
					{
					// Small screens subtract two button widths and the whole text width: a 1024
					// screen with a 73-wide button and 400-wide text gives 1024 - 146 - 400 = 478.
					layoutwidth = (int)((screenWidth - (stackButtonWidth*2)) - txtWidth);
					}
				else
					{
					// Wider screens subtract a third of the text width and 3.2 button widths: 1920
					// with 600 and 73 gives 1920 - 200 - 233.6, truncated to 1486.
					layoutwidth = (int)((screenWidth - (txtWidth / 3)) - stackButtonWidth*3.2);
					stackButtons.Margin = new Thickness(10, 0, 0, 0);
					}

				// set layout width
				this.LayoutRoot.Measure(new Size(layoutwidth, this.ActualHeight));
				// The measured desired width caps LayoutRoot's MaxWidth, so the maximized content
				// stays narrower than the screen.
				double uiMax = this.LayoutRoot.DesiredSize.Width;
				this.LayoutRoot.MaxWidth = uiMax;
				
				this.WindowState = WindowState.Maximized;
				
                this.txtEmailForExistingSerialText.Width = 833;
				
					btnMinimize.Content = "<-";
				}
			else
				{
				// Restoring sets the window state, button width and arrow text; MaxWidth keeps the
				// value set while maximized.
				this.WindowState = WindowState.Normal;


			this.btnMinimize.Width = 50;
				
				btnMinimize.Content = "->";
				}

			}

		#endregion

		#region Random Number Generator

		public static class Generator
			{
			/// <summary>
			/// Seeded once from Environment.TickCount; every call of every overload draws from this
			/// one shared instance.
			/// </summary>
			private static Random _random = new Random(Environment.TickCount);

			public static string RandomString(int length)
				{
				return RandomString(length, true, true);
				}

			/// <summary>
			/// One flag drives both choices, so true and false both end in the combined character
			/// set.
			/// </summary>
			public static string RandomString(int length, bool forceAlphaNumeric)
				{
				return RandomString(length, forceAlphaNumeric, forceAlphaNumeric);
				}

			public static string RandomString(int length, bool forceNumeric, bool forceAlphabetic)
				{
				char[] chars;
				// Numeric only gives digits 2-9, alphabetic only gives the 15 listed letters,
				// anything else the combined 23 characters. Neither set contains 0, 1, O or I.
				// Length 0 returns an empty string.
				if (forceNumeric && !forceAlphabetic)
					{
					chars = "23456789".ToCharArray();
					}
				else if (forceAlphabetic && !forceNumeric)
					{
					chars = "ACDFGMNPQRTWXYZ".ToCharArray();
					}
				else
					{
					chars = "ACDFGMNPQRTWXYZ23456789".ToCharArray();
					}

				StringBuilder builder = new StringBuilder(length);
				for (int i = 0; i < length; i++)
					{
					builder.Append(chars[_random.Next(chars.Length)]);
					}
				return builder.ToString().ToUpper();
				}

			public static UInt64 RandomUint64()
				{
				// Eight random bytes read as one UInt64 in machine byte order, covering 0 up to
				// UInt64.MaxValue.
				Byte[] buffer = new Byte[8];
				_random.NextBytes(buffer);
				return BitConverter.ToUInt64(buffer, 0);
				}
			}
		#endregion

		#region Encryption and Decryption

		/// <summary>
		/// Decryption routine for Registration-DLL-Version
		/// Defined for .NET 4.0 (.NET 4.0+) -> METHODSWITCH
		/// </summary>
		public static string decrypt(string s)
			{
			// Decrypts s with the stored settings key through the shared assembly instance;
			// ProdWallUrl uses the same DecryptString call with a different key.
			return SyreFenAssembly.Instance.DecryptString("<SETTINGS_DECRYPTION_KEY>", s);
			}			

		protected static void start_info()
			{

			}

		private void btnNews2_Click(object sender, RoutedEventArgs e)
			{
			// Unless FullApplication matches ProdWallUrl's edition check first, key "news2" lands
			// in its final app-ID branch.
			Process.Start(this.ProdWallUrl("2", "news2", AppHelper.Instance.FullApplication));
			}

		private void btnNews1_Click(object sender, RoutedEventArgs e)
			{
			// Basic edition gets its news page, the lite edition names or player type 2 get the
			// lite page, and all others the generic page with key "1".
			string appNme = AppHelper.Instance.FullApplication;
            int currAppNo = AppHelper.Instance.EmplayerType;
            if (appNme.ToUpper() == "E.M.P. BASIC")
            {
                Process.Start(this.ProdWallUrl("basicNews", "1", AppHelper.Instance.FullApplication));
            }
            else if (appNme.ToUpper() == "E.M.P. LITE" || appNme.ToUpper() == "E.M.P.LITE" || currAppNo.Equals(2))
            {
                Process.Start(this.ProdWallUrl("liteND", "1", AppHelper.Instance.FullApplication));
            }
            else
            {
                Process.Start(this.ProdWallUrl("1", "1", AppHelper.Instance.FullApplication));
            }
        }



		private void btnNews3_Click(object sender, RoutedEventArgs e)
			{
			// Opens a fixed address directly, without ProdWallUrl or IsValidUrl.
			Process.Start("http://www.newsletter.example/email");
			}
		#endregion

		} //class
	} //namespace

    /// <summary>
    /// Plain data holder with two public string fields: an identifier reference and a message text.
    /// </summary>
    public class CampignObj
    {
        public string idRef;
        public string msgTxt;
    }
