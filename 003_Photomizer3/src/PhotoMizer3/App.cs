using Ralbevel;
using Ralbevel.ApplicationUtils;
using Ralbevel.Exceptions;
using Ralbevel.Localization;
using PhotoMizer3.Properties;
using PhotoMizer3.Main;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Xml;

namespace PhotoMizer3
{
    
    public class App : Application, IComponentConnector
    {
        private const string ImageSearchPattern = "*";
        private const string ImagePatternStart = @"\.(";
        private const string ImagePatternMiddle = "|";
        private const string ImagePatternEnd = ")$";

        private static readonly SingleInstance singleInstance = new SingleInstance(new Guid("00000000-0000-0000-0000-000000000000"));
        private SplashScreen splashScreen;
        private bool _contentLoaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        public static void Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(App.OnCurrentDomainUnhandledException);
            try
            {
                App app = new App();
                app.InitializeComponent();
                app.Run();
            }
            catch (Exception ex)
            {
                new EMExceptionReporter(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public App()
        {
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
            base.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(this.OnDispatcherUnhandledException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(this.OnDomainUnhandledException);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            new EMExceptionReporter(e.Exception);
            e.Handled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = e.ExceptionObject as Exception;
            if (ex == null)
            {
                return;
            }
            new EMExceptionReporter(ex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            new EMExceptionReporter(e.ExceptionObject as Exception);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            MainWindow mainWindow;
            string[] paths = Array.ConvertAll(e.Args, arg => string.IsNullOrWhiteSpace(arg) ? arg : Path.GetFullPath(arg));
            this.splashScreen = new SplashScreen("SplashScreen.png");
            this.splashScreen.Show(true, true);

            if (singleInstance.IsFirstInstance)
            {
                singleInstance.ArgumentsReceived += new EventHandler<ArgumentsReceivedEventArgs>(this.SingleInstance_ArgumentsReceived);
                singleInstance.ListenForArgumentsFromSuccessiveInstances();
            }
            else
            {
                if (e.Args.Length != 0)
                {
                    singleInstance.PassArgumentsToFirstInstance(paths);
                }
                Environment.Exit(0);
            }

            try
            {
                if (PhotoMizer3.Properties.Settings.Default.UpgradeRequired)
                {
                    PhotoMizer3.Properties.Settings.Default.Upgrade();
                    PhotoMizer3.Properties.Settings.Default.UpgradeRequired = false;
                    PhotoMizer3.Properties.Settings.Default.Save();
                }
            }
            catch (XmlException)
            {
                PhotoMizer3.Properties.Settings.Default.Reset();
            }
            catch (Exception)
            {
                PhotoMizer3.Properties.Settings.Default.Reset();
                PhotoMizer3.Properties.Settings.Default.Save();
            }

            mainWindow = new MainWindow();
            mainWindow.Loaded += new RoutedEventHandler(this.MainWindow_Loaded); 
            mainWindow.DataContext = new MainViewModel();
            Application.Current.MainWindow = mainWindow;

            try
            {
                mainWindow.Show();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
            if (e.Args.Length == 0)
            {
                return;
            }
            
            ArgumentsReceivedEventArgs argumentsReceivedEventArgs = new ArgumentsReceivedEventArgs();
            argumentsReceivedEventArgs.Args = paths;
            this.SingleInstance_ArgumentsReceived(this, argumentsReceivedEventArgs);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SingleInstance_ArgumentsReceived(object sender, ArgumentsReceivedEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(new Action(() => this.OpenArguments(e)), new object[0]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenArguments(ArgumentsReceivedEventArgs args)
        {
            if (this.MainWindow == null)
            {
                return;
            }
            MainViewModel viewModel = (MainViewModel)this.MainWindow.DataContext;
            if (viewModel == null)
            {
                return;
            }

            List<Tuple<string, string>> files = new List<Tuple<string, string>>();
            string[] paths = args.Args;
            for (int index = 0; index < paths.Length; index++)
            {
                string path = paths[index];
                if (Directory.Exists(path))
                {
                    IEnumerable<string> found = Directory.GetFiles(path, ImageSearchPattern, SearchOption.AllDirectories).Where(filePath => App.IsImageFile(viewModel, filePath)).AsEnumerable();
                    foreach (string file in found)
                    {
                        string directoryName = Path.GetDirectoryName(file);
                        string relativeDirectory = directoryName.Remove(0, Math.Min(path.Length, directoryName.Length)).TrimStart(new char[] { '\\' });
                        files.Add(Tuple.Create<string, string>(file, relativeDirectory));
                    }
                }
                else if (File.Exists(path) && App.IsImageFile(viewModel, path))
                {
                    files.Add(Tuple.Create<string, string>(path, string.Empty));
                }
            }

            viewModel.ImagesViewModel.AddImages(files.ToArray());
            this.MainWindow.WindowState = WindowState.Normal;
            this.MainWindow.Activate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsImageFile(MainViewModel viewModel, string filePath)
        {
            string filter = viewModel.ImagesViewModel.OpenFileFilterDirectory;
            return Regex.IsMatch(filePath, ImagePatternStart + filter + ImagePatternMiddle + filter.ToUpper() + ImagePatternEnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.splashScreen.Close(TimeSpan.FromSeconds(0.4));
            }
            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnStartup(StartupEventArgs e)
        {
            if (e.Args.Length != 0 && e.Args.GetValue(0).ToString() == "-welcome")
            {
                AppHelper.Instance.CallHelp(TranslationManager.Instance.CurrentLanguage, "-welcome", false);
                Application.Current.Shutdown();
                return;
            }
            AppHelper.Instance.SetTracing(SourceLevels.Error, null);
            base.OnStartup(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Application_Exit(object sender, ExitEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            this.Startup += new StartupEventHandler(this.Application_Startup);
            base.Exit += new ExitEventHandler(this.Application_Exit);
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
