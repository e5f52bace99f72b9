/*
 * Holds the license and teaser lists that a view binds to, refilled from the XML returned by the
 * RegSys4 registration system. UpdateLicenseInfo fetches that XML and clears both collections in
 * place. It then walks down to the LICENSES element and builds one LicenseInfo per child, reading
 * teasers from a directly following TEASERLICENSES element. The bought and available views are
 * filtered on each read from the same backing list.
 */
namespace SyreFen.ViewModels
{
	using Ralbevel.ApplicationUtils;
	using Ralbevel.Registration.RegSys4;
	using System;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Linq;
	using System.Xml;

	internal class LicenseManagerViewModel : BaseViewModel
	{
		/// <summary>
		/// Backing lists for Licenses and Teasers; both must be assigned before UpdateLicenseInfo
		/// runs, since it clears and fills them in place.
		/// </summary>
		private ObservableCollection<LicenseInfo> mLicenses;

		private ObservableCollection<LicenseInfo> mTeasers;

		// Der Getter liefert alle Lizenzen

		public ObservableCollection<LicenseInfo> Licenses
		{
			get { return mLicenses; }

			set
			{
				mLicenses = value;
				OnPropertyChanged("Licenses");
			}
		}

		// Getter für bereits gekaufte Lizenzen
		public ObservableCollection<LicenseInfo> BoughtLicenses
		{
			get
			{
				// Builds a fresh copy on every read, so adding to or removing from the result
				// never touches mLicenses; no change notification is raised for this property when
				// mLicenses changes.
				return new ObservableCollection<LicenseInfo>(mLicenses.Where(license => license.Bought));
			}

			// Empty setter: assignments are silently discarded.
			private set
			{
			}
		}

		// Getter für bislang nicht gekaufte aber verfügbare Lizenzen
		public ObservableCollection<LicenseInfo> AvailableLicenses
		{
			get
			{
				return new ObservableCollection<LicenseInfo>(mLicenses.Where(license => !license.Bought));
			}

			private set
			{
			}
		}

		// der Getter liefert alle verfügbaren Teaser
		public ObservableCollection<LicenseInfo> Teasers
		{
			get { return mTeasers; }

			set
			{
				mTeasers = value;
				OnPropertyChanged("Teasers");
			}
		}

		#region methods

		// Lizenzen und Teaser vom Registriersystem abfragen
		public void UpdateLicenseInfo(EMREGSYSMODEL regMode = EMREGSYSMODEL.EMRegSysModelUnkown)
		{
			// Does nothing unless called with EMRegSysModelVersion4; the default argument makes a
			// parameterless call a no-op.
			string lStrAvailableLicenses = "";

			if (regMode != EMREGSYSMODEL.EMRegSysModelVersion4)
			{
				return;
			}

			RegSys4 lRegSys = RegSys4.Instance;

			try
			{
				if (RegSys4.Instance != null)
				{
					lStrAvailableLicenses = (string)lRegSys.GetAvailableLicenseInfoXML();
				}
			}
			catch (Exception e)
			{
				// A failed fetch returns before the clear below, so the previously loaded licenses
				// and teasers stay visible.
				AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Critical, 0, e.Message);
				return;
			}

			// Lizenzen in das ViewModel laden
			Licenses.Clear();
			// Clearing in place, not assigning new collections, lets bound views see the removals
			// through the collections' own change events.
			Teasers.Clear();

