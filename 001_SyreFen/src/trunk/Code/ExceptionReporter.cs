using System;
using System.Diagnostics;
using System.Windows;
using Ralbevel.Network;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media;

namespace Ralbevel.Exceptions
{
    public class EMExceptionReporter
    {
        #region Methods
        
        #region Public
        public static void Init()
        {
            AppDomain.CurrentDomain.UnhandledException +=
                CurrentDomain_UnhandledException;
        }
        #endregion

        #region Event handlers
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Product product = null;
            Product parent = null;

            Exception ex = (Exception)args.ExceptionObject;

            ExceptionFileWriter.ExceptionInfo exceptionInfo = new ExceptionFileWriter.ExceptionInfo();

            // Determine the ProductSuffix:
            string exe = AppDomain.CurrentDomain.BaseDirectory + "EM.ProductSuffix.exe";

            if (!File.Exists(exe))
            {
                exceptionInfo.ProductSuffix = "XXXXXXX";
                exceptionInfo.ProductName = "Unknown";
                exceptionInfo.ProductVersion = "Unknown";
            }
            else
            {
                exceptionInfo.ProductSuffix = ProcessHelper.Run(exe, "");

                // Determine the ProductName and ProductVersion
                if (!((exceptionInfo.ProductSuffix.IndexOf("InvalidArgslErr") > -1) || ((exceptionInfo.ProductSuffix.IndexOf("DongleHelperError") > -1))))
                {
                    product = Product.AllProducts[exceptionInfo.ProductSuffix];

                    if (product == null)
                    {
                        exceptionInfo.ProductName = Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductName;
                        exceptionInfo.ProductVersion = Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductVersion;
                    }
                    else
                    {
                        exceptionInfo.ProductName = product.Name;

                        if (exceptionInfo.ProductName == "Farming")
                        {
                            parent = Product.AllProducts[exceptionInfo.ProductSuffix.Replace("FAR", "APP")];
                            if (parent != null)
                            {
                                exceptionInfo.ProductName = exceptionInfo.ProductName + " (" + parent.Name + ")";
                            }
                        }

                        product.UpdateDataset();
                        exceptionInfo.ProductVersion = product.VersionString;
                    }
                }
            }

            MissingComponentException missingComponent;

            if (ex.GetType() == typeof(MissingComponentException))
            {
                missingComponent = (MissingComponentException)ex;
                exceptionInfo.ComponentName = missingComponent.ComponentName;

                switch (missingComponent.ActionType)
                {
                    case ActionType.Download:
                        exceptionInfo.ActionType = "Download";
                        break;

                    case ActionType.Register:
                        exceptionInfo.ActionType = "Register";
                        break;
                }
            }//if
            
            string errorLogFile = @"ErrorLog_" + exceptionInfo.ProductSuffix + ".txt";
            string miniDumpFile = @"MiniDump_" + exceptionInfo.ProductSuffix + ".dmp";

            ExceptionFileWriter.WriteErrorLog(ex.InnerException, errorLogFile, ExceptionFileWriter.Option.None, exceptionInfo);
            ExceptionFileWriter.WriteErrorLog(ex, miniDumpFile, ExceptionFileWriter.Option.MiniDump | ExceptionFileWriter.Option.RecordFullMemory, exceptionInfo);

            string strMessage = (ex.InnerException == null ? ex.Message : ex.InnerException.Message);
            string strExceptionType = (ex.InnerException == null ? ex.GetType().ToString() : ex.InnerException.GetType().ToString());

            EMExceptionForm form = new EMExceptionForm();
            form.AddMessage(strMessage);
            form.AddSecondaryInfo(string.Format("{0} ({1}) \r\n(Version {2}.{3})", exceptionInfo.ProductName, exceptionInfo.ProductSuffix, System.Diagnostics.FileVersionInfo.GetVersionInfo(AppDomain.CurrentDomain.BaseDirectory + "BusinessObjects.dll").ProductMajorPart,
                System.Diagnostics.FileVersionInfo.GetVersionInfo(AppDomain.CurrentDomain.BaseDirectory + "BusinessObjects.dll").ProductMinorPart));
            form.AddExceptionType(strExceptionType);
            form.Icon = new ImageSourceConverter().ConvertFromString(
                                 "pack://application:,,,/aktaeFarming;Component/Resources/farming_hs.ico")
                             as ImageSource;

            form.emExceptionControl.SetActiveTab("loggingTab");
            form.emExceptionControl.startButton.Command = new EMExceptionCommand(exceptionInfo.ProductSuffix);

            if (product!=null)
                form.emExceptionControl.logoImageSrc = product.ErrorLogoImage;

            form.Exception = ex;
            form.ErrorLogFile = AppDomain.CurrentDomain.BaseDirectory + @"Data\ErrorLogFiles\" + errorLogFile;
            form.MiniDumpFile = AppDomain.CurrentDomain.BaseDirectory + @"Data\MiniDumpFiles\" + miniDumpFile;
            
            form.ShowDialog();

            // close the application
            Application.Current.Shutdown();
        }
        #endregion

        #region Utility methods
        public static void DeleteFile(string fileName)
        {
            while(File.Exists(fileName))
                File.Delete(fileName);
        }

        public static string GetFriendlyName()
        {
            return AppDomain.CurrentDomain.FriendlyName;
        }
        #endregion

        #endregion
    }
}
