using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;
using System.Xml.XPath;
using Ralbevel.ApplicationUtils;
using Ralbevel.Registration;
using Ralbevel.Registration.RegSys4;
using SyreFen.Notifiers;
using SyreFen.ViewModels;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>
    /// Licence, registration, update and about jobs of the application (other name: SyreFenAssembly).
    /// The licence state comes from RegSys 4; the registration model from the AssemblyEMRegSysVersion attribute.
    /// </summary>
    public class EMApplicationAssembly
    {
        [Flags]
        public enum EMMessageDialogButtons
        {
            ButtonOk = 1,
            ButtonCancel = 2,
            ButtonYes = 4,
            ButtonNo = 8,
            ButtonApply = 16
        }

        public enum EMMessageBoxImage
        {
            None,
            Information,
            Exclamation,
            Question,
            Error
        }

        public static EMApplicationAssembly Instance { get; private set; }

        public EMREGSYSMODEL emRegSysModel;

        private readonly Window owner;
        private readonly int demodays;
        private readonly int trialdays;

        public EMApplicationAssembly(Window owner, int demodays, int trialdays)
        {
            this.owner = owner;
            this.demodays = demodays;
            this.trialdays = trialdays;

            AssemblyEMRegSysVersionAttribute attribute = Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyEMRegSysVersionAttribute)) as AssemblyEMRegSysVersionAttribute;
            emRegSysModel = attribute != null ? attribute.EMRegSysVersion : EMREGSYSMODEL.EMRegSysModelUnkown;
            Instance = this;
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/PhotoMizer3;component/001_SyreFen/src/Ralbevel/ApplicationAssembly/RegistrationResources.xaml", UriKind.Relative) });
        }

        public RegSys4 GetRegSys4()
        {
            return RegSys4.Instance;
        }

        public RegSys4.ApplicationState GetRegistrationAppState()
        {
            return RegSys4.Instance.GetApplicationState();
        }

        public bool IsFeatureAvailable(string feature)
        {
            return RegSys4.Instance.IsFeatureAvailable(feature);
        }

        public int GetFeatureRunsAvailable(string feature)
        {
            return RegSys4.Instance.GetFeatureRunsAvailable(feature);
        }

        public int GetFeatureRunsTotal(string feature)
        {
            return RegSys4.Instance.GetFeatureRunsTotal(feature);
        }

        public int DecrementFeatureRuns(string feature, int count)
        {
            return RegSys4.Instance.DecrementFeatureRuns(feature, count);
        }

        /// <summary>
        /// Licence check at start: without a licence the registration dialog opens (not closable)
        /// </summary>
        /// <returns>false: still unlicensed, the application closes</returns>
        public bool CheckRegistration()
        {
            if (emRegSysModel != EMREGSYSMODEL.EMRegSysModelVersion4)
                return true;
            if (GetRegistrationAppState() != RegSys4.ApplicationState.UNREGISTERED)
                return true;
            new EMRegistrationDialog(owner, demodays, trialdays, emRegSysModel, null, false).ShowDialog();
            return GetRegistrationAppState() != RegSys4.ApplicationState.UNREGISTERED;
        }

        public void CheckUpgradeNotifier()
        {
            NotifierService notifier = (NotifierService)NotifierService.Instance;
            notifier.Initialize(0, 0, emRegSysModel);
            notifier.RequestUpgradeNotifier();
        }

        /// <summary>
        /// Update check at start: the update dialog opens when the licence component offers a newer version
        /// </summary>
        /// <returns>true: the application closes</returns>
        public bool CheckUpdateAsync()
        {
            try
            {
                XElement product = XElement.Parse(RegSys4.Instance.GetUpdateInfoXML()).XPathSelectElement("Root/Product");
                if (product == null || product.Element("GAV") == null || product.Element("Url") == null)
                    return false;
                if (!EMUpdateDialog.CompareVersions(AppHelper.Instance.SetupVersion, product.Element("GAV").Value) || !product.Element("Url").Value.IsValidUrl())
                    return false;
            }
            catch (Exception ex)
            {
                AppHelper.Instance.Tracer.TraceInformation(ex.Message);
                return false;
            }
            ShowUpdateDialog();
            return false;
        }

        public void ShowUpdateDialog()
        {
            new EMUpdateDialog(owner, demodays, trialdays, emRegSysModel).ShowDialog();
        }

        public void ShowRegistrationDialog()
        {
            new EMRegistrationDialog(owner, demodays, trialdays, emRegSysModel).ShowDialog();
        }

        public void ShowLicenseOverview(string addonInfo)
        {
            new EMRegistrationDialog(owner, demodays, trialdays, emRegSysModel, null, true, true, addonInfo).ShowDialog();
        }

        public void ShowAboutDialogEx(bool showUpdate, bool showLicense, bool modal)
        {
            EMAboutDialog dialog = new EMAboutDialog(owner, demodays, trialdays, emRegSysModel, HDX4VIDEOSITESVERSION.HDX4VideoSitesNotUsed);
            if (modal)
                dialog.ShowDialog();
            else
                dialog.Show();
        }

        /// <summary>
        /// Teaser of the licence overview: text and link
        /// </summary>
        public IList<string> GetTeaserData()
        {
            ProductItemViewModel teaser = new LicenseOverviewViewModel().Teasers.FirstOrDefault();
            if (teaser == null)
                return null;
            return new List<string> { teaser.Name, teaser.InfoExists ? teaser.InfoLink : teaser.BuyLink };
        }

        public void ExecuteSubscriptionCreateProject(string id)
        {
            AppHelper.Instance.Tracer.TraceInformation("Subscription create project: " + id);
        }

        public void ExecuteSubscriptionOpenProject(string id)
        {
            AppHelper.Instance.Tracer.TraceInformation("Subscription open project: " + id);
        }
    }
}
