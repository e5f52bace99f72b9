/*
 * Migrates application settings from the previous installed version once, using a boolean
 * FirstLaunch setting as the guard that is cleared and saved after the upgrade.
 */
using System.Configuration;

namespace Ralbevel.ApplicationUtils
{
    public static class EMSettings
    {
        public static void DoUpgrade(ApplicationSettingsBase settings)
        {            
            try
            {
                if ((bool)settings[PropertyNames.FirstLaunch])
                {
                    do
                    {
                        settings.Upgrade();
                        // Cleared after Upgrade so that values copied from the previous version
                        // cannot bring back true; later launches then skip the upgrade.
                        settings[PropertyNames.FirstLaunch] = false;
                    } while (false);

                    settings.Save(); 
                }          
            }
            catch (System.Configuration.SettingsPropertyNotFoundException ex)
            {
                throw ex;
            }
        }
    }

    /// <summary>
    /// Names of the settings EMSettings reads
    /// </summary>
    internal static class PropertyNames
    {
        public const string FirstLaunch = "FirstLaunch";
    }
}
