/*
 * Shows a window that checks whether a newer product version can be downloaded, downloads and
 * starts it, and lists up to three news items. The constructor resolves the installed version and
 * probes the network once. Window_Loaded then fetches update XML from the registration classes
 * into updateInfoXml, and checkUpdate parses it into the availableVersion, msiUrl and changelogUrl
 * fields that decide which buttons show. Clicking update starts an asynchronous WebClient download
 * to a temp file; the completion handler either restores the buttons on error or starts the
 * downloaded file and shuts the application down. Cancel and close both cancel the shared worker
 * and client, and a cancelled download ends without starting anything.
 */
#pragma warning disable 1591

namespace Ralbevel.ApplicationAssembly
{
    using System;
    using System.IO;
    using System.Net;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using System.Windows;
    using System.Reflection;
    using System.Diagnostics;
    using System.Windows.Interop;
    using System.Windows.Threading;
    using System.ComponentModel;
    using Microsoft.Win32;
    using Ralbevel.Localization;
    using SyreFen.ViewModels;
    using static Ralbevel.ApplicationAssembly.EMApplicationAssembly;
    using Ralbevel.ApplicationUtils;
    using Ralbevel.Registration.RegSys;
    using Ralbevel.Registration.RegSys4;

    public partial class EMUpdateDialog : Window
    {
        #region Private fields

        /// <summary>
        /// Only read, never set, in this class; when it is null, error dialogs are parented to
        /// Owner and a finished download ends the app through the WPF Application rather than the
        /// Windows Forms one.
        /// </summary>
        private WindowInteropHelper uihwnd;
        /// <summary>
        /// Chooses which registration system supplies the update and news XML in Window_Loaded and
        /// fillNews.
        /// </summary>
        private EMREGSYSMODEL regsysModel;
        /// <summary>
        /// Created in Window_Loaded with empty DoWork and RunWorkerCompleted handlers; the cancel
        /// and close handlers check it before cancelling or disposing it.
        /// </summary>
        private BackgroundWorker worker;

        /// <summary>
        /// The four fields below are reset and refilled by each checkUpdate call from the
        /// Root/Product element of updateInfoXml.
        /// </summary>
        private string availableVersion;
        private string msiUrl;
        private string changelogUrl;
        private string installFlags;
        /// <summary>
        /// Raw update XML; it stays null when there is no network or every fetch fails, and
        /// checkUpdate then reports no update.
        /// </summary>
        private string updateInfoXml;
        /// <summary>
        /// Set in Window_Loaded to the temp folder plus the product title and a fixed suffix; the
        /// download writes here and StartDownloadedUpdate runs this file.
        /// </summary>
        private string downloadFilePath;

        /// <summary>
        /// Created per click in btnUpdateNow_Click; the cancel and close handlers call CancelAsync
        /// on it while it is busy.
        /// </summary>
        private WebClient client;

        /// <summary>
        /// Both day counts are overwritten by the constructor arguments, so these initial values
        /// only hold until construction finishes.
        /// </summary>
        private int demoDaysLeft = 2;

        private int trialDaysLeft = 5;

        /// <summary>
        /// Computed once in the constructor; Window_Loaded uses it to skip both the update fetch
        /// and the news.
        /// </summary>
        private bool networkAvailable;

        #endregion Private fields

        #region Ctor

        /// <summary>
        /// The version shown is taken from the first non-empty source: ProductRevision in the
        /// assembly config file, then the "ProductName" registry string, then the entry assembly
        /// version.
        /// </summary>
        public EMUpdateDialog(Window owner, int demodays, int trialdays, EMREGSYSMODEL emRegSysModel)
        {
            InitializeComponent();

            txtHeaderProduct.Text = AppHelper.Instance.ProductTitle;

            string productVersion = "";
            // A missing config file or missing ProductRevision node throws; the catch turns that
            // into null so the registry fallback runs.
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ralbevel.ApplicationAssembly.dll.config"));
                productVersion = xmlDocument.DocumentElement.SelectSingleNode("//ProductRevision").InnerText;
            }
            catch
            {
                productVersion = null;
            }

