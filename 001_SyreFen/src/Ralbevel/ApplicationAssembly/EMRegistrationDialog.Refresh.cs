/*
 * Fills the registration dialog's buttons, date panel and licence text fields from the current
 * licence state. RefreshRegistrationDialog picks a branch by the dialog's registration model.
 * Version4, Version3 and SerialWithDuration read the state from the RegSys4 singleton, and
 * Version1 reads it from the RegSys singleton; Version1, Version3 and one Version4 state also read
 * validity dates from the dynamic productData. Every visible text comes from TranslationManager by
 * resource key, some formatted with a day count or a short date. Each branch sets only some
 * controls, so any control a branch leaves alone keeps the visibility or text it had before the
 * call.
 */
using System;
using System.Windows;

using Ralbevel.ApplicationUtils;
using RegSys = Ralbevel.Registration.RegSys;
using Ralbevel.Localization;
using RegSys4 = Ralbevel.Registration.RegSys4;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>
    /// Interaction logic for EMRegistrationDialog.xaml
    /// </summary>
    public partial class EMRegistrationDialog : Window
    {
        // licence data of the older registration models (valid-from/to dates); no file of the repo has its type or fills it
        private dynamic productData = null;

        // the dialog's registration model and licence object (RegSys4 for Version4) under the names this piece uses
        private EMREGSYSMODEL registrationModel { get { return _eREGSYSMODEL; } }
        /// <summary>
        /// Hands back the RegSys4 singleton typed as object, so every use below casts it back to
        /// RegSys4.RegSys4. The Version4 branch tests it for null before its first cast. The
        /// Version3 and SerialWithDuration branches cast it straight away, so they need Instance to
        /// be non-null.
        /// </summary>
        private object registrationData { get { return RegSys4.RegSys4.Instance; } }

        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers, so it always runs
        /// in its own call frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RefreshRegistrationDialog()
        {
            #region RegSys
            // Each Version4 state test ends with a return after its updates. A state that none of
            // the tests match leaves this block and reaches the productData check below. Since
            // none of the legacy model tests match Version4, that check then either hides the
            // action buttons (productData null) or leaves the dialog as the opening adjustment set
            // it.
            if (registrationModel == EMREGSYSMODEL.EMRegSysModelVersion4)
            {
                // With no licence object there is nothing to report. Every purchase and licence
                // button and the date panel are hidden, and only the add-on entry button is made
                // visible.
                if (registrationData == null)
                {
                    btnBuyFullVersion.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    btnEnterAddons.Visibility = Visibility.Visible;

                    panelDate.Visibility = Visibility.Collapsed;
                    return;
                }

                // Opening adjustment for every Version4 state that follows. Buy Full Version ends
                // up visible in both arms. For any state other than SUBSCRIPTION, the demo
                // licence, free licence and start-demo buttons are hidden first, and the state
                // branches below then override single buttons. Each test here and below calls
                // GetApplicationState again rather than reading a stored value.
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() != RegSys4.RegSys4.ApplicationState.SUBSCRIPTION)
                {
                    btnBuyFullVersion.Visibility = Visibility.Visible;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                }
                else
                {
                    btnBuyFullVersion.Visibility = Visibility.Visible;
                }
                // Expired subscription: both start buttons are hidden and the generic licence type
                // with the not-valid status text is shown, then the method returns.
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.SUBSCRIPTION_EXPIRED)
                {
                    // Subscription license is expired
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnBuyFullVersion.Visibility = Visibility.Visible;

                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseNotValidForCurrentVersion"));
                    panelDate.Visibility = Visibility.Collapsed;

                    // productData is dynamic, so GetValidToDate and ToShortDateString bind at run
                    // time. The expiry field is written only when productData is set; otherwise it
                    // keeps its earlier text.
                    if (productData != null)
                        txtKeyExpireDate.Text = productData.GetValidToDate().ToShortDateString();

                    return;
                }
                // Shows the same type and status texts as the expired subscription, but never
                // writes txtKeyExpireDate, so that field keeps whatever it held before.
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.PRESS_EXPIRED)
                {
                    // License is not valid for this EaziColor version
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnBuyFullVersion.Visibility = Visibility.Visible;

                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseNotValidForCurrentVersion"));
                    panelDate.Visibility = Visibility.Collapsed;
                    return;
                }
                // Free trial is the only branch that writes RegisterHeaderText, and no other
                // branch sets it back. It also offers the start-full-version button.
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FREE_TRIAL)
                {
                    RegisterHeaderText.Text = TranslationManager.Instance.GetString("DialogFreeTrial").ToString();
                    btnStartFullVersion.Visibility = Visibility.Visible;

                    if (registrationModel == EMREGSYSMODEL.EMRegSysModelVersion4)
                    {
                        // A null day count means no trial covers this build, and the not-valid
                        // text is shown. Otherwise the count fills the status format and the
                        // expiry field shows today plus the count. For example, 14 remaining days
                        // shows the date fourteen days from now; the short date drops the time of
                        // day.
                        Nullable<int> runtimeDays = ((RegSys4.RegSys4)registrationData).GetRemainingRuntimeDays();
                        if (runtimeDays != null)
                        {
                            txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeFreeTrial");
                            txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseFreeTrialValidForDays"), runtimeDays);
                            txtKeyExpireDate.Text = DateTime.Now.AddDays((double)runtimeDays).ToShortDateString();
                            panelDate.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            // In this arm txtLICENSEType is not written, so it keeps its previous
                            // text.
                            txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseFreeTrialNotValidForCurrentVersion"));
                            panelDate.Visibility = Visibility.Collapsed;
                        }
                    }
                    return;
                }
                // Expired trial: the start buttons are hidden and buy is shown with the free-trial
                // type and not-valid texts.
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FREE_TRIAL_EXPIRED)
                {
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnBuyFullVersion.Visibility = Visibility.Visible;
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeFreeTrial");

                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseFreeTrialNotValidForCurrentVersion"));
                    panelDate.Visibility = Visibility.Collapsed;
                    return;
                }
                // Free demo: the status is built from the licence end date, not from a day count,
                // and the date goes in as the only format argument.
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FREE_DEMO)
                {
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeFreeDemo");
                    Nullable<DateTime> expire = ((RegSys4.RegSys4)registrationData).GetLicenseEndDate();
                    // Without an end date the free-demo not-valid text is shown instead; no
                    // buttons change in either arm.
                    if (expire != null)
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidTill"), ((DateTime)expire).ToShortDateString());
                    }
                    else
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseFreeDemoNotValidForCurrentVersion"));
                    }
                    panelDate.Visibility = Visibility.Collapsed;
                    return;
                }
                // Expired free demo: the free licence button is offered and the demo licence
                // button is hidden, the reverse of the expired registered demo below.
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FREE_DEMO_EXPIRED)
                {
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnGetFreeLicense.Visibility = Visibility.Visible;

                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeFreeDemo");
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseFreeDemoNotValidForCurrentVersion"));
                    panelDate.Visibility = Visibility.Collapsed;
                    return;
                }
                // Registered demo: the licence type text is set, and the rest depends on whether a
                // remaining day count exists.
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.REGISTERED_DEMO)
                {
                    
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeRegisteredDemo");
                    // A known count, say 5, hides the demo licence button, formats the status with
                    // 5 and fills the expiry field with today plus 5 days. A null count shows the
                    // not-valid text and leaves the buttons as the opening adjustment set them.
                    Nullable<int> runtimeDays = ((RegSys4.RegSys4)registrationData).GetRemainingRuntimeDays();
                    if (runtimeDays != null)
                    {
                        btnGetDemoLicense.Visibility = Visibility.Collapsed;

                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidForDays"), runtimeDays);
                        DateTime endDate = DateTime.Now.AddDays((int)runtimeDays);

                        txtKeyExpireDate.Text = endDate.ToShortDateString();
                        panelDate.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseRegisteredDemoNotValidForCurrentVersion"));
                        panelDate.Visibility = Visibility.Collapsed;
                    }
                    return;
                }
                // Expired registered demo: the demo licence button is offered and the free licence
                // button is hidden.
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.REGISTERED_DEMO_EXPIRED)
                {
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Visible;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;

                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeRegisteredDemo");
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseRegisteredDemoNotValidForCurrentVersion"));
                    panelDate.Visibility = Visibility.Collapsed;
                    return;
                }
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.PREACTIVATED)
                {
                    // Both dates start at now, so without productData the span computed below
                    // truncates to 0 days and the status shows today's date with the ValidTill
                    // text. With productData the start-full-version button is hidden and its
                    // validity dates are used instead.
                    DateTime beginDate = DateTime.Now, endDate = DateTime.Now;
                    if(productData != null)
                    {
                        btnStartFullVersion.Visibility = Visibility.Collapsed;
                        
                        beginDate = productData.GetValidFromDate();
                        endDate = productData.GetValidToDate();
                    }

                    // Whole days between the two dates, truncated by the int cast. A span of 400.7
                    // days gives 400, which is over 365 and selects the support-expiration text; a
                    // span of 365 or fewer selects ValidTill. The date shown is today plus that
                    // span, not the productData end date itself.
                    int runtime = (int)(endDate - beginDate).TotalDays;

                    DateTime endDateTemp = DateTime.Now.AddDays(runtime);
                    if (runtime > 365)
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseSupportExpirationDate"), endDateTemp.ToShortDateString());
                    else
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidTill"), endDateTemp.ToShortDateString());

                    // The expiry field uses the licence end date when it exists and falls back to
                    // the subscription end date. The fallback cast needs the subscription date to
                    // have a value, since casting a null DateTime? throws
                    // InvalidOperationException. The same pattern recurs in the FULL_EXPIRED and
                    // FULL branches.
                    if(((RegSys4.RegSys4)registrationData).GetLicenseEndDate() != null)
                        txtKeyExpireDate.Text = ((DateTime)((RegSys4.RegSys4)registrationData).GetLicenseEndDate()).ToShortDateString();
                    else
                        txtKeyExpireDate.Text = ((DateTime)((RegSys4.RegSys4)registrationData).GetSubscriptionEndDate()).ToShortDateString();

                    panelDate.Visibility = Visibility.Collapsed;
                    return;
                }
                // Full licence expired: every action except buy is hidden, including the add-on
                // entry button that the null-licence case shows.
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FULL_EXPIRED)
                {
                    // License ist abgelaufen !!!!
                    btnBuyFullVersion.Visibility = Visibility.Visible;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnEnterAddons.Visibility = Visibility.Collapsed;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;

                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseExpired"));

                    if (((RegSys4.RegSys4)registrationData).GetLicenseEndDate() != null)
                        txtKeyExpireDate.Text = ((DateTime)((RegSys4.RegSys4)registrationData).GetLicenseEndDate()).ToShortDateString();
                    else
                        txtKeyExpireDate.Text = ((DateTime)((RegSys4.RegSys4)registrationData).GetSubscriptionEndDate()).ToShortDateString();

                    panelDate.Visibility = Visibility.Collapsed;
                    return;
                }
                // Full licence: the generic licence type is shown, and the day count decides the
                // status text and the start buttons.
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FULL)
                {
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");
                    // A known day count means the licence covers this build. The
                    // start-full-version button is hidden and the status shows the licence end
                    // date, or the subscription end date when there is none; the count itself is
                    // never shown. A null count shows the not-valid text and makes the start-demo
                    // button visible again.
                    Nullable<int> runtimeDays = ((RegSys4.RegSys4)registrationData).GetRemainingRuntimeDays();
                    if (runtimeDays != null)
                    {
                        btnStartFullVersion.Visibility = Visibility.Collapsed;

                        if (((RegSys4.RegSys4)registrationData).GetLicenseEndDate() != null)
                            txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidTill"), ((DateTime)((RegSys4.RegSys4)registrationData).GetLicenseEndDate()).ToShortDateString());
                        else
                            txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidTill"), ((DateTime)((RegSys4.RegSys4)registrationData).GetSubscriptionEndDate()).ToShortDateString());
                    }
                    else
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseNotValidForCurrentVersion"));
                        btnStartDemoVersion.Visibility = Visibility.Visible;
                    }
                    // This runs for both day-count outcomes, so the expiry field is always filled,
                    // with the same end-date preference as above.
                    if (((RegSys4.RegSys4)registrationData).GetLicenseEndDate() != null)
                        txtKeyExpireDate.Text = ((DateTime)((RegSys4.RegSys4)registrationData).GetLicenseEndDate()).ToShortDateString();
                    else
                        txtKeyExpireDate.Text = ((DateTime)((RegSys4.RegSys4)registrationData).GetSubscriptionEndDate()).ToShortDateString();

                    panelDate.Visibility = Visibility.Collapsed;
                    return;
                }
                // The state is compared by its numeric value 0 and treated as unregistered. This
                // test is reached only when none of the named state tests above matched.
                if ((int)((RegSys4.RegSys4)registrationData).GetApplicationState() == 0)
                {
                    // Unregistered version
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");//Unregistriert
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseNotRegistered"));
                    panelDate.Visibility = Visibility.Collapsed;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    return;
                }
            }
            #endregion

            // Gate for everything below. Without productData, all purchase and licence buttons and
            // the date panel are hidden and the method ends. Past this point productData is
            // non-null, which the Version1 and Version3 branches rely on when they call it without
            // a test. The SerialWithDuration branch also runs only when productData is set,
            // although it reads nothing from it.
            if (productData == null)
            {
                btnBuyFullVersion.Visibility = Visibility.Collapsed;
                btnStartDemoVersion.Visibility = Visibility.Collapsed;
                btnStartFullVersion.Visibility = Visibility.Collapsed;
                btnGetDemoLicense.Visibility = Visibility.Collapsed;
                btnGetFreeLicense.Visibility = Visibility.Collapsed;
                panelDate.Visibility = Visibility.Collapsed;
                return;
            }

            #region legacy RegSys1
            // Old regsys system
            if (registrationModel == EMREGSYSMODEL.EMRegSysModelVersion1)
            {
                // Version1 reads RegState and RemainingDemoDays from the RegSys singleton instead
                // of RegSys4. Its branches do not return; each simply ends the if-chain.
                int? runtimeDays;

                if (RegSys.RegSys.Instance.RegState == RegSys.RegSys.RegStates.FULL)
                {
                    runtimeDays = RegSys.RegSys.Instance.RemainingDemoDays;
                    // The int cast needs RemainingDemoDays to have a value, since a null count
                    // throws InvalidOperationException here. Above 10000 days the date panel is
                    // shown and the productData valid-to date may fill the expiry field. At 10000
                    // or fewer the panel is collapsed.
                    if ((int)runtimeDays > 10000)
                    {
                        panelDate.Visibility = Visibility.Visible;
                        // Check to make sure the 'work in progress' key isn't used by the customer.
                        if (productData.GetValidToDate() != null)
                        {
                            btnGetDemoLicense.Visibility = Visibility.Collapsed;
                            txtKeyExpireDate.Text = productData.GetValidToDate().ToShortDateString();

                            btnStartFullVersion.Visibility = Visibility.Collapsed;
                        }
                    }
                    else
                        panelDate.Visibility = Visibility.Collapsed;
                    // Applied after both day-count outcomes: buy stays offered and the free
                    // licence and start-demo buttons are hidden. The FULL, PART and PRESS branches
                    // never write txtRegisterStatus, so the status keeps its earlier text.
                    btnBuyFullVersion.Visibility = Visibility.Visible;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;

                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");
                }

                // Teilversionen
                else if (RegSys.RegSys.Instance.RegState == RegSys.RegSys.RegStates.PART)
                {

                    // Partial licence: only buy is offered, and the date panel is shown with the
                    // productData valid-to date when there is one.
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnBuyFullVersion.Visibility = Visibility.Visible;

                    if (productData.GetValidToDate() != null)
                    {
                        txtKeyExpireDate.Text = productData.GetValidToDate().ToShortDateString();

                    }
                    panelDate.Visibility = Visibility.Visible;
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");
                }
                else if (RegSys.RegSys.Instance.RegState == RegSys.RegSys.RegStates.PRESS)
                {
                    // Press state: every action except buy is hidden and the date panel is
                    // collapsed; only the licence type text is written.
                    panelDate.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnBuyFullVersion.Visibility = Visibility.Visible;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");
                }
                else if (RegSys.RegSys.Instance.RegState == RegSys.RegSys.RegStates.FREEDEMO)
                {
                    // Free demo under Version1: a known day count decides between the possessor
                    // view and the free licence offer.
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeFreeDemo");
                    runtimeDays = RegSys.RegSys.Instance.RemainingDemoDays;
                    if (runtimeDays != null)
                    {
                        btnStartDemoVersion.Visibility = Visibility.Visible;
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidForDays"), runtimeDays);
                        DateTime today = DateTime.Now;
                        DateTime endDate = today.AddDays((int)runtimeDays);

                        // A MaxRegisteredDemoDays above 0 selects the possessor view, in which the
                        // expiry field shows today plus the remaining days (20 days gives the date
                        // 20 days ahead) and the licence type text is replaced. Otherwise the free
                        // licence button is offered and the demo buttons are hidden. That also
                        // undoes the start-demo visibility set just above.
                        if (RegSys.RegSys.Instance.MaxRegisteredDemoDays > 0)
                        {
                            btnGetFreeLicense.Visibility = Visibility.Collapsed;
                            txtKeyExpireDate.Text = endDate.ToShortDateString();

                            txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypePossessor");
                        }
                        else
                        {
                            btnGetFreeLicense.Visibility = Visibility.Visible;
                            btnGetDemoLicense.Visibility = Visibility.Collapsed;
                            btnStartDemoVersion.Visibility = Visibility.Collapsed;
                        }
                        panelDate.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // No demo days for this build: the start-demo button is hidden and the
                        // demo licence button is offered instead.
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogDemoNotValidForCurrentVersion").ToString());
                        panelDate.Visibility = Visibility.Collapsed;
                        btnStartDemoVersion.Visibility = Visibility.Collapsed;
                        btnGetDemoLicense.Visibility = Visibility.Visible;
                        btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    }
                }
                else if (RegSys.RegSys.Instance.RegState == RegSys.RegSys.RegStates.FREEDEMO_EXPIRED)
                {
                    // Expired free demo: the free licence button is offered and the demo licence
                    // and start buttons are hidden.
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnGetFreeLicense.Visibility = Visibility.Visible;

                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeFreeDemo");
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseFreeDemoNotValidForCurrentVersion"));
                    panelDate.Visibility = Visibility.Collapsed;
                }

                else if (RegSys.RegSys.Instance.RegState == RegSys.RegSys.RegStates.REGISTEREDDEMO)
                {
                    // Registered demo: all licence and demo buttons are hidden first, whatever the
                    // day count turns out to be.
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeRegisteredDemo");
                    runtimeDays = RegSys.RegSys.Instance.RemainingDemoDays;
                    // A known count, say 9, formats the status with 9 and shows the date nine days
                    // from now; a null count shows the not-valid text.
                    if (runtimeDays != null)
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidForDays"), runtimeDays);
                        DateTime today = DateTime.Now;
                        DateTime endDate = today.AddDays((int)runtimeDays);

                        txtKeyExpireDate.Text = endDate.ToShortDateString();
                        panelDate.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseDemoNotValidForCurrentVersion"));
                        panelDate.Visibility = Visibility.Collapsed;
                    }
                }

                else if (RegSys.RegSys.Instance.RegState == RegSys.RegSys.RegStates.REGISTEREDDEMO_EXPIRED)
                {
                    // Expired registered demo: the demo licence button is offered and both start
                    // buttons are hidden.
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseDemoNotValidForCurrentVersion"));
                    panelDate.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Visible;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeFreeDemo");
                }

                else if ((int)RegSys.RegSys.Instance.RegState == 0)
                {
                    // Unregistered version
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");//Unregistriert
                    // The unregistered texts are shown and the free licence, demo licence and
                    // start-demo buttons are hidden; buy keeps its earlier visibility.
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseNotRegistered"));
                    panelDate.Visibility = Visibility.Collapsed;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                }
            }
            #endregion

            #region legacy RegSys3
            else if (registrationModel == EMREGSYSMODEL.EMRegSysModelVersion3)
            {
                // Version3 takes its state from the RegSys4 singleton but its preactivation dates
                // from productData. The productData gate above ensures productData is non-null at
                // this point.
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.PREACTIVATED)
                {
                    btnStartFullVersion.Visibility = Visibility.Collapsed;

                    DateTime beginDate = productData.GetValidFromDate();
                    DateTime endDate = productData.GetValidToDate();

                    // The same 365-day rule as the Version4 preactivated case picks the status
                    // text, with the date shown as today plus the truncated span.
                    int runtime = (int)(endDate - beginDate).TotalDays;

                    DateTime endDateTemp = DateTime.Now.AddDays(runtime);
                    if (runtime > 365)
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseSupportExpirationDate"), endDateTemp.ToShortDateString());
                    else
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidTill"), endDateTemp.ToShortDateString());

                    // Unlike Version4, there is no subscription-date fallback here, so
                    // GetLicenseEndDate must return a value or the cast throws.
                    txtKeyExpireDate.Text = ((DateTime)((RegSys4.RegSys4)registrationData).GetLicenseEndDate()).ToShortDateString();
                    panelDate.Visibility = Visibility.Collapsed;
                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FULL)
                {
                    // Full licence under Version3: the date panel and the licence offers are
                    // hidden before the day count is examined.
                    panelDate.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");

                    Nullable<int> days;
                    days = ((RegSys4.RegSys4)registrationData).GetRemainingRuntimeDays();
                    // A positive count, say 12, hides the start-full-version button and shows the
                    // subscription expiry as the date twelve days from now. A null count or a
                    // count of 0 or less leaves the status text unchanged and shows the start
                    // button.
                    if (((Nullable<int>)days).HasValue && ((int)days > 0))
                    {
                        DateTime expDate = DateTime.Now.AddDays((int)days);
                        btnStartFullVersion.Visibility = Visibility.Collapsed;

                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("V2LicenseSubscriptionExpirationDate"), expDate.ToShortDateString());
                    }
                    else
                        btnStartFullVersion.Visibility = Visibility.Visible;
                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FREE_DEMO)
                {
                    // Free demo under Version3 follows the Version4 free-demo case, except that it
                    // does not return and hides no buttons.
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeFreeDemo");
                    DateTime? expire = ((RegSys4.RegSys4)registrationData).GetLicenseEndDate();
                    if (expire != null)
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidTill"), ((DateTime)expire).ToShortDateString());
                    }
                    else
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseFreeDemoNotValidForCurrentVersion"));
                    }
                    panelDate.Visibility = Visibility.Collapsed;
                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.REGISTERED_DEMO)
                {
                    // Registered demo under Version3: licence and demo buttons are hidden first,
                    // then the day count fills the status and the expiry date as in Version1.
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeRegisteredDemo");

                    Nullable<int> runtimeDays = ((RegSys4.RegSys4)registrationData).GetRemainingRuntimeDays();
                    if (runtimeDays != null)
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidForDays"), runtimeDays);
                        DateTime today = DateTime.Now;
                        DateTime endDate = today.AddDays((int)runtimeDays);

                        txtKeyExpireDate.Text = endDate.ToShortDateString();
                        panelDate.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseRegisteredDemoNotValidForCurrentVersion"));
                        panelDate.Visibility = Visibility.Collapsed;
                    }
                }
                else if ((int)((RegSys4.RegSys4)registrationData).GetApplicationState() == 0)
                {
                    // Unregistered version
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");
                    // Numeric state 0 gets the unregistered texts, as in the other models.
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseNotRegistered"));
                    panelDate.Visibility = Visibility.Collapsed;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                }

                else if ((int)((RegSys4.RegSys4)registrationData).GetApplicationState() == 1)
                {
                    // Teilversionen
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    // Numeric state 1 gets the partial-licence display, with buy offered and the
                    // date panel shown. The expiry date comes from productData's
                    // GetLisenceEndDate, which binds at run time because productData is dynamic.
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnBuyFullVersion.Visibility = Visibility.Visible;

                    txtKeyExpireDate.Text = productData.GetLisenceEndDate().ToShortDateString();
                    panelDate.Visibility = Visibility.Visible;
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypePossessor");
                }
            }
            #endregion

            #region RegSys4
            else if (registrationModel == EMREGSYSMODEL.EMRegSysModelSerialWithDuration)
            {
                // This is hidden before any state test. The FREE_TRIAL_EXPIRED,
                // REGISTERED_DEMO_EXPIRED and null-count FREE_DEMO branches make it visible again.
                btnGetDemoLicense.Visibility = Visibility.Collapsed;

                // Subscription: a known day count fills the status with the count, and the expiry
                // field shows the subscription end date, whose cast needs a value. A null count
                // shows the not-valid text and offers the start-demo button. In the known-count
                // arm the date panel is left untouched.
                if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.SUBSCRIPTION)
                {
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLictenseTypeSubscription");

                    Nullable<int> runtimeDays = ((RegSys4.RegSys4)registrationData).GetRemainingRuntimeDays();
                    if(runtimeDays != null)
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidForDays"), runtimeDays);
                        DateTime endDate = (DateTime)((RegSys4.RegSys4)registrationData).GetSubscriptionEndDate();
                        txtKeyExpireDate.Text = endDate.ToShortDateString();
                    }
                    else
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseSubscriptionNotValidForCurrentVersion"));
                        panelDate.Visibility = Visibility.Collapsed;
                        btnStartDemoVersion.Visibility = Visibility.Visible;
                    }
                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.SUBSCRIPTION_EXPIRED)
                {
                    // Expired subscription: buy is offered, both start buttons are hidden and the
                    // subscription end date fills the expiry field; its cast needs a value.
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseSubscriptionNotValidForCurrentVersion"));
                    panelDate.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnBuyFullVersion.Visibility = Visibility.Visible;

                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLictenseTypeSubscription");
                    DateTime endDate = (DateTime)((RegSys4.RegSys4)registrationData).GetSubscriptionEndDate();
                    txtKeyExpireDate.Text = endDate.ToShortDateString();
                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FULL)
                {
                    // Full licence under SerialWithDuration: the licence type text is set, and the
                    // day count decides the status and expiry texts.
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");
                    Nullable<int> runtimeDays = ((RegSys4.RegSys4)registrationData).GetRemainingRuntimeDays();

                    // With a known count, the status uses the licence end date when present and
                    // otherwise the subscription end date. The expiry field shows today plus the
                    // count, say 30 days ahead, so it is computed independently of the date in the
                    // status.
                    if (runtimeDays != null)
                    {
                        if(((RegSys4.RegSys4)registrationData).GetLicenseEndDate() != null)
                            txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidTill"), ((DateTime)((RegSys4.RegSys4)registrationData).GetLicenseEndDate()).ToShortDateString());
                        else
                            txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLictenseTypeSubscription"), ((DateTime)((RegSys4.RegSys4)registrationData).GetSubscriptionEndDate()).ToShortDateString());

                        DateTime today = DateTime.Now;
                        DateTime endDate = today.AddDays((int)runtimeDays);

                        txtKeyExpireDate.Text = endDate.ToShortDateString();
                        panelDate.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseNotValidForCurrentVersion"));
                        panelDate.Visibility = Visibility.Collapsed;
                    }
                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FULL_EXPIRED)
                {
                    // Expired full licence: buy is offered and the licence end date fills the
                    // expiry field, with no fallback; the cast needs a value.
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseNotValidForCurrentVersion"));
                    panelDate.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnBuyFullVersion.Visibility = Visibility.Visible;

                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");
                    DateTime endDate = (DateTime)((RegSys4.RegSys4)registrationData).GetLicenseEndDate();
                    txtKeyExpireDate.Text = endDate.ToShortDateString();
                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FREE_TRIAL)
                {
                    // Free trial: a known day count shows the licence end date in the status, and
                    // the cast needs it to have a value. The count itself is not displayed and the
                    // date panel is left as it was.
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeFreeDemo");
                    Nullable<int> runtimeDays = ((RegSys4.RegSys4)registrationData).GetRemainingRuntimeDays();
                    if (runtimeDays != null)
                    {
                        DateTime endDate = (DateTime)((RegSys4.RegSys4)registrationData).GetLicenseEndDate();
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidTill"), endDate.ToShortDateString());
                    }
                    else
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseNotValidForCurrentVersion"));
                        panelDate.Visibility = Visibility.Collapsed;
                    }

                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FREE_TRIAL_EXPIRED)
                {
                    // Expired free trial: the demo licence button is offered and the free licence
                    // button is hidden.
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Visible;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;

                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeFreeDemo");
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseFreeDemoNotValidForCurrentVersion"));
                    panelDate.Visibility = Visibility.Collapsed;
                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FREE_DEMO)
                {
                    // Free demo: the count fills the status format, and the expiry field gets
                    // today plus the count; for example, 10 days shows the date ten days ahead.
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeFreeDemo");
                    Nullable<int> runtimeDays = ((RegSys4.RegSys4)registrationData).GetRemainingRuntimeDays();
                    if (runtimeDays != null)
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidFor30Days"), runtimeDays);
                        DateTime today = DateTime.Now;
                        DateTime endDate = today.AddDays((int)runtimeDays);

                        if (registrationModel == EMREGSYSMODEL.EMRegSysModelSerialWithDuration)
                        {
                            btnGetFreeLicense.Visibility = Visibility.Collapsed;
                            txtKeyExpireDate.Text = endDate.ToShortDateString();

                            txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypePossessor");
                        }
                        else
                        {
                            btnGetFreeLicense.Visibility = Visibility.Visible;
                            btnGetDemoLicense.Visibility = Visibility.Collapsed;
                            btnStartDemoVersion.Visibility = Visibility.Collapsed;
                        }
                        panelDate.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // No demo days: the start-demo button is hidden and the demo licence
                        // button is offered again.
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogDemoNotValidForCurrentVersion").ToString());
                        panelDate.Visibility = Visibility.Collapsed;
                        btnStartDemoVersion.Visibility = Visibility.Collapsed;
                        btnGetDemoLicense.Visibility = Visibility.Visible;
                        btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    }
                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.FREE_DEMO_EXPIRED)
                {
                    // Expired free demo: the free licence button is offered and the demo licence
                    // and start buttons are hidden.
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnGetFreeLicense.Visibility = Visibility.Visible;

                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeFreeDemo");
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseFreeDemoNotValidForCurrentVersion"));
                    panelDate.Visibility = Visibility.Collapsed;
                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.REGISTERED_DEMO)
                {
                    // Registered demo: a known count, say 4, hides the demo licence button and
                    // shows the date four days from now; a null count shows the not-valid text.
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeRegisteredDemo");
                    Nullable<int> runtimeDays = ((RegSys4.RegSys4)registrationData).GetRemainingRuntimeDays();
                    if (runtimeDays != null)
                    {
                        btnGetDemoLicense.Visibility = Visibility.Collapsed;

                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidForDays"), runtimeDays);
                        DateTime endDate = DateTime.Now.AddDays((int)runtimeDays);

                        txtKeyExpireDate.Text = endDate.ToShortDateString();
                        panelDate.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseRegisteredDemoNotValidForCurrentVersion"));
                        panelDate.Visibility = Visibility.Collapsed;
                    }
                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.REGISTERED_DEMO_EXPIRED)
                {
                    // Expired registered demo: the demo licence button is offered and the free
                    // licence button is hidden.
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartFullVersion.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Visible;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;

                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseTypeRegisteredDemo");
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseRegisteredDemoNotValidForCurrentVersion"));
                    panelDate.Visibility = Visibility.Collapsed;
                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.PREACTIVATED)
                {
                    // Both dates come from the licence object, and both casts need values. A
                    // 730-day span is over 365 and selects the support-expiration text with the
                    // date 730 days from today. This case writes neither the expiry field nor the
                    // date panel.
                    DateTime beginDate = (DateTime)((RegSys4.RegSys4)registrationData).GetLicenseStartDate();
                    DateTime endDate = (DateTime)((RegSys4.RegSys4)registrationData).GetLicenseEndDate();

                    int runtime = (int)(endDate - beginDate).TotalDays;

                    DateTime endDateTemp = DateTime.Now.AddDays(runtime);
                    if (runtime > 365)
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseSupportExpirationDate"), endDateTemp.ToShortDateString());
                    else
                        txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseValidTill"), endDateTemp.ToShortDateString());
                }
                else if (((RegSys4.RegSys4)registrationData).GetApplicationState() == RegSys4.RegSys4.ApplicationState.UNKOWN)
                {
                    // Unregistered version
                    txtLICENSEType.Text = TranslationManager.Instance.GetString("DialogLicenseType1");
                    // The UNKOWN state is matched by name here, where the other models match the
                    // numeric value 0, and it gets the same unregistered texts and hidden buttons.
                    txtRegisterStatus.Text = String.Format(TranslationManager.Instance.GetString("DialogLicenseNotRegistered"));
                    panelDate.Visibility = Visibility.Collapsed;
                    btnGetFreeLicense.Visibility = Visibility.Collapsed;
                    btnGetDemoLicense.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                    btnStartDemoVersion.Visibility = Visibility.Collapsed;
                }
            }
            #endregion
        }
    }
}
