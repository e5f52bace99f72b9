/*
 * Wraps a single COM registration object in a singleton that is created on first use, and turns
 * the object's replies into .NET types. Many numeric replies come back as doubles that carry
 * today's day of month and month as a stamp. The payload sits in fixed decimal digit positions
 * beside that stamp. The methods compare the stamp with DateTime.Now and take the payload only
 * when it matches; otherwise they fall back to false, zero, null or UNREGISTERED. The update, news
 * and available-license XML getters return an error XML string when the call fails, while every
 * other call to the object rethrows failures as the exception built by
 * RegSys4Exception.GetRegSys4Error. EvaluateCondition rewrites a text condition with live answers
 * from the other methods, then lets DataTable.Compute evaluate it.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;

using Ralbevel.ClassFactory2;
using Ralbevel.ApplicationUtils;
using Ralbevel.Localization;
using DaltaTra;
using System.Diagnostics.Contracts;
using System.Text.RegularExpressions;
using System.Security.Cryptography;


namespace Ralbevel.Registration.RegSys4
{
    /// <summary>
    /// RegSys 4 interface. Use only the <see cref="Instance"/> object.
    /// </summary>
    public sealed partial class RegSys4 : ComObject, IDisposable
    {
        /// <summary>
        /// The one COM object that every method calls. It is created in the constructor and never
        /// replaced, so all answers, including those substituted by EvaluateCondition, come from
        /// the same instance.
        /// </summary>
        private IEMRegSys3 mClassFactory;

        /// <summary>
        /// Private, so the only instance is the one Nested creates. If creating EMRegSysClass
        /// throws, the type initializer of Nested fails, and every later read of Instance throws
        /// TypeInitializationException.
        /// </summary>
        private RegSys4()
        {
            mClassFactory = new EMRegSysClass();
        }

        /// <summary>
        /// The single RegSys 4 object.
        /// </summary>
        public static RegSys4 Instance
        {
            // Reading Nested.instance is what triggers creation, so the COM object is not made
            // until the first access to Instance.
            get { return Nested.instance; }
        }

        /// <summary>
        /// The current state of the application.
        /// </summary>
        public ApplicationState AppState
        {
            // Not cached: each read makes a fresh COM call through GetApplicationState and can
            // throw the same wrapped exception that method throws.
            get { return GetApplicationState(); }
        }

        /// <summary>
        /// Only suppresses finalization. mClassFactory is not released or cleared here, so calls
        /// through Instance keep reaching the same object afterwards.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        // E.g. Relace "[ISSUE_DATE]" with a certain value and evaluate resulting expression afterwards
        // See http://msdn.microsoft.com/en-us/library/system.data.datacolumn.expression.aspx 
        // for supported expression operators
        #region Other Methods

        public bool EvaluateCondition(string sCondition)
        {
            // Stays false unless Compute yields a value whose text bool.TryParse reads as true.
            // For example, "1+1" computes 2, which does not parse as a boolean, so the method
            // returns false.
            bool bResult = false;

            // Do not use C/C++ style operators:
            // ==, !=, && and ||
            // Use .NET expression style operators instead:
            // =, <>, AND and OR

            sCondition = sCondition.Trim();

            // Constant conditions need no evaluation
            if (sCondition.ToUpper() == "TRUE" || sCondition == "1")
            {
                // A trimmed condition of TRUE in any letter case, or exactly "1", returns at once
                // without creating a DataTable or making any COM call.
                return true;
            }

            // Likewise FALSE in any letter case or exactly "0". Other numeric text, such as "2",
            // goes on to Compute and ends as false, as described above.
            if (sCondition.ToUpper() == "FALSE" || sCondition == "0")
            {
                return false;
            }

            // Search and replace application state
            if (sCondition.Contains("[APPSTATE]"))
            {
                // Every [APPSTATE] is replaced by ApplicationState.ToString of a fresh COM read.
                // Several members share one value (FULL, LICENSED and RunningReal are all 9), and
                // .NET does not define which of those names ToString writes. The text is then
                // passed to ReplaceEnumNamesWithValues with this enum type, but only when
                // [APPSTATE] was present. A condition that names a state without [APPSTATE]
                // reaches Compute without that conversion.
                sCondition = Regex.Replace(sCondition, @"\[APPSTATE\]",
                                            c =>
                                            {
                                                // The evaluator runs once per match, so a condition
                                                // with two [APPSTATE] tokens makes two separate COM
                                                // calls, and the two inserted states can differ if
                                                // the state changes in between.
                                                return this.GetApplicationState().ToString();
                                            });

                // Convert enum names
                sCondition = sCondition.ReplaceEnumNamesWithValues(typeof(ApplicationState));
            }

            // Search and replace feature avilability
            if (sCondition.Contains("ISFEATUREAVAILABLE"))
            {
                // Both the Contains test and the pattern are case-sensitive, so only the
                // upper-case name is rewritten. A lower-case spelling stays in the text and
                // reaches Compute as an unknown function, which lands in the catch and yields
                // false. The argument is everything up to the first closing parenthesis, passed on
                // verbatim with any spaces or quotes.
                sCondition = Regex.Replace(sCondition, @"ISFEATUREAVAILABLE\(([^\)]*)\)",
                                            c =>
                                            {
                                                if (c.Groups.Count != 2)
                                                {
                                                    return "False";
                                                }

                                                // Get the group value
                                                string sFeatureName = c.Groups[1].Value;

                                                // This runs inside Regex.Replace, which is outside
                                                // the try block below. A RegSys4Exception thrown by
                                                // IsFeatureAvailable therefore leaves
                                                // EvaluateCondition instead of becoming false. The
                                                // inserted text is True or False from bool.ToString.
                                                return this.IsFeatureAvailable(sFeatureName.ToString()).ToString();
                                            });
            }

            //Custom Expression for getFeatureRunsAvailable()
            if (sCondition.Contains("GETFEATURERUNSAVAILABLE"))
            {
                // Same rewriting, but the number of runs is inserted as digits so a comparison can
                // follow. For example, GETFEATURERUNSAVAILABLE(Export) > 0 with 3 runs left
                // becomes 3 > 0, which Compute evaluates to true.
                sCondition = Regex.Replace(sCondition, @"GETFEATURERUNSAVAILABLE\(([^\)]*)\)",
                                            c =>
                                            {
                                                if (c.Groups.Count != 2)
                                                {
                                                    return "0";
                                                }

                                                // Get the group value
                                                string sFeatureName = c.Groups[1].Value;

                                                // GetFeatureRunsAvailable truncates the COM double
                                                // to int with no stamp check. Like the other
                                                // substitutions, its exceptions escape
                                                // EvaluateCondition rather than being logged.
                                                return this.GetFeatureRunsAvailable(sFeatureName.ToString()).ToString();
                                            });
            }

            // Search and replace named license avilability        
            if (sCondition.Contains("ISNAMEDLICENSEAVAILABLE"))
            {
                // Case-sensitive like the feature pattern. An argument containing a closing
                // parenthesis is cut at that parenthesis, and the rest of the argument stays in
                // the text that Compute sees.
                sCondition = Regex.Replace(sCondition, @"ISNAMEDLICENSEAVAILABLE\(([^\)]*)\)",
                                            c =>
                                            {
                                                if (c.Groups.Count != 2)
                                                {
                                                    return "False";
                                                }

                                                // Get the group value
                                                string sLicenseName = c.Groups[1].Value;

                                                // IsNamedLicenseAvailable applies its own date stamp
                                                // check, so a reply with a stale stamp is inserted
                                                // as False, not as an error.
                                                return this.IsNamedLicenseAvailable(sLicenseName.ToString()).ToString();
                                            });
            }

            // Search and replace subscription is active
            if (sCondition.Contains("ISSUBSCRIPTIONACTIVE"))
            {
                // Only the exact form with empty parentheses matches. ISSUBSCRIPTIONACTIVE( ) with
                // a space inside is left in the text and fails in Compute.
                sCondition = Regex.Replace(sCondition, @"ISSUBSCRIPTIONACTIVE\(\)",
                                            c =>
                                            {
                                                // Inserts True only when IsSubscriptionActive finds
                                                // a matching stamp and a payload of exactly 1.
                                                return this.IsSubscriptionActive().ToString();
                                            });
            }

            // Note, DataColumn only supports the detection of "true" or "false" (no case sensitivity!!)
            // If DataTable is able to evaluate the expression, than it has to be strings "true" or strings
            // "false". E.g. (AmountOfRuns > 0) yields (1 > 0), which in turn yields (true) if DataTable evaluates it

            // C/C++ style operators do not work
            // C/C++ style: != , == , && , ||
            // .NET style:   <> , =  , AND, OR

            try
            {
                // A new empty table serves only as a host for Compute. It has no columns, so any
                // bare identifier left in the text is read as a missing column, Compute throws,
                // and the catch returns false.
                DataTable dt = new DataTable();

                if (sCondition != null)
                {
                    // Compute returns an object whose ToString is True or False for a boolean
                    // result. TryParse leaves bResult false for any other text, including numbers
                    // and the empty text of DBNull.
                    bool.TryParse(dt.Compute(sCondition, "").ToString(), out bResult);
                }

            }
            catch (Exception e)
            {
                // Only failures inside Compute are logged and turned into false here. Exceptions
                // raised by the substitutions above were thrown before this block was reached.
                AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Error, 0, e.Message);
                bResult = false;
            }

            return bResult;
        }
        #endregion
        #region Update Methods
        /// <summary>
        /// Retrieve XML data about available RegSys updates.
        /// </summary>
        /// <returns>XML string as defined in the RegSys 4 Client Template Reference.</returns>
        public string GetUpdateInfoXML()
        {
            // Template for the failure reply. {0} receives the localized communication error text,
            // which is itself formatted with the current time.
            const string sDefaultError = "<RSUpdateInfo id='2'><error><code>-1</code><message>{0}</message></error></RSUpdateInfo>";

            try
            {
                // Failures are never thrown from here: both catch blocks return the same error
                // XML. Callers must look for the error element rather than handle exceptions.
                return mClassFactory.GetUpdateInfoXML();
            }
            catch (COMException)
            {
                return string.Format(sDefaultError, string.Format(SystemMessages.RegSysCommunicationError_Message, DateTime.Now));
            }
            catch (Exception)
            {
                return string.Format(sDefaultError, string.Format(SystemMessages.RegSysCommunicationError_Message, DateTime.Now));
            }
        }

        /// <summary>
        /// Get latest news
        /// </summary>
        public string GetNewsXML()
        {
            // Same error template and root element as GetUpdateInfoXML, so a caller can parse a
            // failed news request the same way as a failed update request.
            const string sDefaultError = "<RSUpdateInfo id='2'><error><code>-1</code><message>{0}</message></error></RSUpdateInfo>";

            // The current UI language is sent as its numeric LCID written as decimal text.
            int LCID = TranslationManager.Instance.CurrentLanguage.LCID;
            string language = LCID.ToString();

            try
            {
                // language goes by ref, so the COM side may write to it, but its value after the
                // call is not used here.
                return mClassFactory.GetNewsXML(ref language, 3);
            }
            catch (COMException)
            {
                return string.Format(sDefaultError, string.Format(SystemMessages.RegSysCommunicationError_Message, DateTime.Now));
            }
            catch (Exception)
            {
                return string.Format(sDefaultError, string.Format(SystemMessages.RegSysCommunicationError_Message, DateTime.Now));
            }
        }

        /// <summary>
        /// Unlike the two getters above, the error XML here appends the exception's own message
        /// after the localized text, inside a different root element.
        /// </summary>
        public string GetAvailableLicenseInfoXML()
        {
            try
            {
                return mClassFactory.GetAvailableLicenseInfoXML();
            }
            catch (COMException ce)
            {
                return string.Format("<RSAvailableLicenseInfo><error>{0} {1}</error></RSAvailableLicenseInfo>", string.Format(SystemMessages.RegSysCommunicationError_Message, DateTime.Now), ce.Message);
            }
            catch (Exception e)
            {
                return string.Format("<RSAvailableLicenseInfo><error>{0} {1}</error></RSAvailableLicenseInfo>", string.Format(SystemMessages.RegSysCommunicationError_Message, DateTime.Now), e.Message);
            }
        }

        /// <summary>
        /// Decodes a packed double. The last two integer digits must equal today's day of month,
        /// the pair in the millions place must equal the month, and the pair in the hundreds place
        /// is the payload. The license is available when that payload is above zero. For example,
        /// 3000512 on day 12 of month 3 passes and has payload 5; the same reply on any other day
        /// gives false.
        /// </summary>
        public bool IsNamedLicenseAvailable(string sLicenseName)
        {
            bool bIsAvailable = false;

            double value = 0;
            try
            {
                value = mClassFactory.IsNamedLicenseAvailable(ref sLicenseName);

                // Check the license against system date
                DateTime now = DateTime.Now;
                // The casts truncate after each division, so fractional digits never leak into a
                // field. For example, 3000512 / 100 is 30005.12, modulo 100 gives 5.12, and the
                // cast gives 5.
                if ((int)(value % 100) == now.Day && ((int)(value / 1000000) % 100) == now.Month)
                {
                    bIsAvailable = (int)((value / 100) % 100) > 0;
                }
            }
            catch (COMException ce)
            {
                // Both catches pass only the message to GetRegSys4Error, and the original
                // exception object is not handed on. The same pattern repeats in every method
                // below that rethrows.
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return bIsAvailable;
        }


        #endregion

        #region Notifier Methods
        /// <summary>
        /// 
        /// Retrieves the HTML Form to use as the Service Notifier
        /// 
        /// </summary>
        /// <returns>The HTML Form</returns>
        public string GetServiceNotifier()
        {
            try
            {
                // Returns whatever form text the COM object builds for the service request type.
                // Strings carry no date stamp, so no check is applied.
                return mClassFactory.RequestService(ERequestType.eREQUESTTYPE_SERVICE);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }
        }

        /// <summary>
        /// 
        /// Retrieves the HTML Form to use as the Upgrade Notifier
        /// 
        /// </summary>
        /// <returns>The HTML Form</returns>
        public string GetUpgradeNotifier()
        {
            try
            {
                // Same as GetServiceNotifier, but requests the upgrade form.
                return mClassFactory.RequestService(ERequestType.eREQUESTTYPE_UPGRADE);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }
        }

        /// <summary>
        /// Retrieves the HTML Form to use as the Plugin Notifier
        /// </summary>
        public string GetPluginNotifier()
        {
            try
            {
                // Same again, with the plugin request type.
                return mClassFactory.RequestService(ERequestType.eREQUESTTYPE_PLUGIN);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }
        }
        #endregion

        #region License Methods
        /// <summary>
        /// Unlike GetUpdateInfoXML, a failure here is thrown as the wrapped exception instead of
        /// being returned as XML.
        /// </summary>
        public string GetLicenseInfoXML()
        {
            string sResult = string.Empty;

            try
            {
                sResult = mClassFactory.GetLicenseInfoXML();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return sResult;
        }

        /// <summary>
        /// A plain string pass-through: the build text is returned unchanged, and failures are
        /// rethrown.
        /// </summary>
        public string GetBuildVersion()
        {
            string buildVersion = string.Empty;

            try
            {
                buildVersion = mClassFactory.GetBuildVersion();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return buildVersion;
        }

        /// <summary>
        /// sFeatureInfo starts as "0" and goes by ref, but its value after the call is not
        /// returned. Only the stamped payload of the double is returned, from 0 to 99, and 0 when
        /// the stamp does not match today.
        /// </summary>
        public int GetFeatureInfo(string sFeature)
        {
            string sFeatureInfo = "0";
            double value = 0;

            int iFeatureInfo = 0;

            try
            {
                // The same stamp layout as IsNamedLicenseAvailable applies to this reply.
                value = mClassFactory.GetFeatureInfo(ref sFeature, ref sFeatureInfo);

                DateTime now = DateTime.Now;

                // If the datestamp is correct
                if ((int)(value % 100) == now.Day && ((int)(value / 1000000) % 100) == now.Month)
                {
                    iFeatureInfo = (int)((value / 100) % 100);
                }
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return iFeatureInfo;
        }

        /// <summary>
        /// Queries the current state of the application and returns it as a RegSys 4 
        /// <see cref="ApplicationState"/> enumerated constant.
        /// </summary>
        public ApplicationState GetApplicationState()
        {
            ApplicationState eState;
            DateTime now = DateTime.Now;
            double value = 0;

            try
            {
                // DateTime.Now was read before this call, and both the day and month of the stamp
                // are compared against it.
                value = mClassFactory.GetApplicationState();

                // If the license is not valid on the current system date, return UNREGISTERED
                if ((int)(value % 100) == now.Day && ((int)(value / 1000000) % 100) == now.Month)
                {
                    // The payload is cast straight to the enum with no range check, so a payload
                    // such as 25 yields an ApplicationState value with no name.
                    eState = (ApplicationState)(int)((value / 100) % 100);
                }
                else
                {
                    // A missing or stale stamp is reported as UNREGISTERED rather than as an
                    // error, so callers cannot tell it apart from a real unregistered state.
                    eState = ApplicationState.UNREGISTERED;
                }
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return eState;
        }

        /// <summary>
        /// Pre-Registers the application with the provided order id and email.
        /// </summary>
        /// <param name="sSerial">The order id, this is not neccessarily a 
        /// traditional serial number.</param>
        /// <param name="sEmail">The email address the license key 
        /// should be delivered to.</param>
        /// <returns>An error message on failure or <see langword="null"/> on success.</returns>
        public string PreRegisterSerial(string sSerial, string sEmail)
        {
            string sErrorMessage = string.Empty;

            try
            {
                // sErrorMessage is whatever the COM call writes to its out parameter, and the
                // method returns it as is.
                mClassFactory.PreRegisterSerial(ref sSerial, ref sEmail, out sErrorMessage);
                // The state is read again right after pre-registering and the result discarded. If
                // that read throws, the wrapped exception is thrown even though the registration
                // call itself returned.
                var junk = GetApplicationState();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return sErrorMessage;
        }

        /// <summary>
        /// Registers the applications with the provided order id.
        /// </summary>
        /// <param name="sSerial">The order id, license key or activation file should be used.</param>
        /// <returns>An error message if the registration fails otherwise <see langword="null"/> on success.</returns>
        public string RegisterSerial(string sSerial)
        {
            string sErrorMessage = string.Empty;

            try
            {
                // The order id goes by ref and the error text comes back through the out
                // parameter, as in PreRegisterSerial.
                mClassFactory.RegisterSerial(ref sSerial, out sErrorMessage);
                // Same follow-up state read as in PreRegisterSerial. A failure here also surfaces
                // as a thrown exception after the registration call has returned.
                var junk = GetApplicationState();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return sErrorMessage;
        }

        /// <summary>
        /// 
        /// Registers a Feature UID for a specific Feature
        /// 
        /// </summary>
        /// <param name="sFeatureName">The name of the Feature</param>
        /// <param name="sFeatureUID">The value of the UID to Register</param>
        /// <returns>If the Feature UID was successfully registered or not</returns>
        public bool RegisterFeatureUID(string sFeatureName, string sFeatureUID)
        {
            double result = 0;

            try
            {
                // Both strings go by ref, and any change the COM side makes to them is not passed
                // back to the caller.
                result = mClassFactory.RegisterFeatureUID(ref sFeatureName, ref sFeatureUID);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            // No date stamp here: the reply is truncated and compared with 1, so 1.7 counts as
            // success and 2 as failure.
            if ((int)result == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 
        /// Find out if a particular Feature is available on the current machine
        /// via its passed in name
        /// 
        /// </summary>
        /// <param name="sFeature">Name of the feature to check</param>
        /// <returns>A boolean value to indicate if the given Feature is available 
        /// or not on the current machine</returns>
        public bool IsFeatureAvailable(string sFeature)
        {
            bool bIsAvailable = false;
            double value = 0;

            try
            {
                value = mClassFactory.IsFeatureAvailable(ref sFeature);
                DateTime now = DateTime.Now;
                // Same stamp layout as IsNamedLicenseAvailable. Any payload from 1 to 99 means
                // available, and a mismatched stamp gives false.
                if ((int)(value % 100) == now.Day && ((int)(value / 1000000) % 100) == now.Month)
                {
                    bIsAvailable = (int)((value / 100) % 100) > 0;
                }
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return bIsAvailable;
        }

        /// <summary>
        /// 
        /// Checks if the Feature UID for a specific Feature is Registered
        /// 
        /// </summary>
        /// <param name="sFeatureName">The name of the Feature</param>
        /// <param name="sFeatureUID">The value of the UID to check for</param>
        /// <returns>A boolean to indicate if the Feature UID for the Feature is 
        /// currently Registered or not</returns>
        public bool IsFeatureUIDRegistered(string sFeatureName, string sFeatureUID)
        {
            double result = 0;

            try
            {
                // Like RegisterFeatureUID, this reply carries no stamp and is read directly.
                result = mClassFactory.IsFeatureUIDRegistered(ref sFeatureName, ref sFeatureUID);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            // Truncated and compared with exactly 1, so any other value, including 0 and 2, means
            // not registered.
            if ((int)result == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 
        /// Gets the current number of total available named Features
        /// 
        /// </summary>
        /// <param name="sFeatureName">The Feature to get the available count for</param>
        /// <returns>The total count of available named features</returns>
        public int GetNamedFeaturesAvailable(string sFeatureName)
        {
            double amount = 0;

            try
            {
                // A plain count without a stamp. The double is truncated toward zero, so 4.9
                // becomes 4.
                amount = mClassFactory.GetNamedFeaturesAvailable(ref sFeatureName);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return (int)amount;
        }

        /// <summary>
        /// 
        /// Gets the attached XMLData associated to any Feature
        /// 
        /// </summary>
        /// <param name="sFeatureName">The Feature to get the XMLData value for</param>
        /// <param name="sTagName">The tag within the XML string to retrieve a specific value</param>
        /// <returns>A string XML value</returns>
        public string GetNamedFeatureValues(string sFeatureName, string sTagName)
        {
            string sResult = "";

            try
            {
                // The tag name goes by ref together with the feature name, and the XML text is
                // returned unchanged.
                sResult = mClassFactory.GetNamedFeatureValues(ref sFeatureName, ref sTagName);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return sResult;
        }

        /// <summary>
        /// Gets the amount of feature runs that are uses per feature. Will return 
        /// 0 if the feature is only available for time.
        /// 
        /// </summary>
        /// <returns>How many runs have been used for the feature</returns>
        public int GetFeatureRunsUsed(string sFeatureName)
        {
            double amount = 0;

            try
            {
                // Unstamped, and truncated to int like the other run counts.
                amount = mClassFactory.GetFeatureRunsUsed(ref sFeatureName);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return (int)amount;
        }

        /// <summary>
        /// Gets the current number of total available Features
        /// </summary>
        public int GetNamedFeaturesTotal(string sFeatureName)
        {
            double amount = 0;

            try
            {
                // Unstamped total, truncated to int.
                amount = mClassFactory.GetNamedFeaturesTotal(ref sFeatureName);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return (int)amount;
        }

        /// <summary>
        /// 
        /// Gets the current number of available Features
        /// 
        /// </summary>
        public int GetFeatureCountTotal(string feature)
        {
            double amount = 0;
            DateTime now = DateTime.Now;

            try
            {
                // This reply uses its own layout, different from the other stamped values. The
                // last two integer digits are the day, the digits from the thousands place up are
                // the month, and the hundreds digit is the payload. The first four fractional
                // digits, minus 456, must equal the current year.
                amount = mClassFactory.GetFeatureCountTotal(ref feature);

                // Worked example: an integer part of 3412 on day 12 of month 3 passes the first
                // two tests. 3412 % 100 is 12, and 3412 / 1000 gives 3. The third test then needs
                // the fractional digits to match the year.
                if (((int)amount % 100 == now.Day) &&
                        ((int)(amount / 1000) % 100 == now.Month) &&
                        ((int)(amount % 1 * 10000) % 10000 - 456 == now.Year))
                {
                    // 3412 / 100 gives 34, whose last digit 4 is returned. Only one decimal digit
                    // is taken, so a non-negative reply yields 0 to 9.
                    return ((int)(amount / 100) % 10);
                }

            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            // Reached when any of the three checks fails, so a stale reply and a real count of
            // zero both return 0.
            return 0;
        }

        /// <summary>
        /// 
        /// Gets the current number of total available Features
        /// 
        /// </summary>
        public int GetFeatureCountAvailable(string feature)
        {
            DateTime now = DateTime.Now;

            double amount = 0;

            try
            {
                // The same four-part layout as GetFeatureCountTotal: day, month, a single payload
                // digit, and a year check in the fractional digits.
                amount = mClassFactory.GetFeatureCountAvailable(ref feature);

                // The amount is invalid, date check did not pass
                if (((int)amount % 100 == now.Day) && ((int)(amount / 1000) % 100 == now.Month) &&
                        ((int)(amount % 1 * 10000) % 10000 - 456 == (now.Year)))
                {
                    // Returns the hundreds digit, 0 to 9 for a non-negative reply.
                    return ((int)(amount / 100) % 10);
                }

            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return 0;
        }

        /// <summary>
        /// 
        /// Decrements the available Feature count of a given Feature
        /// 
        /// </summary>
        /// <param name="feature">The name of the Feature</param>
        /// <param name="count">The decrementing count</param>
        public int DecrementFeatureCount(string feature, int count)
        {
            DateTime now = DateTime.Now;

            double amount = 0;

            try
            {
                // The COM call receives the count by value. Its reply is decoded with the same
                // four-part layout as GetFeatureCountAvailable.
                amount = mClassFactory.DecrementFeatureCount(ref feature, count);

                // The amount is invalid, date check did not pass
                if (((int)amount % 100 == now.Day) && ((int)(amount / 1000) % 100 == now.Month) &&
                        ((int)(amount % 1 * 10000) % 10000 - 456 == (now.Year)))
                {
                    // The hundreds digit of a reply that passes every check. Otherwise the method
                    // falls through to 0.
                    return ((int)(amount / 100) % 10);
                }

            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return 0;
        }


        /// <summary>
        /// 
        /// Gets the current number of available Feature runs.
        /// 
        /// </summary>
        public int GetFeatureRunsAvailable(string feature)
        {
            try
            {
                // Run counts come back unstamped and are truncated to int. A COM failure is
                // rethrown, and there is no fallback value.
                return (int)mClassFactory.GetFeatureRunsAvailable(ref feature);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }


        }

        /// <summary>
        /// Gets the curren number of total available Feature runs
        /// </summary>
        public int GetFeatureRunsTotal(string feature)
        {
            try
            {
                // Same unstamped handling as GetFeatureRunsAvailable.
                return (int)mClassFactory.GetFeatureRunsTotal(ref feature);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

        }

        /// <summary>
        /// 
        /// Decrements the number of available Feature runs by a given count
        /// 
        /// </summary>
        /// <param name="feature">The Feature to decrement the count for</param>
        /// <param name="count">The amount to decrement the count by</param>
        public int DecrementFeatureRuns(string feature, int count)
        {
            try
            {
                // The reply to the decrement is truncated to int and returned without any stamp
                // check.
                return (int)mClassFactory.DecrementFeatureRuns(ref feature, count);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

        }
        #endregion

        #region Subscription Methods
        public bool IsSubscriptionActive()
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                // The reply is decoded after the try block, but with the same day and month stamp
                // layout as the license methods.
                result = mClassFactory.IsSubscriptionActive();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            // Both the day and the month must match. A reply stamped for another day returns
            // false, whatever its payload.
            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                if ((int)((result / 100) % 100) == 1) // Returns 1 if the subscription is currently active.
                {
                    return true;
                }
            }

            return false;
        }

        public string GetSubscriptionId()
        {
            string result = "";

            try
            {
                // A plain string pass-through; only COM failures are rethrown.
                result = mClassFactory.GetSubscriptionId();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return result;
        }

        public string GetSubscriptionCurrency()
        {
            string result = "";

            try
            {
                // A plain string pass-through, like GetSubscriptionId.
                result = mClassFactory.GetSubscriptionCurrency();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return result;
        }

        public int GetRemainingSubscriptionDays()
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                result = mClassFactory.GetRemainingSubscriptionDays();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            // The payload is two digits, so at most 99 days can be returned. A mismatched stamp
            // gives 0, the same as having no days.
            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                return (int)((result / 100) % 100); // Positive int if the subscription is currently active.
            }
            else
            {
                return 0;
            }
        }

        public DateTime? GetSubscriptionStartDate()
        {
            string date = null;

            try
            {
                date = mClassFactory.GetSubscriptionStartDate();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            // A null string from the COM object gives null without attempting a parse.
            if (date != null)
            {
                try
                {
                    // DateTime.Parse uses the current culture, so the text must be in a format
                    // that culture accepts. Any parse failure is swallowed into null, while COM
                    // failures above are still thrown.
                    return DateTime.Parse(date);
                }
                catch
                {
                    return null;
                }
            }

            return null;
        }

        public DateTime? GetSubscriptionEndDate()
        {
            string date = null;

            try
            {
                date = mClassFactory.GetSubscriptionEndDate();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if (date != null)
            {
                try
                {
                    // Same culture-dependent parse as the start date; an unparsable end date
                    // becomes null.
                    return DateTime.Parse(date);
                }
                catch
                {
                    return null;
                }
            }

            return null;
        }

        public int GetSubscriptionQuantityTotal()
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                result = mClassFactory.GetSubscriptionQuantityTotal();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                // The stamped two-digit payload, 0 to 99. A stale stamp falls through to 0.
                return (int)((result / 100) % 100);
            }

            return 0;
        }

        public int GetSubscriptionQuantityAvailable()
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                result = mClassFactory.GetSubscriptionQuantityAvailable();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                // Decoded the same way as the quantity total, and limited to the same 0 to 99
                // range.
                return (int)((result / 100) % 100);
            }

            return 0;
        }

        public DateTime? GetSubscriptionQuantityEndDate(string number)
        {
            string date = null;

            try
            {
                // The number goes by ref. The returned text is parsed below exactly as the
                // subscription dates are.
                date = mClassFactory.GetSubscriptionQuantityEndDate(ref number);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if (date != null)
            {
                try
                {
                    return DateTime.Parse(date);
                }
                catch
                {
                    return null;
                }
            }

            return null;
        }

        public bool IsSubscriptionQuantityRemovable(string number)
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                result = mClassFactory.IsSubscriptionQuantityRemovable(ref number);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                // Only a payload of exactly 1 counts as true. A stamp mismatch and any other
                // payload both give false.
                if ((int)((result / 100) % 100) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        public bool IsSubscriptionQuantityExisting(string number)
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                result = mClassFactory.IsSubscriptionQuantityExisting(ref number);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                // Same rule as IsSubscriptionQuantityRemovable: a payload of 1 under today's stamp
                // means the quantity exists.
                if ((int)((result / 100) % 100) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        public bool IsSubscriptionQuantityRemoved(string number)
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                result = mClassFactory.IsSubscriptionQuantityRemoved(ref number);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                // Same exactly-1 rule. A payload of 2 or more is false, just like a stale stamp.
                if ((int)((result / 100) % 100) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        public bool ReactivateSubscriptionQuantity(string number)
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                result = mClassFactory.ReactivateSubscriptionQuantity(ref number);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                // The reactivation counts as done only when the stamped payload is exactly 1.
                if ((int)((result / 100) % 100) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        public string GetSubscriptionQuantityNumbers()
        {
            string result = "";

            try
            {
                // The text is returned exactly as the COM object sends it; no splitting happens
                // here.
                result = mClassFactory.GetSubscriptionQuantityNumbers();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return result;
        }

        public string GetSubscriptionQuantityFeatures()
        {
            string result = "";

            try
            {
                // Also returned unsplit, as raw text.
                result = mClassFactory.GetSubscriptionQuantityFeatures();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return result;
        }

        public string GetSubscriptionQuantityPrice(Int32 count)
        {
            string result = "";
            try
            {
                // The COM method takes the count by ref as a double, so it is copied into a local,
                // and any change the COM side makes to it is dropped.
                double dCount = count;
                result = mClassFactory.GetSubscriptionQuantityPrice(ref dCount);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            return result;
        }

        public bool AddSubscriptionQuantity(Int32 count)
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                // The same int-to-double copy as in GetSubscriptionQuantityPrice.
                double dCount = count;
                result = mClassFactory.AddSubscriptionQuantity(ref dCount);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            // Success requires today's stamp and a payload of 1. Otherwise the method returns
            // false with no further detail.
            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                if ((int)((result / 100) % 100) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        public bool DecrementSubscriptionQuantity(Int32 count)
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                // The same int-to-double copy as the other quantity calls.
                double dCount = count;
                result = mClassFactory.DecrementSubscriptionQuantity(ref dCount);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                if ((int)((result / 100) % 100) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        public bool RegisterSubscriptionQuantity(string number, string name)
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                // Both strings go by ref. The result is judged by the same stamp and exactly-1
                // rule.
                result = mClassFactory.RegisterSubscriptionQuantity(ref number, ref name);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                if ((int)((result / 100) % 100) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        public bool RemoveSusbscriptionQuantity(string number)
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                // One number is removed per call. The reply is judged like the other quantity
                // operations.
                result = mClassFactory.RemoveSusbscriptionQuantity(ref number);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                if ((int)((result / 100) % 100) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        public bool RemoveSusbscriptionQuantities(string[] names)
        {
            DateTime now = DateTime.Now;
            double result = 0;

            // A null or empty array returns false before any COM call, the same answer as a
            // refused removal.
            if (names == null)
            {
                return false;
            }

            if (names.Length == 0)
            {
                return false;
            }

            try
            {
                // The array is handed to the COM call as it is, and a single stamped reply covers
                // the whole batch.
                result = mClassFactory.RemoveSusbscriptionQuantities(names);
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                if ((int)((result / 100) % 100) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        public bool CancelSusbscription()
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                // The reply is read with the same stamp and payload-of-1 rule as the quantity
                // operations.
                result = mClassFactory.CancelSubscription();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                if ((int)((result / 100) % 100) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        public bool ActivateSusbscription()
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                // Same handling as CancelSusbscription.
                result = mClassFactory.ActivateSubscription();
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
            {
                if ((int)((result / 100) % 100) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }
        #endregion

        #region License Info

        public DateTime? GetLicenseStartDate()
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                result = mClassFactory.GetLicenseStartDate();
                // This layout packs a full date. The day and month stamp sit in the last two and
                // the millions-place digits. The ten-thousands pair is the day, the hundreds pair
                // the month, and the hundred-millions pair the year after 2000.
                if ((int)(result % 100) == now.Day && ((int)((result / 1000000) % 100) == now.Month))
                {
                    // Worked example: on day 12 of month 3, 2103150712 passes the stamp. It
                    // decodes to day 15, month 7 and year 2000 plus 21.
                    int day = (int)((result / 10000) % 100);
                    int month = (int)((result / 100) % 100);
                    // Only two year digits are kept, so decoded years run from 2000 to 2099.
                    int year = 2000 + (int)((result / 100000000) % 100);

                    // Day 66 of month 14 in 2001 is returned as null before new DateTime sees it.
                    // Any other impossible combination reaches the constructor, whose
                    // ArgumentOutOfRangeException is rethrown through GetRegSys4Error.
                    if (year == 2001 && month == 14 && day == 66)
                        return null;
                    else
                        return new DateTime(year, month, day);
                }
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            // Reached when the stamp does not match, so that case also returns null, just like the
            // 2001, 14, 66 combination.
            return null;
        }

        public DateTime? GetLicenseEndDate()
        {
            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                result = mClassFactory.GetLicenseEndDate();
                // Same full-date layout and checks as GetLicenseStartDate.
                if ((int)(result % 100) == now.Day && ((int)((result / 1000000) % 100) == now.Month))
                {
                    int day = (int)((result / 10000) % 100);
                    int month = (int)((result / 100) % 100);
                    int year = 2000 + (int)((result / 100000000) % 100);

                    if (year == 2001 && month == 14 && day == 66)
                        return null;
                    else
                        return new DateTime(year, month, day);
                }
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            // A stamp mismatch returns null here too.
            return null;
        }

        public int? GetRemainingRuntimeDays()
        {
            int day = 0;

            DateTime now = DateTime.Now;
            double result = 0;

            try
            {
                result = mClassFactory.GetRemainingRuntimeDays();
                // When the stamp matches, day takes the hundreds-pair payload, 0 to 99. Otherwise
                // day keeps its starting value of 0.
                if ((int)(result % 100) == now.Day && ((int)(result / 1000000) % 100) == now.Month)
                {
                    day = (int)((result / 100) % 100);
                }
                // This test runs whether or not the stamp matched, so any reply above
                // 3000000000000 returns null even when day was already set.
                if (result > 3000000000000)
                {
                    return null;
                }
            }
            catch (COMException ce)
            {
                throw RegSys4Exception.GetRegSys4Error(ce.Message);
            }
            catch (Exception e)
            {
                throw RegSys4Exception.GetRegSys4Error(e.Message);
            }

            // 0 covers both a stale stamp and a real count of zero.
            return day;
        }

        #endregion

        #region Driver Methods
        public bool UploadDriversData()
        {
              return false;
        }

        public string GetLocalDriverInfoAsync()
        {
            return "";
        }
        #endregion

        /// <summary>
        /// Holds the single instance, created on first use.
        /// </summary>
        private class Nested
        {
            /// <summary>
            /// Created by the type initializer of Nested on first access; the CLR runs that
            /// initializer once.
            /// </summary>
            internal static readonly RegSys4 instance = new RegSys4();

            /// <summary>
            /// An explicit static constructor, even an empty one, stops the compiler marking Nested
            /// as beforefieldinit. Creation therefore waits until Instance is first read.
            /// </summary>
            static Nested()
            {
            }
        }

        /// <summary>
        /// States of the application as reported by RegSys 4
        /// </summary>
        public enum ApplicationState : int
        {
            /// <summary>
            /// GetApplicationState casts the decoded payload straight to this type, so renumbering
            /// a member changes which state a given reply maps to.
            /// </summary>
            UNREGISTERED = 0,
            FREE_DEMO = 1,
            FREE_DEMO_EXPIRED = 2,
            REGISTERED_DEMO = 3,
            REGISTERED_DEMO_EXPIRED = 4,
            FREE_TRIAL = 5,
            FREE_TRIAL_EXPIRED = 6,
            REGISTERED_TRIAL = 7,
            REGISTERED_TRIAL_EXPIRED = 8,
            FULL = 9,
            FULL_EXPIRED = 10,
            BETA = 11,
            BETA_EXPIRED = 12,
            PURE_FEATURE = 13,
            PURE_FEATURE_EXPIRED = 14,
            SUBSCRIPTION = 15,
            SUBSCRIPTION_EXPIRED = 16,
            PRESS = 17,
            PRESS_EXPIRED = 18,
            PREACTIVATED = 19,
            PREACTIVATED_EXPIRED = 20,

            // names used by the application
            UNKOWN = UNREGISTERED,
            /// <summary>
            /// Aliases share the numeric value of the member they name. ToString on a shared value
            /// may print any of its names, and that name is the text EvaluateCondition inserts for
            /// [APPSTATE].
            /// </summary>
            UNLICENSED = UNREGISTERED,
            DemoWithLimitation = FREE_DEMO,
            DemoExpired = FREE_DEMO_EXPIRED,
            Trial = FREE_TRIAL,
            Expired = FREE_TRIAL_EXPIRED,
            LICENSED = FULL,
            RunningReal = FULL,
            NOT_FORTRIAL = FREE_DEMO, // the demo with limited runs: after a save with its counted modules the runs MainWindow.IsSavingAllowed reads go down
        }

        /// <summary>
        /// Kinds of notifier forms
        /// </summary>
        public enum NotifierType : int
        {
            SERVICE = 0,
            UPGRADE = 1,
            PLUGIN = 2,
        }
    }
}
