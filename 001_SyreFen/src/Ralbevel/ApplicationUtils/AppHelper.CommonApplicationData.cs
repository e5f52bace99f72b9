using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

using Ralbevel.ApplicationUtils;

namespace Ralbevel.ApplicationUtils
{
    public partial class AppHelper
    {
        /// <summary>
        /// Path to a folder in the global data folder for all users:
        ///  - XP:   drive:\Documents and Settings\cAPPdATA P.m. All Users\Company\Product
        ///  - V6:   drive:\ProgramData\Company\Product
        /// </summary>
        public class CommonApplicationData
        {
            /// <summary>
            /// This is resolved once per process and shared by all instances.
            /// </summary>
            static readonly string commonApplicationDataRootFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string applicationFolder;
            string companyFolder;

            public CommonApplicationData(string companyFolder, string applicationFolder)
                : this(companyFolder, applicationFolder, false)
            {
            }

            /// <summary>
            /// Provides the application folder in the global data folder for all users
            /// </summary>
            /// <param name="companyFolder">Folder name of the Company</param>
            /// <param name="applicationFolder">Folder name of the Application</param>
            /// <param name="allUsers">Create folder access rights for all users</param>
            public CommonApplicationData(string companyFolder, string applicationFolder, bool allUsers)
            {
                this.applicationFolder = applicationFolder; this.companyFolder = companyFolder;
                // Constructing this object creates folders on disk. It can throw if the caller may
                // not write under the common data root.
                CommonApplicationDataFolder(allUsers);
            }


            /// <summary>
            /// Provide this folder path. Create it if not exists and allUsers change it to access by 'All Users'
            /// </summary>
            /// <param name="allUsers"></param>
            void CommonApplicationDataFolder(bool allUsers)
            {
                SecurityIdentifier si = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                DirectoryInfo di;


                //--- Check for company folder
                if (!Directory.Exists(CompanyFolderPath))
                {
                    di = Directory.CreateDirectory(CompanyFolderPath);

                    //--- Set company folder security access rights
                    DirectorySecurity ds = di.GetAccessControl();
                    // Without inheritance flags, this rule covers only the company folder itself.
                    // Other products' folders under it do not get it.
                    AccessRule ar = new FileSystemAccessRule(si, FileSystemRights.Modify, AccessControlType.Allow);
                    bool out_bool;

                    ds.ModifyAccessRule(AccessControlModification.Add, ar, out out_bool);
                    di.SetAccessControl(ds);
                }

                //--- Check for application folder
                if (!Directory.Exists(ApplicationFolderPath))
                {
                    di = Directory.CreateDirectory(ApplicationFolderPath);
                    if (allUsers == true)
                    {
                        //--- Set application folder security access rights
                        //--- allow on current and sub folders
                        DirectorySecurity ds = di.GetAccessControl();
                        // InheritOnly keeps this rule off the application folder itself. It only
                        // reaches subfolders and files created inside it later, so Users can
                        // modify the contents but not the folder.
                        AccessRule ar = new FileSystemAccessRule(si, FileSystemRights.Modify, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
                        bool out_bool;

                        ds.ModifyAccessRule(AccessControlModification.Add, ar, out out_bool);
                        di.SetAccessControl(ds);
                    }
                }
            }

            /// <summary>
            /// Path to a applications folder in the global data folder for all users
            /// </summary>
            public string ApplicationFolderPath
            {
                get
                {
                    // For example, root "C:\ProgramData", company "Acme" and application "Tool"
                    // give "C:\ProgramData\Acme\Tool". A null part throws; a rooted part replaces
                    // the earlier ones.
                    return Path.Combine(CompanyFolderPath, applicationFolder);
                }
            }

            /// <summary>
            /// Path to a company folder in the global data folder for all users
            /// </summary>
            public string CompanyFolderPath
            {
                get
                {
                    return Path.Combine(commonApplicationDataRootFolder, this.companyFolder);
                }
            }

            /// <summary>
            /// Returns Application folder path as string value
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                return ApplicationFolderPath;
            }

        }
    }
}