			try
			{
				XmlDocument lXmlDocLicenses = new XmlDocument();
				// Disables resolution of external DTDs and entities while parsing.
				lXmlDocLicenses.XmlResolver = null;
				lXmlDocLicenses.LoadXml(lStrAvailableLicenses);

				XmlNode lXmlNodeLicenses = lXmlDocLicenses.DocumentElement;

				// Follows only first children: from a root like <ROOT><LICENSES>…, it stops at
				// LICENSES; if none is found on that chain it stops at the deepest first child.
				while (lXmlNodeLicenses.Name != "LICENSES" && lXmlNodeLicenses.HasChildNodes)
				{
					lXmlNodeLicenses = lXmlNodeLicenses.FirstChild;
				}

				var lXmlNodeListLicenses = lXmlNodeLicenses.ChildNodes;

				#region Erstelle Lizenzen
				for (int i = 0; i < lXmlNodeListLicenses.Count; i++)
				{
					var lXmlNodeChildLicense = lXmlNodeListLicenses.Item(i);
					// Passes the position and whether this entry is the last one in the list.
					LicenseInfo lLicense = new LicenseInfo(i, i + 1 == lXmlNodeListLicenses.Count);

					//Werte initialisieren
					string lInfoName = "";
					string lId = null;
					string lInfoLink = null;
					string lPrice = null;
					string lLink = null;
					string lName = "";
					string lValueCondition = "";

					// passende Werte aus XML auslesen
					var lLicenseParameters = lXmlNodeChildLicense.ChildNodes;

					for (int j = 0; j < lLicenseParameters.Count; j++)
					{
						XmlNode lInfoNode = lLicenseParameters.Item(j);

						if (lInfoNode.LocalName == "ID")
						{
							lId = lInfoNode.InnerText;
						}
						else if (lInfoNode.LocalName == "Info")
						{
							//Info wird ignoriert
						}
						else if (lInfoNode.LocalName == "CodeID")
						{
							lInfoLink = lInfoNode.InnerText;
						}
						else if (lInfoNode.LocalName == "PTValue")
						{
							// PTValue names the element that holds the price: text "2" makes the
							// loop take the price from a later sibling named PTValue_2. A price
							// element placed before PTValue is not matched.
							lInfoName = "PTValue_" + lInfoNode.InnerText;
						}
						else if (lInfoNode.LocalName == lInfoName)
						{
							lPrice = lInfoNode.InnerText;
						}
						else if (lInfoNode.LocalName == "Name")
						{
							lName = lInfoNode.InnerText;
						}
						else if (lInfoNode.LocalName == "BuyLink")
						{
							lLink = lInfoNode.InnerText;
						}
						else if (lInfoNode.LocalName == "HasLicense")
						{
							lValueCondition = lInfoNode.InnerText;
						}
					}

					lLicense.Id = lId;
					lLicense.Name = "License_" + lId;

					lLicense.InfoLink = lInfoLink;

					if (String.IsNullOrWhiteSpace(lPrice))
					{
						// Without a price, the Name text is shown in its place.
						lPrice = lName;
					}

					lLicense.Price = lPrice;

					lLicense.BuyLink = lLink;

					if (!String.IsNullOrWhiteSpace(lValueCondition))
					{
						// Visibilty is set only when a HasLicense condition is present; otherwise
						// it keeps whatever LicenseInfo starts with.
						lLicense.Visibilty = lRegSys.EvaluateCondition(lValueCondition);
					}

					Licenses.Add(lLicense);
				}
				#endregion

				// Teasers are read only when TEASERLICENSES is the element immediately after the
				// LICENSES node reached above.
				lXmlNodeLicenses = lXmlNodeLicenses.NextSibling;

				#region Erstelle Teaser

				if (lXmlNodeLicenses != null && lXmlNodeLicenses.Name == "TEASERLICENSES")
				{
					var lXmlNodeListTeasers = lXmlNodeLicenses.ChildNodes;
					for (int i = 0; i < lXmlNodeListTeasers.Count; i++)
					{
						var lXmlNodeChildLicense = lXmlNodeListTeasers.Item(i);
						// Same field mapping as for licenses, applied to the teaser entries.
						LicenseInfo lLicense = new LicenseInfo(i, i + 1 == lXmlNodeListTeasers.Count);

						//Werte initialisieren
						string lInfoName = "";
						string lId = null;
						string lInfoLink = null;
						string lPrice = null;
						string lLink = null;
						string lName = "";
						string lValueCondition = null;

						// passende Werte aus XML auslesen
						var lLicenseParameters = lXmlNodeChildLicense.ChildNodes;

						for (int j = 0; j < lLicenseParameters.Count; j++)
						{
							XmlNode lInfoNode = lLicenseParameters.Item(j);

							if (lInfoNode.LocalName == "ID")
							{
								lId = lInfoNode.InnerText;
							}
							else if (lInfoNode.LocalName == "Info")
							{
								//Info wird ignoriert
							}
							else if (lInfoNode.LocalName == "CodeID")
							{
								lInfoLink = lInfoNode.InnerText;
							}
							else if (lInfoNode.LocalName == "PTValue")
							{
								lInfoName = "PTValue_" + lInfoNode.InnerText;
							}
							else if (lInfoNode.LocalName == lInfoName)
							{
								lPrice = lInfoNode.InnerText;
							}
							else if (lInfoNode.LocalName == "Name")
							{
								lName = lInfoNode.InnerText;
							}
							else if (lInfoNode.LocalName == "BuyLink")
							{
								lLink = lInfoNode.InnerText;
							}
							else if (lInfoNode.LocalName == "HasLicense")
							{
								lValueCondition = lInfoNode.InnerText;
							}
						}

						lLicense.Id = lId;
						lLicense.Name = "License_" + lId;
						lLicense.InfoLink = lInfoLink;

						if (String.IsNullOrWhiteSpace(lPrice))
						{
							lPrice = lName;
						}

						lLicense.Price = lPrice;
						lLicense.BuyLink = lLink;

						if (!String.IsNullOrWhiteSpace(lValueCondition))
						{
							lLicense.Visibilty = lRegSys.EvaluateCondition(lValueCondition);
						}

						Teasers.Add(lLicense);
					}
				}
				#endregion
			}
			catch (Exception e)
			{
				// A parse error stops processing, and entries added before it stay in the
				// collections.
				AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Error, 0, e.Message);
			}
		}
		#endregion
	}
}
