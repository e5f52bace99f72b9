/*
 * Static adapters that each take untyped object arguments, cast them to one concrete type and
 * forward to a single member of that type, such as a file or folder dialog, an ImageViewModel, a
 * path or string routine, a settings object or a delegate. A wrong argument type throws
 * InvalidCastException at the cast, and a null argument usually fails when the member is reached.
 * The exceptions are the delegate invokers, which use ?. so a null handler does nothing, and the
 * Delegate.Combine and Remove wrappers, which accept null. The nested delegate types give the
 * signatures of the batch, save and path callbacks.
 */
namespace PhotoMizer3.Images
{
    using LORRONIX.ImageProcessor2;
    using LORRONIX.ImageProcessor2.Interop;
    using global::Microsoft.Win32;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;

    internal partial class ImagesViewModel : Photomizer3.Common.NotifyPropertyChangedBase
    {
        /// <summary>
        /// The dispatcher parameter defaults to null, so callers may omit it. When several handlers
        /// are combined, the caller sees only the last handler's bool.
        /// </summary>
        public delegate bool BatchErrorHandler(object sender, IP2ViewModel.IP2BatchType batchType, IList<ImageViewModel> imagesViewModel, ImageViewModel imageViewModel, ImageProcessingError error, SafeDispatcher dispatcher = null);

        public delegate void ImagePathHandler(object sender, ImageViewModel imageViewModel, string path);

        public delegate void ImagesHandler(object sender, IList<ImageViewModel> imagesViewModel);

        /// <summary>
        /// The job, destination and format are passed by ref, so a handler can replace them. In a
        /// combined delegate, each later handler sees the values left by the ones before it.
        /// </summary>
        public delegate bool PrepareSaveHandler(object sender, IList<ImageViewModel> imagesViewModel, ImageViewModel imageViewModel, ref IFrameJob SuggestedJob, ref Uri DestinationPath, ref ImageFileFormat DestinationImageFormat);

        public delegate void ImageSavedHandler(object sender, IP2ViewModel.IP2BatchType batchType, IList<ImageViewModel> imagesViewModel, ImageViewModel imageViewModel, Uri targetPath);

        public delegate void BatchCompletedHandler(object sender, IP2ViewModel.IP2BatchType batchType, IList<ImageViewModel> imagesViewModel);

        public delegate void PathHandler(object sender, string path);

        /// <summary>
        /// Directory.CreateDirectory does not fail when the folder already exists, and it returns a
        /// DirectoryInfo, boxed here as object.
        /// </summary>
        internal static object CreateDirectory(object e)
        {
            return Directory.CreateDirectory((string)e);
        }

        internal static void SetInitialDirectory(object e, object i)
        {
            ((FileDialog)e).InitialDirectory = (string)i;
        }

        /// <summary>
        /// For "C:\in\a.jpg" this yields "C:\in". For a root such as "C:\" it yields null.
        /// </summary>
        internal static object GetDirectoryName(object e)
        {
            return Path.GetDirectoryName((string)e);
        }

        /// <summary>
        /// The result keeps the dot, so "a.jpg" gives ".jpg". A name with no extension gives an
        /// empty string.
        /// </summary>
        internal static object GetExtension(object e)
        {
            return Path.GetExtension((string)e);
        }

        internal static void SetDefaultExt(object e, object i)
        {
            ((FileDialog)e).DefaultExt = (string)i;
        }

        /// <summary>
        /// FileDialog.FilterIndex is one-based, so 1 selects the first filter pair.
        /// </summary>
        internal static void SetFilterIndex(object e, int i)
        {
            ((FileDialog)e).FilterIndex = i;
        }

        internal static void SetFilter(object e, object i)
        {
            ((FileDialog)e).Filter = (string)i;
        }

        internal static object GetImageFileNameWithoutExtension(object e)
        {
            return ((ImageViewModel)e).FileNameWithoutExtension;
        }

        internal static void SetDialogFileName(object e, object i)
        {
            ((FileDialog)e).FileName = (string)i;
        }

        internal static object GetDialogFileName(object e)
        {
            return ((FileDialog)e).FileName;
        }

        internal static bool IsImageChecked(object e)
        {
            return ((ImageViewModel)e).IsChecked;
        }

        /// <summary>
        /// Takes a non-generic IEnumerator, so any enumerator can be stepped. It returns false once
        /// the sequence is exhausted.
        /// </summary>
        internal static bool MoveNext(object e)
        {
            return ((IEnumerator)e).MoveNext();
        }

