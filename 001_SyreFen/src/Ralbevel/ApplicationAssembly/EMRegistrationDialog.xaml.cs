/*
 * A WPF license registration window. The constructor stores the demo and trial day counts, whether
 * the window may be closed, and the registration model. If a serial is given and its key fields
 * can be filled, they are locked. On load the window sets up its language, buttons and visibility,
 * and may load a header logo during startup. It can also start a free-license request on its own
 * when the registry holds no license type. When the window is not closable, the close button sets
 * DialogResult from the application state of the selected registration system.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ralbevel.ApplicationUtils;
using System.Runtime;
using System.Text.RegularExpressions;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using Ralbevel.Localization;
using SyreFen.ViewModels;
using RegSys4 = Ralbevel.Registration.RegSys4.RegSys4;


namespace Ralbevel.ApplicationAssembly
{
	public partial class EMRegistrationDialog : Window
	{
        WindowInteropHelper wih;
		// ENUM to handle the different registration types of regsys4
		private enum RegistrationType
		{
			e_NOT_DEFINED,
			e_CLASSIC,
			e_SINGLE_USER,
			e_MULTI_USER,
			e_SITE_FLOATING,
			e_FREE_VERSION,
			e_FULL_WITH_DEMO,
			e_FULL_WITHOUT_DEMO
		}

        /// <summary>
        /// When true, Window_Loaded ends by showing the license overview. The constructor sets it
        /// from showInitialLicenseOverview.
        /// </summary>
        bool _bUpdateOnly = false;
        /// <summary>
        /// These defaults are always overwritten by the constructor's demodays and trialdays.
        /// </summary>
        int _iDemoDays = 2;
        int _iTrialDays = 5;
        /// <summary>
        /// When false, Window_Loaded hides stackButtons, and btnClose_Click sets DialogResult
        /// instead of calling Close.
        /// </summary>
        bool _bCloseAble = false;

        string _sCHelpFilePath;
        string _sCSerial;
        string _sCLicenseKey;
        string _sCAdditionalMessage;
        string _sAddonsLIC;
        string _sCMessage;

		// Defines what type of registration to start
		private RegistrationType _eRegistrationType = RegistrationType.e_NOT_DEFINED;

        /// <summary>
        /// Defines the regsys version to start.
        /// </summary>
		private EMREGSYSMODEL _eREGSYSMODEL;
	
		/// <summary>
		/// Indicates whether the registration process was
		/// triggered on application startup or later during program runtime.
		/// </summary>
		private bool _isStartupRegistration = false;

        /// <summary>
        /// Constructor
        /// </summary>
		/// <param name="owner">Owner of this window.</param>
        /// <param name="demodays">Number of days a demo license can be used without registration</param>
        /// <param name="trialdays">Number of days a trial license can be used without registration</param>
        /// <param name="emRegSysModel">RegSys version type</param>
        /// <param name="serial">Existing serial number</param>
        /// <param name="closeAble">Defines whether the window will be closable or not</param>
        public EMRegistrationDialog(Window owner, int demodays, int trialdays, EMREGSYSMODEL emRegSysModel, String serial = null, bool closeAble = true, bool showInitialLicenseOverview = false, String sAdditionalMessage = "")
		{
            InitializeComponent();

            _bUpdateOnly = showInitialLicenseOverview;
            // The additional message and the add-ons license string both start from the same
            // sAdditionalMessage value.
            _sCAdditionalMessage = _sAddonsLIC = sAdditionalMessage;
            _bCloseAble = closeAble;

            this.Owner = owner;

            _iDemoDays = demodays;
            _iTrialDays = trialdays;
            _eREGSYSMODEL = emRegSysModel;

            this.txtHeaderProduct.Text = AppHelper.Instance.ProductTitle + " " + AppHelper.Instance.ProductVersion;
            this.dockKeyInfo.Visibility = Visibility.Collapsed;

            _isStartupRegistration = IsStartupRegistration();

			// Short-circuit evaluation means FillKeyFields is only called for a non-empty serial.
			// The key-entry view is only opened when FillKeyFields returns true.
			if(serial != null && serial.Length > 0 && FillKeyFields(serial))
			{
				this.OnEnterLicenseKeyClick(btnEnterLicenseKey, null);

				this.RegisterHeaderText.Text = TranslationManager.Instance.GetString("LICENSE_KEY_HEADER");

				this.btnCopyFromClipboard.IsEnabled = false;

				// The five key boxes become read-only so the prefilled serial cannot be edited.
				// Clipboard paste is disabled for the same reason.
				this.txtKey1.IsReadOnly = true;
				this.txtKey2.IsReadOnly = true;
				this.txtKey3.IsReadOnly = true;
				this.txtKey4.IsReadOnly = true;
				this.txtKey5.IsReadOnly = true;
			}

            // The add-ons view handlers are attached whether or not a serial was supplied.
            addonsView.btnApply.Click += new RoutedEventHandler(btnApply_Click_AddonsView);
            addonsView.btnCloseLicense.Click += new RoutedEventHandler(btnCloseLicenseClick);
		}

        /// <summary>
        /// Prepares the dialog when the window has been loaded.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.btnMessage.Visibility = Visibility.Hidden;
            this.gridMessages.Visibility = Visibility.Hidden;

            if (!_bCloseAble)
            {
                this.stackButtons.Visibility = Visibility.Hidden;
            }

            SwitchLanguage();
            UpdateRegistrationButtons();
            RefreshRegistrationDialog();

            // A logo failure is only traced, so the dialog still opens without the logo.
            try
            {
                // The logo is loaded only during startup registration and only if the view model
                // has no header logo yet.
                if (_isStartupRegistration)
                {
                    if (SyreFenViewModel.Instance.HeaderLogo == null)
                    {
                        LoadPicture();
                    }
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLine("Problem to load Logo: " + exc.Message, "Ralbevel.ApplicationAssembly.EMRegistrationDialog");
            }

            String licensetype = AppHelper.Instance.GetRegistryString("", "LICENSE_TYPE", null, null);

            // Both null and an empty string count as "no license type stored".
            if (licensetype == null || licensetype.Length == 0)
            {
                // The free-license request starts automatically only if all three hold: its button
                // is enabled, the model is version 4, and a RegSys4 instance exists.
                if (this.btnGetFreeLicense.IsEnabled
                    && _eREGSYSMODEL == EMREGSYSMODEL.EMRegSysModelVersion4
                    && RegSys4.Instance != null)
                {
                    this.OnRequestLicenseClick(sender, e);
                }
            }

            // This runs last, after any automatic license request has been triggered.
            if (_bUpdateOnly)
            {
                ShowLicenseOverview();
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws when the left mouse button is not pressed. Any exception is
            // swallowed so a click cannot crash the dialog.
            try
            {
                this.DragMove();
            }
            catch (Exception)
            {
            }
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;

            // The owner is minimized too, so the app leaves the screen as a whole.
            if (this.Owner != null)
            {
                this.Owner.WindowState = WindowState.Minimized;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (_bCloseAble)
            {
                Close();
                return;
            }

            // The return keeps the version-4 result from being overwritten by the older
            // RegisterStatus check below. If the window was opened with ShowDialog, setting
            // DialogResult closes it.
            if (_eREGSYSMODEL == EMREGSYSMODEL.EMRegSysModelVersion4 && RegSys4.Instance != null)
            {
                if (RegSys4.Instance.AppState == RegSys4.ApplicationState.FULL)
                {
                    DialogResult = true;
                }
                else
                {
                    DialogResult = false;
                }
                return;
            }

            // On this path, only a FULL application state yields true. Every other state yields
            // false.
            if (AppHelper.Instance.RegisterStatus.ApplicationState != EMRegSysLib.ApplicationState.FULL)
            {
                DialogResult = false;
            }
            else
            {
                DialogResult = true;
            }
        }

        private bool IsStartupRegistration()
        {
            try
            {
                // Only the named mutex's existence matters; the returned handle is not kept. Any
                // exception, such as when no mutex by that name exists, makes this a runtime
                // registration.
                System.Threading.Mutex.OpenExisting("STARTUP_REGISTRATION_MUTEX");
                return true;
            }
            catch
            {
                return false;
            }
        }
	}
}
