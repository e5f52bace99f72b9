using System;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>
    /// Event handler signature for registration status changes, shaped like EventHandler.
    /// </summary>
    public delegate void OnRegistrationStatusChanged(object sender, EventArgs e);
}