        internal static void Dispose(object e)
        {
            ((IDisposable)e).Dispose();
        }

        /// <summary>
        /// The cast needs Collection&lt;ImageViewModel&gt; or a subclass such as
        /// ObservableCollection. GetImageCount below accepts any ICollection&lt;ImageViewModel&gt;.
        /// </summary>
        internal static int GetCollectionCount(object e)
        {
            return ((Collection<ImageViewModel>)e).Count;
        }

        /// <summary>
        /// Returns the shared Settings.Default instance, which GetKeepOutputSubdirectories then
        /// reads.
        /// </summary>
        internal static object GetSettings()
        {
            return PhotoMizer3.Properties.Settings.Default;
        }

        internal static bool GetKeepOutputSubdirectories(object e)
        {
            return ((PhotoMizer3.Properties.Settings)e).SettingsKeepOutputSubdirectorys;
        }

        internal static void SetFolderDialogTitle(object e, object i)
        {
            ((Ralbevel.Util.EMFolderBrowserDialog)e).Title = (string)i;
        }

        internal static void SetFolderDialogDescription(object e, object i)
        {
            ((Ralbevel.Util.EMFolderBrowserDialog)e).Description = (string)i;
        }

        internal static void SetShowNewFolderButton(object e, bool value)
        {
            ((Ralbevel.Util.EMFolderBrowserDialog)e).ShowNewFolderButton = value;
        }

        internal static void SetShowEditBox(object e, bool value)
        {
            ((Ralbevel.Util.EMFolderBrowserDialog)e).ShowEditBox = value;
        }

        internal static void SetSelectedPath(object e, object i)
        {
            ((Ralbevel.Util.EMFolderBrowserDialog)e).SelectedPath = (string)i;
        }

        internal static void SetShowFullPathInEditBox(object e, bool value)
        {
            ((Ralbevel.Util.EMFolderBrowserDialog)e).ShowFullPathInEditBox = value;
        }

        internal static void SetRootFolder(object e, System.Environment.SpecialFolder value)
        {
            ((Ralbevel.Util.EMFolderBrowserDialog)e).RootFolder = value;
        }

        /// <summary>
        /// Unlike the FileDialog helpers, which use Microsoft.Win32 types, this cast needs a
        /// Windows Forms CommonDialog. The result is therefore a Windows Forms DialogResult.
        /// </summary>
        internal static System.Windows.Forms.DialogResult ShowDialog(object e)
        {
            return ((System.Windows.Forms.CommonDialog)e).ShowDialog();
        }

        internal static object GetSelectedPath(object e)
        {
            return ((Ralbevel.Util.EMFolderBrowserDialog)e).SelectedPath;
        }

        /// <summary>
        /// The search pattern is matched against file names. SearchOption.AllDirectories includes
        /// every subfolder, while TopDirectoryOnly stays in the given folder.
        /// </summary>
        internal static object GetFiles(object e, object i, SearchOption o)
        {
            return Directory.GetFiles((string)e, (string)i, o);
        }

        internal static int GetLength(object e)
        {
            return ((string)e).Length;
        }

        /// <summary>
        /// Removes o characters starting at index i, so "abcdef" with 1 and 2 gives "adef".
        /// Out-of-range values throw ArgumentOutOfRangeException.
        /// </summary>
        internal static object RemoveChars(object e, int i, int o)
        {
            return ((string)e).Remove(i, o);
        }

        /// <summary>
        /// The argument must be a char[]. A null or empty array trims leading whitespace instead.
        /// </summary>
        internal static object TrimStart(object e, object i)
        {
            return ((string)e).TrimStart((char[])i);
        }

        internal static void SetImageFile(object e, object i)
        {
            ((ImageViewModel)e).File = (Uri)i;
        }

        internal static object GetPathFileName(object e)
        {
            return Path.GetFileName((string)e);
        }

        internal static void SetImageFileName(object e, object i)
        {
            ((ImageViewModel)e).FileName = (string)i;
        }

        internal static object GetPathFileNameWithoutExtension(object e)
        {
            return Path.GetFileNameWithoutExtension((string)e);
        }

        internal static void SetImageFileNameWithoutExtension(object e, object i)
        {
            ((ImageViewModel)e).FileNameWithoutExtension = (string)i;
        }

        internal static void SetImageFileFormat(object e, ImageFileFormat i)
        {
            ((ImageViewModel)e).FileFormat = i;
        }

