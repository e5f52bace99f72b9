namespace Ralbevel.Registration.RegSys4
{
    public sealed partial class RegSys4
    {
        /// <summary>
        /// Driver search start event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        public delegate void DriverSearchStartEventHandler( object sender, RegSys4.DriverSearchStartEventArgs e);

        /// <summary>
        /// Driver search progress event handler. The driver search can be canceled while this event fires
        /// </summary>
        /// <param name="sender">Senders</param>
        public delegate void DriverSearchProgressEventHandler(object sender, RegSys4.DriverSearchProgressEventArgs e);

        /// <summary>
        /// Driver search stopped event handler
        /// </summary>
        /// <param name="sender">Sender</param>
        public delegate void DriverSearchStopEventHandler(object sender, RegSys4.DriverSearchStopEventArgs e);

        /// <summary>
        /// Driver commmunication error event handler. Fires immediatly after a driver search
        /// protocol error is detected. Can be used to evaluate a detailed error case.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        public delegate void DriverSearchErrorEventHandler(object sender, RegSys4.DriverSearchErrorEventArgs e);

        /// <summary>
        /// Deprecated. Device Info event handler. Fires many times and informs about 
        /// the currently found devices information. Use the DeviceInfoXXX event in the 
        /// RegSys OCX ActiveX
        /// </summary>
        /// <param name="sender">Sender</param>
        public delegate void DriverSearchDeviceInfoEventHandler(object sender, RegSys4.DriverSearchDeviceInfoEventArgs e);

        /// <summary>
        /// Cancel event handler. Because bCancel is passed by ref, the value the handler leaves in
        /// it is visible to the code that raised the event. When several handlers are attached,
        /// they all write the same variable in turn, so a later handler can overwrite a cancel
        /// request set by an earlier one.
        /// </summary>
        public delegate void DriverSearchCancelEventHandler(object sender, ref bool bCancel);
    }
}
