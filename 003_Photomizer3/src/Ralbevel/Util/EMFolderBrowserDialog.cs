#pragma warning disable WFO1000 // plain dialog options, not designer-serialized
namespace Ralbevel {
    namespace Util {
        using System;
        using System.Runtime.InteropServices;
        using System.Text;
        using Photomizer3.FolderBrowsing;

        public static class ShellApi {
            public delegate int BrowseCallbackProc(IntPtr hwnd, uint uMsg, IntPtr lParam, IntPtr lpData);

            // STRRET: a type and a union of MAX_PATH bytes (pointer, offset or ANSI string).
            [StructLayout(LayoutKind.Sequential, Size = 272)]
            public struct STRRET {
                public uint uType;
                public IntPtr pOleStr;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            public struct BROWSEINFO {
                public IntPtr hwndOwner;
                public IntPtr pidlRoot;
                public IntPtr pszDisplayName;
                public string lpszTitle;
                public uint ulFlags;
                public BrowseCallbackProc lpfn;
                public IntPtr lParam;
                public int iImage;
            }

            [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
            public static extern int StrRetToBSTR(ref STRRET pstr, IntPtr pidl, [MarshalAs(UnmanagedType.BStr)] out string pbstr);

            [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr SHBrowseForFolder(ref BROWSEINFO lpbi);

            [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
            public static extern bool SHGetPathFromIDList(IntPtr pidl, StringBuilder pszPath);

            [DllImport("shell32.dll")]
            public static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, out IntPtr ppidl);

            [DllImport("shell32.dll")]
            public static extern int SHGetMalloc(out IMalloc ppMalloc);

            [DllImport("user32.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, string lParam);

            [DllImport("user32.dll", CharSet = CharSet.Unicode)]
            public static extern bool SetWindowText(IntPtr hWnd, string lpString);

            [DllImport("user32.dll")]
            public static extern IntPtr GetDlgItem(IntPtr hDlg, int nIDDlgItem);
        }

        // The shell's folder browser (SHBrowseForFolder) with a title, a description, an edit box and a folder-only filter.
        public class EMFolderBrowserDialog : System.Windows.Forms.CommonDialog {
            private const uint BIF_RETURNONLYFSDIRS = 0x0001;
            private const uint BIF_EDITBOX = 0x0010;
            private const uint BIF_NEWDIALOGSTYLE = 0x0040;
            private const uint BIF_NONEWFOLDERBUTTON = 0x0200;
            private const uint BFFM_INITIALIZED = 1;
            private const uint BFFM_SELCHANGED = 2;
            private const uint BFFM_IUNKNOWN = 5;
            private const uint BFFM_SETSELECTIONW = 0x0400 + 103;
            private const int IDC_EDITBOX = 0x3744;
            private const int MAX_PATH = 260;

            public string Title { get; set; }
            public string Description { get; set; }
            public bool ShowNewFolderButton { get; set; }
            public bool ShowEditBox { get; set; }
            public bool ShowFullPathInEditBox { get; set; }
            public string SelectedPath { get; set; }
            public Environment.SpecialFolder RootFolder { get; set; }

            public EMFolderBrowserDialog() {
                Reset();
            }

            public override void Reset() {
                Title = string.Empty;
                Description = string.Empty;
                SelectedPath = string.Empty;
                ShowNewFolderButton = true;
                ShowEditBox = false;
                ShowFullPathInEditBox = false;
                RootFolder = Environment.SpecialFolder.Desktop;
            }

            protected override bool RunDialog(IntPtr hwndOwner) {
                IntPtr root, pidl;
                IMalloc malloc;
                ShellApi.SHGetMalloc(out malloc);
                ShellApi.SHGetSpecialFolderLocation(hwndOwner, (int)RootFolder, out root);

                ShellApi.BrowseCallbackProc callback = new ShellApi.BrowseCallbackProc(OnBrowseEvent);
                ShellApi.BROWSEINFO info = new ShellApi.BROWSEINFO();
                info.hwndOwner = hwndOwner;
                info.pidlRoot = root;
                info.pszDisplayName = Marshal.AllocHGlobal(MAX_PATH * 2);
                info.lpszTitle = Description;
                info.ulFlags = BIF_RETURNONLYFSDIRS | BIF_NEWDIALOGSTYLE | (ShowEditBox ? BIF_EDITBOX : 0) | (ShowNewFolderButton ? 0 : BIF_NONEWFOLDERBUTTON);
                info.lpfn = callback;
                try {
                    pidl = ShellApi.SHBrowseForFolder(ref info);
                    GC.KeepAlive(callback);
                    if (pidl == IntPtr.Zero)
                        return false;
                    StringBuilder path = new StringBuilder(MAX_PATH);
                    bool found = ShellApi.SHGetPathFromIDList(pidl, path);
                    malloc.Free(pidl);
                    if (!found)
                        return false;
                    SelectedPath = path.ToString();
                    return true;
                } finally {
                    Marshal.FreeHGlobal(info.pszDisplayName);
                    if (root != IntPtr.Zero)
                        malloc.Free(root);
                    Marshal.ReleaseComObject(malloc);
                }
            }

            private int OnBrowseEvent(IntPtr hwnd, uint msg, IntPtr lParam, IntPtr lpData) {
                switch (msg) {
                    case BFFM_INITIALIZED:
                        if (!string.IsNullOrEmpty(Title))
                            ShellApi.SetWindowText(hwnd, Title);
                        if (!string.IsNullOrEmpty(SelectedPath))
                            ShellApi.SendMessage(hwnd, BFFM_SETSELECTIONW, new IntPtr(1), SelectedPath);
                        break;
                    case BFFM_IUNKNOWN:
                        IFolderFilterSite site = lParam == IntPtr.Zero ? null : Marshal.GetObjectForIUnknown(lParam) as IFolderFilterSite;
                        if (site != null)
                            site.SetFilter(new FolderOnlyFilter());
                        break;
                    case BFFM_SELCHANGED:
                        StringBuilder path = new StringBuilder(MAX_PATH);
                        IntPtr edit = ShellApi.GetDlgItem(hwnd, IDC_EDITBOX);
                        if (ShowFullPathInEditBox && edit != IntPtr.Zero && ShellApi.SHGetPathFromIDList(lParam, path))
                            ShellApi.SetWindowText(edit, path.ToString());
                        break;
                }
                return 0;
            }
        }
    }
}