        internal static void SetRelativeFolderPath(object e, object i)
        {
            ((ImageViewModel)e).RelativeFolderPath = (string)i;
        }

        internal static void SetCheckFileExists(object e, bool i)
        {
            ((FileDialog)e).CheckFileExists = i;
        }

        /// <summary>
        /// Multiselect exists only on OpenFileDialog, so passing a SaveFileDialog fails at the
        /// cast.
        /// </summary>
        internal static void SetMultiselect(object e, bool i)
        {
            ((OpenFileDialog)e).Multiselect = i;
        }

        /// <summary>
        /// Returns every selected path as a string[]. FileName alone holds only the first.
        /// </summary>
        internal static object GetDialogFileNames(object e)
        {
            return ((FileDialog)e).FileNames;
        }

        internal static int GetImageCount(object e)
        {
            return ((ICollection<ImageViewModel>)e).Count;
        }

        internal static int GetFilterIndex(object e)
        {
            return ((FileDialog)e).FilterIndex;
        }

        internal static void SignalCancelation(object e)
        {
            ((CancelableOperation)e).SignalCancelation();
        }

        internal static object CreateStorageManager(object e)
        {
            return ((HDX4ImageProcessor)e).CreateStorageManager();
        }

        internal static object CreateImageSerializer(object e)
        {
            return ((HDX4ImageProcessor)e).CreateImageSerializer();
        }

        internal static ImageFileFormat GetFormatFromPath(object e)
        {
            return WPFInterop.GetFormatFromPath((string)e);
        }

        internal static object GetImageFrame(object e)
        {
            return ((ImageViewModel)e).Frame;
        }

        /// <summary>
        /// Delegate.Combine returns the other argument when one is null, so it works on an empty
        /// handler field. The result must be cast back to the handler type.
        /// </summary>
        internal static object CombineDelegates(object e, object i)
        {
            return Delegate.Combine((Delegate)e, (Delegate)i);
        }

        /// <summary>
        /// Removes the last matching occurrence of the second delegate. The result is null when
        /// nothing is left, and unchanged when there is no match.
        /// </summary>
        internal static object RemoveDelegate(object e, object i)
        {
            return Delegate.Remove((Delegate)e, (Delegate)i);
        }

        /// <summary>
        /// No null check is made here, unlike the path and progress invokers, so a missing
        /// ShowMessageHandler throws.
        /// </summary>
        internal static MessageBoxResult InvokeMessageBox(object e, object i, object o, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            return ((ShowMessageHandler)e).Invoke(i, (string)o, button, icon, defaultResult, options);
        }

        /// <summary>
        /// With no subscribers the handler is null and the call is skipped.
        /// </summary>
        internal static void InvokePathHandler(object e, object i, object o)
        {
            ((PathHandler)e)?.Invoke(i, (string)o);
        }

        internal static bool GetResizeTechnicalIsEnabled(object e)
        {
            return ((ConvertJobViewModel)e).ResizeTechnicalIsEnabled;
        }

        internal static void SetResizeTechnicalIsEnabled(object e, bool i)
        {
            ((ConvertJobViewModel)e).ResizeTechnicalIsEnabled = i;
        }

        /// <summary>
        /// Casts to ImageStartedHandler, while InvokeImageProgress below casts to
        /// ImageProgressHandler. Both pass the same sender, image and progress value.
        /// </summary>
        internal static void InvokeProgress(object e, object i, object o, float progress)
        {
            ((ImageStartedHandler)e)?.Invoke(i, (ImageViewModel)o, progress);
        }

        internal static void InvokeImageProgress(object e, object i, object o, float progress)
        {
            ((ImageProgressHandler)e)?.Invoke(i, (ImageViewModel)o, progress);
        }

        /// <summary>
        /// ToUpper() follows the current culture's casing rules.
        /// </summary>
        internal static object ToUpper(object e)
        {
            return ((string)e).ToUpper();
        }

        /// <summary>
        /// A null element in the array is treated as empty, but a null array throws
        /// ArgumentNullException.
        /// </summary>
        internal static object Concat(object e)
        {
            return string.Concat((string[])e);
        }

        /// <summary>
        /// The second argument is the regular expression pattern. An invalid pattern throws
        /// ArgumentException, and a null input or pattern throws ArgumentNullException.
        /// </summary>
        internal static bool IsMatch(object e, object i)
        {
            return Regex.IsMatch((string)e, (string)i);
        }
    }
}