            if (string.IsNullOrEmpty(productVersion))
            {
                productVersion = AppHelper.Instance.GetRegistryString("", "ProductName", null, new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser });
            }

            if (string.IsNullOrEmpty(productVersion))
            {
                productVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
            }

            txtProductVersion.Text = productVersion;

            this.Owner = owner;
            demoDaysLeft = demodays;
            trialDaysLeft = trialdays;
            regsysModel = emRegSysModel;

            // Runs a blocking DNS lookup, so constructing the dialog can wait on name resolution.
            networkAvailable = FIsNetworkAvailable();
        }
        #endregion Ctor

        #region Window Events
        /// <summary>
        /// Order matters here: downloadFilePath and the worker must exist before any button can be
        /// used, and updateInfoXml must be fetched before checkUpdate reads it.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            btnMessage.Visibility = Visibility.Hidden;
            gridMessages.Visibility = Visibility.Hidden;

            string downloadFileName = AppHelper.Instance.ProductTitle + "_Update.exe";
            downloadFilePath = Path.Combine(Path.GetTempPath(), downloadFileName);

            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);

            btnUpdateNow.Visibility = Visibility.Collapsed;
            btnShowChangeLog.Visibility = Visibility.Collapsed;

            // Without a network updateInfoXml stays null, and checkUpdate still runs and shows the
            // no-update state.
            if (networkAvailable)
            {
                // For the version 4 model a RegSys4Exception shows an error message and leaves
                // updateInfoXml null.
                if (regsysModel == EMREGSYSMODEL.EMRegSysModelVersion4)
                {
                    try
                    {
                        updateInfoXml = RegSys4.Instance.GetUpdateInfoXML();
                    }
                    catch (RegSys4Exception)
                    {
                        (new EMMessageDialog(this, TranslationManager.Instance.Translate("Could_not_activate_license_device_could_not_identified").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error)).Show();
                    }
                }
                else
                {
                    // For other models a failure of the RegSys4 call is only traced; RegSys is
                    // then asked whenever the result is null, empty or whitespace.
                    try
                    {
                        updateInfoXml = RegSys4.Instance.GetUpdateInfoXML();
                    }
                    catch (Exception ex)
                    {
                        AppHelper.Instance.Tracer.TraceInformation(ex.Message);
                    }

                    if (StringExtensionsClass.IsNullOrWhiteSpace(updateInfoXml))
                    {
                        updateInfoXml = RegSys.Instance.GetUpdateInfoXML();
                    }
                }
            }

            checkUpdate();

            try
            {
                // News is loaded only with a network and when the view model marks messages
                // visible; any exception from fillNews is written to the trace instead of stopping
                // the load.
                if (networkAvailable)
                {
                    if (SyreFenViewModel.Instance.MessagesVisibility == Visibility.Visible)
                    {
                        fillNews();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("{0:F}", ex.Message), "Ralbevel.ApplicationAssembly.EMRegistrationDialog");
            }
        }

        /// <summary>
        /// Cancelling the busy client makes DownloadFileCompleted report Cancelled, so closing
        /// mid-download does not start the installer.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.worker != null)
            {
                if (this.worker.IsBusy)
                {
                    if (this.worker.WorkerSupportsCancellation)
                        this.worker.CancelAsync();
                    else
                        this.worker.Dispose();
                }
            }
            if (client != null)
            {
                if (client.IsBusy)
                    client.CancelAsync();
            }
        }

        private void gridHeader_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Minimizing also minimizes the owner window, when there is one, so both leave the screen
        /// together.
        /// </summary>
        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;

            if (this.Owner != null)
            {
                this.Owner.WindowState = System.Windows.WindowState.Minimized;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion Window Events

        #region Application Functions
        /// <summary>
        /// Treats a successful DNS resolution of a fixed host name as a working network; any
        /// exception, including a resolution failure, yields false.
        /// </summary>
        private bool FIsNetworkAvailable()
        {
            try
            {
                var host = Dns.GetHostEntry("google.com");
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion Application Functions

        #region Helper functions

        void DoWork(object sender, DoWorkEventArgs e)
        {
        }

        void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Decides the update state from updateInfoXml and the installed version and sets the
        /// status text, the available version text and the update and changelog button visibility.
        /// </summary>
        void checkUpdate()
        {
            bool isNewer = false;
            string currentVersionString = null;

            // The fields are cleared first so a failed or empty parse cannot leave values from an
            // earlier check.
            availableVersion = null;
            msiUrl = null;
            changelogUrl = null;
            installFlags = null;

            if (updateInfoXml != null)
            {
                try
                {
                    // Missing GAV becomes an empty string; a missing Url, Info or Arguments
                    // element throws, and the empty catch then leaves the remaining fields as they
                    // are.
                    XElement ProductInfo = XElement.Parse(updateInfoXml).XPathSelectElement("Root/Product");

                    if (ProductInfo != null)
                    {
                        availableVersion = ProductInfo.Element("GAV") != null ? ProductInfo.Element("GAV").Value : "";
                        msiUrl = ProductInfo.Element("Url").Value != null ? ProductInfo.Element("Url").Value : "";
                        changelogUrl = ProductInfo.Element("Info").Value != null ? ProductInfo.Element("Info").Value : "";
                        installFlags = ProductInfo.Element("Arguments").Value != null ? ProductInfo.Element("Arguments").Value : "";
                    }
                }
                catch
                {
                }
            }

            // The installed version is read again from the config file, not from the text shown;
            // if that read fails, isNewer stays false and no update is offered even when the
            // registry or assembly supplied a version.
            string configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ralbevel.ApplicationAssembly.dll.config");
            try
            {
                System.Xml.XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(configFile);
                currentVersionString = xmlDocument.DocumentElement.SelectSingleNode("//ProductRevision").InnerText;
            }
            catch
            {
                currentVersionString = null;
            }

            //Compare the versions
            if (!string.IsNullOrEmpty(availableVersion) && !string.IsNullOrEmpty(currentVersionString))
            {
                isNewer = CompareVersions(currentVersionString, availableVersion);
            }

            // A download counts as valid when msiUrl starts with "http" or with the fixed text
            // prefix checked below; null or empty never does.
            bool validDownload;
            if (string.IsNullOrEmpty(msiUrl))
            {
                validDownload = false;
            }
            else if (msiUrl.StartsWith("Auswahl in ALCHEMIE beachten"))
            {
                validDownload = true;
            }
            else
            {
                validDownload = msiUrl.StartsWith("http");
            }

            // Both conditions are needed: for example a newer GAV with an empty Url still shows
            // "NoUpdateAvailable".
            if (validDownload && isNewer)
            {
                txtUpdateStatus.Text = TranslationManager.Instance.GetString("NewUpdateAvailable");
                btnUpdateNow.Visibility = Visibility.Visible;
                btnShowChangeLog.Visibility = Visibility.Visible;
                if (!string.IsNullOrEmpty(availableVersion))
                {
                    txtAvailableVersion.Text = availableVersion;
                }
            }
            else
            {
                txtUpdateStatus.Text = TranslationManager.Instance.GetString("NoUpdateAvailable");
                btnUpdateNow.Visibility = Visibility.Collapsed;
                btnShowChangeLog.Visibility = Visibility.Collapsed;
                // With no update the available version box mirrors the installed version text.
                txtAvailableVersion.Text = txtProductVersion.Text;
            }

            // This step runs after the branch above and overrides its changelog button setting, so
            // a valid changelog URL shows the button even when no update is offered; Hidden keeps
            // the button's layout space, unlike Collapsed.
            if (StringExtensionsClass.IsNullOrWhiteSpace(changelogUrl) || !StringExtensionsClass.IsValidUrl(changelogUrl))
            {
                btnShowChangeLog.Visibility = Visibility.Hidden;
            }
            else
            {
                btnShowChangeLog.Visibility = Visibility.Visible;
            }
        }

        internal static bool CompareVersions(string currentVersion, string newVersion)
        {
            bool result = false;

            if (currentVersion == null || newVersion == null)
            {
                return false;
            }

            int currentMajor, currentMinor, currentRevi, currentBuild;
            GetVersionNumbers(currentVersion, out currentMajor, out currentMinor, out currentRevi, out currentBuild);
            int major, minor, revi, build;
            GetVersionNumbers(newVersion, out major, out minor, out revi, out build);

            //check for new versions in given order: major, minor, revision, build
            if (currentMajor < major)
            {
                result = true;
            }
            else if (currentMajor == major && currentMinor < minor)
            {
                result = true;
            }
            else if (currentMajor == major && currentMinor == minor && currentRevi < revi)
            {
                result = true;
            }
            else if (currentMajor == major && currentMinor == minor && currentRevi == revi && currentBuild < build)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Splits on both commas and dots and fills at most four blocks; blocks after the fourth
        /// are ignored. Example: "3,10.7" gives major 3, minor 10, revision 7, build 0.
        /// </summary>
        static void GetVersionNumbers(string version, out int major, out int minor, out int revision, out int build)
        {
            major = 0; minor = 0; revision = 0; build = 0;
            // counter names the block being read, starting at 1 for major and rising by one at
            // each separator.
            int counter = 1;
            string numbers = null;
            for (int i = 0; i < version.Length; i++)
            {
                if (version[i] == ',' || version[i] == '.')
                {
                    //jump to next numeric block
                    counter++;
                    numbers = null;
                    continue;
                }
                // Each character is appended and the whole block reparsed, so "10" is read as 1
                // and then 10. Any character that is not a digit makes Convert.ToInt32 throw, and
                // the exception leaves this method.
                numbers += version[i];

                if (counter == 1)
                {
                    major = Convert.ToInt32(numbers, 10);
                }
                else if (counter == 2)
                {
                    minor = Convert.ToInt32(numbers, 10);
                }
                else if (counter == 3)
                {
                    revision = Convert.ToInt32(numbers, 10);
                }
                else if (counter == 4)
                {
                    build = Convert.ToInt32(numbers, 10);
                }
            }
        }

        /// <summary>
        /// UseShellExecute lets the operating system open the downloaded file; a start failure is
        /// swallowed, and the caller still goes on to shut the application down.
        /// </summary>
        void StartDownloadedUpdate()
        {
            Process process = new Process();
            process.StartInfo.FileName = downloadFilePath;
            process.StartInfo.UseShellExecute = true;
            try
            {
                process.Start();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the progress bar, swaps the update button for cancel, then starts the download of
        /// msiUrl to downloadFilePath.
        /// </summary>
        void btnUpdateNow_Click(object sender, RoutedEventArgs e)
        {
            //reset progress bar
            progressUpdate.Value = 0.0;

            //show progress bar
            gridProgress.Visibility = Visibility.Visible;
            btnUpdateNow.Visibility = Visibility.Collapsed;
            btnCancelUpdate.Visibility = Visibility.Visible;

            // An msiUrl that does not parse as an absolute URI lands in the catch below, which
            // shows an error and returns before any download starts.
            Uri update = null;
            try
            {
                update = new Uri(msiUrl);
                client = new WebClient();
            }
            catch
            {
                if (uihwnd == null)
                {
                    (new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("Files_corrupted").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error)).ShowDialog();
                }
                else
                {
                    (new EMMessageDialog(uihwnd.Owner, TranslationManager.Instance.Translate("Files_corrupted").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error)).ShowDialog();
                }
                return;
            }

            //inform user about the state of the download
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownProgressChanged);
            //react on completed download
            client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
            // The handlers are attached before starting so no progress or completion event is
            // missed.
            try
            {
                client.DownloadFileAsync(update, downloadFilePath);
            }
            catch
            {
                if (uihwnd == null)
                {
                    (new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("Files_corrupted").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error)).ShowDialog();
                }
                else
                {
                    (new EMMessageDialog(uihwnd.Owner, TranslationManager.Instance.Translate("Files_corrupted").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error)).ShowDialog();
                }
            }
        }

        /// <summary>
        /// Restores the pre-download buttons first, then cancels any busy worker or client; the
        /// cancelled download completes with Cancelled set and starts nothing.
        /// </summary>
        void btnCancelUpdate_Click(object sender, RoutedEventArgs e)
        {
            gridProgress.Visibility = Visibility.Collapsed;
            btnUpdateNow.Visibility = Visibility.Visible;
            btnCancelUpdate.Visibility = Visibility.Collapsed;

            if (worker != null)
            {
                if (worker.IsBusy)
                {
                    if (worker.WorkerSupportsCancellation)
                        worker.CancelAsync();
                    else
                        worker.Dispose();
                }
            }
            if (client != null)
            {
                if (client.IsBusy)
                    client.CancelAsync();
            }
        }

        void btnCloseUpdate_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// WebClient events can arrive off the UI thread; in that case the call is re-posted to the
        /// dispatcher with the same arguments and this method runs again on the UI thread.
        /// </summary>
        void client_DownProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            //the progress bar can only be updated by the thread that created it
            if (!CheckAccess())
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Net.DownloadProgressChangedEventHandler(client_DownProgressChanged), sender, e);
                return;
            }

            //setup range
            progressUpdate.Minimum = 0.0;
            // The range is reset on each event from the byte counts, so the bar shows
            // BytesReceived against TotalBytesToReceive.
            progressUpdate.Maximum = e.TotalBytesToReceive;
            progressUpdate.Value = e.BytesReceived;
        }

        /// <summary>
        /// Runs once per download: cancelled returns at once, failed shows an error, and success
        /// starts the file and shuts down.
        /// </summary>
        void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                return;
            }

            // With uihwnd null the dialog stays open and the buttons return to the pre-download
            // state so the user can retry; otherwise the application shuts down after the message.
            if (e.Error != null)
            {
                if (uihwnd == null)
                {
                    (new EMMessageDialog(this.Owner, TranslationManager.Instance.Translate("Files_corrupted").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error)).ShowDialog();

                    //installation available, but not started, enable installation button
                    gridProgress.Visibility = Visibility.Collapsed;
                    btnUpdateNow.Visibility = Visibility.Visible;
                    btnCancelUpdate.Visibility = Visibility.Collapsed;

                    if (worker != null)
                    {
                        if (worker.IsBusy)
                        {
                            if (worker.WorkerSupportsCancellation)
                                worker.CancelAsync();
                            else
                                worker.Dispose();
                        }
                    }
                    if (client != null)
                    {
                        if (client.IsBusy)
                            client.CancelAsync();
                    }
                }
                else
                {
                    (new EMMessageDialog(uihwnd.Owner, TranslationManager.Instance.Translate("Files_corrupted").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error)).ShowDialog();
                    System.Windows.Application.Current.Shutdown();
                }
                return;
            }

            // The application is shut down right after starting the file, through WPF when uihwnd
            // is null and through Windows Forms otherwise.
            StartDownloadedUpdate();

            if (uihwnd == null)
            {
                System.Windows.Application.Current.Shutdown();
            }
            else
            {
                System.Windows.Forms.Application.Exit();
            }
        }
        #endregion Helper functions

        #region Show Change Log

        /// <summary>
        /// Opens changelogUrl through the shell when it is set; checkUpdate only shows this button
        /// for a valid URL.
        /// </summary>
        private void btnShowChangeLog_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(changelogUrl))
            {
                Process.Start(new ProcessStartInfo(changelogUrl) { UseShellExecute = true });
            }
        }

        #endregion

        #region News

        /// <summary>
        /// Fills up to three news slots from the registration system's news XML; the panels are
        /// shown first and hidden again below when the XML is null or contains "Link2".
        /// </summary>
        void fillNews()
        {
            btnMessage.Visibility = Visibility.Visible;
            gridMessages.Visibility = Visibility.Visible;

            string newsInfo = null;
            if (regsysModel != EMREGSYSMODEL.EMRegSysModelVersion4)
            {
                newsInfo = RegSys.Instance.GetNewsXML();
            }
            else
            {
                try
                {
                    newsInfo = RegSys4.Instance.GetNewsXML();
                }
                catch (RegSys4Exception)
                {
                    (new EMMessageDialog(this, TranslationManager.Instance.Translate("Could_not_activate_license_device_could_not_identified").ToString(), EMMessageDialogButtons.ButtonOk, EMMessageBoxImage.Error)).Show();
                }
            }

            // The "Link2" check is a plain substring test on the raw XML; it hides the panels but
            // parsing still goes on and fills the slots.
            if (!StringExtensionsClass.IsNullOrWhiteSpace(newsInfo))
            {
                if (newsInfo.Contains("Link2"))
                {
                    btnMessage.Visibility = Visibility.Hidden;
                    gridMessages.Visibility = Visibility.Hidden;
                }
            }

            // Null news, for example after a RegSys4Exception, hides the panels and stops before
            // parsing.
            if (newsInfo == null)
            {
                btnMessage.Visibility = Visibility.Hidden;
                gridMessages.Visibility = Visibility.Hidden;
                return;
            }

            XmlTextReader xmlTextReader = new XmlTextReader(new StringReader(newsInfo));
            // Setting XmlResolver to null stops the reader from resolving external resources such
            // as a DTD.
            xmlTextReader.XmlResolver = null;
            int newsCount = 0;
            string newsText = null;
            string newsLink = null;
            // Each News element advances newsCount, and the slot numbered by the current count
            // gets the latest Link1 text and Image link. newsText and newsLink are not reset, so a
            // News entry with no Link1 repeats the previous text; entries after the third are
            // counted but not shown.
            while (xmlTextReader.Read())
            {
                if (xmlTextReader.NodeType == XmlNodeType.Element && xmlTextReader.Name == "News")
                {
                    newsCount++;
                }
                // ReadElementContentAsString moves the reader past the element's end, so the next
                // Read continues after it.
                if (xmlTextReader.NodeType == XmlNodeType.Element && xmlTextReader.Name == "Link1")
                {
                    newsText = xmlTextReader.ReadElementContentAsString();
                }
                if (xmlTextReader.NodeType == XmlNodeType.Element && xmlTextReader.Name == "Image")
                {
                    newsLink = xmlTextReader.ReadElementContentAsString();
                }

                if (newsCount == 1)
                {
                    txtNews1.Text = newsText;
                    btnNews1.Tag = newsLink;
                }
                else if (newsCount == 2)
                {
                    txtNews2.Text = newsText;
                    btnNews2.Tag = newsLink;
                }
                else if (newsCount == 3)
                {
                    txtNews3.Text = newsText;
                    btnNews3.Tag = newsLink;
                }
            }
            xmlTextReader.Close();
        }

        /// <summary>
        /// Each news button opens the link stored in its Tag by fillNews, and does nothing while
        /// the Tag is null or empty.
        /// </summary>
        private void btnNews1_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty((string)btnNews1.Tag))
                Process.Start(new ProcessStartInfo((string)btnNews1.Tag) { UseShellExecute = true });
        }

        private void btnNews2_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty((string)btnNews2.Tag))
                Process.Start(new ProcessStartInfo((string)btnNews2.Tag) { UseShellExecute = true });
        }

        private void btnNews3_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty((string)btnNews3.Tag))
                Process.Start(new ProcessStartInfo((string)btnNews3.Tag) { UseShellExecute = true });
        }

        #endregion
    }
}
#pragma warning restore 1591
