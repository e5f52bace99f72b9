/*
 * Fetches a notifier URL from one of two registration back ends on a background worker and shows
 * it in a web message window, one request at a time. Callers set the model through Initialize,
 * then call a Request method, and the model picks both the NotifierType enum and the back end
 * used. A request starts the worker if it is idle, or else waits in a queue that drops repeats.
 * OnDoWork reads the URL, and OnRunWorkerCompleted shows it if it passes a prefix check, then
 * starts the next queued request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

using Ralbevel.ApplicationUtils;
using Ralbevel.Registration;
using RegSys = Ralbevel.Registration.RegSys;
using RegSys4 = Ralbevel.Registration.RegSys4;
using SyreFen.Messages;


namespace SyreFen.Notifiers
{
    class NotifierService
    {
        /// <summary>
        /// Only EMRegSysModelVersion4 selects the RegSys4 enum and back end. Every other value
        /// selects the RegSys path, both in the Request helpers and in OnDoWork.
        /// </summary>
        public EMREGSYSMODEL RegSysModel;
        private int applicationId;
        private int applicationVersion;
        private BackgroundWorker worker;
        /// <summary>
        /// Holds boxed NotifierType values that wait while the worker is busy. OnRunWorkerCompleted
        /// takes one entry after each finished run.
        /// </summary>
        private Queue pendingRequests;
        /// <summary>
        /// Set by the static constructor because the instance constructor is private. It is typed
        /// as object, so callers must cast it.
        /// </summary>
        public static readonly object Instance;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private NotifierService()
        {
            this.worker = new BackgroundWorker();
            this.pendingRequests = new Queue();
            this.worker.DoWork += this.OnDoWork;
            this.worker.RunWorkerCompleted += this.OnRunWorkerCompleted;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Initialize(int applicationId, int applicationVersion, EMREGSYSMODEL model)
        {
            this.RegSysModel = model;
            this.applicationId = applicationId;
            this.applicationVersion = applicationVersion;
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RequestServiceNotifier()
        {
            if (this.RegSysModel != EMREGSYSMODEL.EMRegSysModelVersion4)
                this.RequestNotifier(RegSys.RegSys.NotifierType.SERVICE);
            else
                this.RequestNotifier(RegSys4.RegSys4.NotifierType.SERVICE);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RequestUpgradeNotifier()
        {
            if (this.RegSysModel != EMREGSYSMODEL.EMRegSysModelVersion4)
                this.RequestNotifier(RegSys.RegSys.NotifierType.UPGRADE);
            else
                this.RequestNotifier(RegSys4.RegSys4.NotifierType.UPGRADE);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RequestPluginNotifier()
        {
            if (this.RegSysModel != EMREGSYSMODEL.EMRegSysModelVersion4)
                this.RequestNotifier(RegSys.RegSys.NotifierType.PLUGIN);
            else
                this.RequestNotifier(RegSys4.RegSys4.NotifierType.PLUGIN);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RequestNotifier(RegSys.RegSys.NotifierType type)
        {
            // Only one run can be active at a time. Contains compares boxed values, so asking
            // twice for SERVICE while busy queues it once. A RegSys value and a RegSys4 value of
            // the same name are not equal, so both are kept.
            if (!this.worker.IsBusy)
                this.worker.RunWorkerAsync(type);
            else if (!this.pendingRequests.Contains(type))
                this.pendingRequests.Enqueue(type);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RequestNotifier(RegSys4.RegSys4.NotifierType type)
        {
            if (!this.worker.IsBusy)
                this.worker.RunWorkerAsync(type);
            else if (!this.pendingRequests.Contains(type))
                this.pendingRequests.Enqueue(type);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDoWork(object sender,
            DoWorkEventArgs e)
        {
            // Runs on the worker thread. e.Argument is cast to the enum of the current model, so
            // it must have come from the overload that matches RegSysModel.
            if (this.RegSysModel
                == EMREGSYSMODEL.EMRegSysModelVersion4) {
                try {
                    // There is no default case, so a value outside the three cases leaves e.Result
                    // null and nothing is shown.
                    switch ((RegSys4.RegSys4.NotifierType)e.Argument) {
                        case RegSys4.RegSys4.NotifierType.SERVICE:
                            e.Result = RegSys4.RegSys4.Instance.GetServiceNotifier();
                            break;
                        case RegSys4.RegSys4.NotifierType.UPGRADE:
                            e.Result = RegSys4.RegSys4.Instance.GetUpgradeNotifier();
                            break;
                        case RegSys4.RegSys4.NotifierType.PLUGIN:
                            e.Result = RegSys4.RegSys4.Instance.GetPluginNotifier();
                            break;
                    }
                } catch (RegSys4.RegSys4Exception exception) {
                    Trace.WriteLine(exception.Message);
                    e.Result = "";
                }
            } else {
                try {
                    switch ((RegSys.RegSys.NotifierType)e.Argument) {
                        case RegSys.RegSys.NotifierType.SERVICE:
                            e.Result = RegSys.RegSys.Instance.ServiceNotifierUrl;
                            break;
                        case RegSys.RegSys.NotifierType.UPGRADE:
                            e.Result = RegSys.RegSys.Instance.UpgradeNotifierUrl;
                            break;
                        case RegSys.RegSys.NotifierType.PLUGIN:
                            e.Result = RegSys.RegSys.Instance.PluginNotifierUrl;
                            break;
                    }
                } catch (Exception exception) {
                    Trace.WriteLine(exception.Message);
                    e.Result = "";
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRunWorkerCompleted(object sender,
            RunWorkerCompletedEventArgs e)
        {
            string url = default(string);
            if (e == null)
                return;
            // e.Result is read only when there is no error, because reading it after a failed run
            // throws. A result that is not a string also leaves url null.
            if (e.Error != null)
                Trace.WriteLine(e.Error.Message);
            else
                url = e.Result as string;
            if (!string.IsNullOrEmpty(url)) {
                // Only a URL that starts with one of these two fixed prefixes opens a window. Any
                // other non-empty URL is only traced, with text from the string table.
                if (url.StartsWith("hkp://")
                    || url.StartsWith("10.1.48.101:11371 10.1.48.102:11371 10.1.48.103:11371 10.1.48.104:11371 10.1.48.105:11371 ")) {
                    WebMessageWindow notifier = new WebMessageWindow();
                    notifier.ShowMessage(url);
                } else {
                    Trace.WriteLine(string.Format(GetString(10880), new object[0]), GetString(10920));
                }
            }
            // Starts the oldest queued request, so queued requests run one after another without
            // the caller doing anything more.
            if (this.pendingRequests.Count > 0)
                this.worker.RunWorkerAsync(this.pendingRequests.Dequeue());
        }
        private static string GetString(int id)
        {
            return Photomizer3.Resources.StringTable
                .Get(id);
        }
        /// <summary>
        /// Runs once before the type is first used and creates the only instance.
        /// </summary>
        static NotifierService() {
            NotifierService.
                Instance =
                new NotifierService();
        }
    }
}
