/*
 * Extension methods that copy, move and delete registry keys together with their whole subtree.
 * MoveTo copies the source into the destination, then deletes the source. Delete cannot remove a
 * key through the key itself, so it reopens the parent writable through GetParent and deletes the
 * subtree by the key's last name segment. GetParent rebuilds the parent from the key's full name,
 * mapping the hive prefix through ToBaseKey in the key's own registry view.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Ralbevel.ApplicationUtils
{
    /// <summary>
    /// Class providing additional registry functionality
    /// </summary>
    public static class EMRegistry
    {
        /// <summary>
        /// Copy a registry key and all its contents to a different location
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CopyTo(this RegistryKey src, RegistryKey dst)
        {
            string[] names = src.GetValueNames();
            for (int i = 0; i < names.Length; ++i)
            {
                string name = names[i];
                // Passing the value kind keeps each value's registry type instead of letting it be
                // inferred from the object.
                dst.SetValue(name, src.GetValue(name), src.GetValueKind(name));
            }
            names = src.GetSubKeyNames();
            for (int i = 0; i < names.Length; ++i)
            {
                string name = names[i];
                using (var key = src.OpenSubKey(name, writable: false))
                {
                    // Creates the destination subkey or opens it if it exists, then recurses so
                    // nested keys are copied depth first.
                    var nkey = dst.CreateSubKey(name);
                    key.CopyTo(nkey);
                }
            }
        }

        /// <summary>
        /// Move a registry key and all its contents to a different location
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MoveTo(this RegistryKey src, RegistryKey dst)
        {
            // The copy runs first, so the source is removed only after CopyTo returns without
            // throwing.
            src.CopyTo(dst);
            src.Delete();
        }

        /// <summary>
        /// Delete a registry key and all its contents
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Delete(this RegistryKey key)
        {
            using (var parent = key.GetParent(writable: true))
            {
                // Name is the key's full path, such as HKEY_CURRENT_USER\Software\A, so its last
                // segment is the name relative to the parent.
                var last = key.Name.Split('\\').Last();
                parent.DeleteSubKeyTree(last);
            }
        }

        /// <summary>
        /// Get a registry key's parent
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RegistryKey GetParent(this RegistryKey key) => key.GetParent(writable: false);

        /// <summary>
        /// Get a registry key's parent, specifying the writable flag
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RegistryKey GetParent(this RegistryKey key, bool writable)
        {
            // For HKEY_LOCAL_MACHINE\SOFTWARE\A\B, top becomes LOCALMACHINE, which ToBaseKey
            // matches ignoring case, and tail drops the hive and the last segment to give
            // SOFTWARE\A.
            var path = key.Name.Split('\\');
            var top = path.First().Replace("HKEY_", "").Replace("_", "");
            var tail = string.Join("\\", path.Skip(1).Reverse().Skip(1).Reverse());
            using (var baseKey = RegistryKey.OpenBaseKey(ToBaseKey(top), key.View))
            {
                // The base key is disposed on leaving the block, while the returned subkey is a
                // separate object the caller disposes, as Delete does.
                return baseKey.OpenSubKey(tail, writable);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static RegistryHive ToBaseKey(string hiveName)
        {
            if (hiveName.Equals("LocalMachine", StringComparison.OrdinalIgnoreCase))
                return RegistryHive.LocalMachine;
            if (hiveName.Equals("CurrentUser", StringComparison.OrdinalIgnoreCase))
                return RegistryHive.CurrentUser;
            if (hiveName.Equals("PerformanceData", StringComparison.OrdinalIgnoreCase))
                return RegistryHive.PerformanceData;
            if (hiveName.Equals("ClassesRoot", StringComparison.OrdinalIgnoreCase))
                return RegistryHive.ClassesRoot;
            if (hiveName.Equals("CurrentConfig", StringComparison.OrdinalIgnoreCase))
                return RegistryHive.CurrentConfig;
            if (hiveName.Equals("Users", StringComparison.OrdinalIgnoreCase))
                return RegistryHive.Users;
            // Any hive name not listed above throws NotImplementedException carrying that name.
            throw new System.NotImplementedException(hiveName);
        }
    }
}
