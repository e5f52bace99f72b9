namespace Ralbevel {
    namespace Util {
        using System;
        using System.Runtime.CompilerServices;
        using System.Runtime.InteropServices;

        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("9CC22886-DC8E-11d2-B1D0-00C04F8EEB3E")]
        public interface IFolderFilter
        {
            [PreserveSig]
            int ShouldShow([In, MarshalAs(UnmanagedType.Interface)] object psf, IntPtr pidlFolder, IntPtr pidlItem);

            [PreserveSig]
            int GetEnumFlags([In, MarshalAs(UnmanagedType.Interface)] object psf, IntPtr pidlFolder, IntPtr phwnd, out uint pgrfFlags);
        }

        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("C0A651F5-B48B-11d2-B5ED-006097C686F6"), ComImport]
        public interface IFolderFilterSite
        {
            [PreserveSig]
            int SetFilter([In, MarshalAs(UnmanagedType.Interface)] object punk);
        }

        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00000002-0000-0000-C000-000000000046"), ComImport]
        public interface IMalloc
        {
            [PreserveSig]
            IntPtr Alloc([In] uint cb);

            [PreserveSig]
            IntPtr Realloc([In] IntPtr pv, [In] uint cb);
            [PreserveSig]
            void Free([In] IntPtr pv);

            [PreserveSig]
            uint GetSize([In] IntPtr pv);

            [PreserveSig]
            short DidAlloc(IntPtr pv);

            [PreserveSig]
            void HeapMinimize();
        }

        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214E6-0000-0000-C000-000000000046")]
        public interface IShellFolder
        {
            [PreserveSig]
            int ParseDisplayName(IntPtr hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr), In] string pszDisplayName, ref uint pchEaten, out IntPtr ppidl, ref uint pdwAttributes);
            [PreserveSig]
            int EnumObjects(IntPtr hwnd, int grfFlags, out IntPtr ppenumIDList);
            [PreserveSig]
            int BindToObject(IntPtr pidl, IntPtr pbc, [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv);
            [PreserveSig]
            int BindToStorage(IntPtr pidl, IntPtr pbc, [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv);
            [PreserveSig]
            int CompareIDs(int lParam, IntPtr pidl1, IntPtr pidl2);
            [PreserveSig]
            int CreateViewObject(IntPtr hwndOwner, [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv);
            [PreserveSig]
            int GetAttributesOf(uint cidl, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=0), In, Out] IntPtr[] apidl, ref uint rgfInOut);
            [PreserveSig]
            int GetUIObjectOf(IntPtr hwndOwner, uint cidl, [In] IntPtr[] apidl, [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid, ref uint rgfReserved, out IntPtr ppv);
            [PreserveSig]
            int GetDisplayNameOf(IntPtr pidl, uint uFlags, out ShellApi.STRRET pName);
            [PreserveSig]
            int SetNameOf(IntPtr hwnd, IntPtr pidl, [MarshalAs(UnmanagedType.LPWStr), In] string pszName, uint uFlags, out IntPtr ppidlOut);
        }
    }
}
