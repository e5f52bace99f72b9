/*
 * Shows the user any unhandled exception and then ends the program. Init hooks a static handler to
 * the current AppDomain's UnhandledException event. The handler builds a reporter, whose
 * constructor writes the full exception to Trace and shows an error box titled with the app
 * domain's friendly name, then shuts down the WPF application.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.IO;

namespace Ralbevel.Exceptions
{
    public class EMExceptionReporter
    {
        #region Constructor
        /// <summary>
        /// Tells the user of an unhandled exception
        /// </summary>
        public EMExceptionReporter(Exception ex)
        {
            if (ex == null)
                return;

            MissingComponentException missingComponent;
            string componentName = null;

            // The test is for the exact type, so a subclass of MissingComponentException shows no
            // component name.
            if (ex.GetType() == typeof(MissingComponentException))
            {
                missingComponent = (MissingComponentException)ex;
                componentName = missingComponent.ComponentName;
            }//if

            // Only one level of inner exception is used; when it exists, both message and type
            // come from it instead of the outer exception.
            string strMessage = (ex.InnerException == null ? ex.Message : ex.InnerException.Message);
            string strExceptionType = (ex.InnerException == null ? ex.GetType().ToString() : ex.InnerException.GetType().ToString());

            Trace.WriteLine(ex.ToString(), strExceptionType);
            // For message "Not found", component "Db" and type "X.Y", the box reads "Not found", a
            // blank line, "Db", then "X.Y"; without a component the name line is left out.
            MessageBox.Show(string.Format("{0}\r\n\r\n{1}{2}", strMessage, componentName == null ? "" : componentName + "\r\n", strExceptionType),
                GetFriendlyName(), MessageBoxButton.OK, MessageBoxImage.Error);
        }
        #endregion

        #region Methods
        
        #region Public
        public static void Init()
        {
            // Each call adds one more subscription, so calling Init twice reports every exception
            // twice.
            AppDomain.CurrentDomain.UnhandledException +=
                CurrentDomain_UnhandledException;
        }
        #endregion

        #region Event handlers
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Exception ex = (Exception)args.ExceptionObject;

            new EMExceptionReporter(ex);

            // close the application
            Application.Current.Shutdown();
        }
        #endregion

        #region Utility methods
        public static void DeleteFile(string fileName)
        {
            // Checks again after each delete and stops only once the file is gone.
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
