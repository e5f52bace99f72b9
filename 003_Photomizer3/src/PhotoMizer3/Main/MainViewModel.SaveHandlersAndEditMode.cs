/*
 * Handles the save side of the main view model. Batch conversion callbacks build a target path for
 * each image, show a progress window on the first image, and at the end close it and optionally
 * copy source file timestamps onto the converted files. Single-image saves clear the pending edit
 * toggles and set reloadAfterSave, which the thumbnail-completed handler uses to reload the image
 * data once. EditMode switches the convert type, may ask before dropping pending edits, and
 * mirrors its value into MessagingCenter and the application settings. The convertedFiles
 * dictionary and ConvertProgressViewModel are created together in OnBatchImagePrepareSave and
 * cleared together in ENBJNPEHCCDCLPDPBJOICKJCGOKBNJNHAEFL.
 */
namespace PhotoMizer3.Main
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Windows;
	using PhotoMizer3.Images;
	using PhotoMizer3;
	using PhotoMizer3.ViewModel;
	using LORRONIX.ImageProcessor2;
	using LORRONIX.ImageProcessor2.Interop;
	using System.Globalization;
	using System.IO;
	using System.Windows.Input;
	using System.Xml.Serialization;
	using Ralbevel.Localization;
	using Ralbevel.ApplicationUtils;
	using Ralbevel.Registration.RegSys4;
	using Microsoft.Win32;
	using System.Resources;
	using Photomizer3.Common;
	using Photomizer3.View;
	using ViewModels;

	internal partial class MainViewModel : NotifyPropertyChangedBase
	{
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private bool OnBatchImageConfirm(object sender, IP2ViewModel.IP2BatchType batchType, IList<ImageViewModel> images, ImageViewModel image, ImageProcessingError error, SafeDispatcher dispatcher = null)
		{
			// Returns true for every call, whatever batch type, image or error is passed in.
			return true;
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void ENBJNPEHCCDCLPDPBJOICKJCGOKBNJNHAEFL(object e, IP2ViewModel.IP2BatchType i, IList<ImageViewModel> o)
		{
			// Teardown runs only while a progress view model exists, so a repeated call after the
			// first does nothing.
			if (ConvertProgressViewModel != null)
			{
				ConvertProgressViewModel.ImageViewModels = null;
				ConvertProgressViewModel.IsVisible = false;
				ConvertProgressViewModel.Close();
				ConvertProgressViewModel = null;
				if (SettingsViewModel.KeepOriginalCreatedDate)
				{
					// Each entry maps a source image to the path of its converted file. Times are
					// read from the source and written to the target.
					foreach (KeyValuePair<ImageViewModel, string> kvp in convertedFiles)
					{
						// Failures are caught per file, so one missing or locked file does not
						// stop the timestamps being copied to the other files.
						try
						{
							DateTime created = System.IO.File.GetCreationTime(kvp.Key.File.LocalPath);
							DateTime lastWrite = System.IO.File.GetLastWriteTime(kvp.Key.File.LocalPath);
							DateTime lastAccess = System.IO.File.GetLastAccessTime(kvp.Key.File.LocalPath);
							System.IO.File.SetCreationTime(kvp.Value, created);
							System.IO.File.SetLastWriteTime(kvp.Value, lastWrite);
							System.IO.File.SetLastAccessTime(kvp.Value, lastAccess);
						}
						catch (Exception)
						{
						}
					}
				}
				// Dropped here so the next batch starts with a fresh dictionary, created alongside
				// a new progress view model.
				convertedFiles = null;
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private bool OnBatchImagePrepareSave(object sender, IList<ImageViewModel> images, ImageViewModel image, ref IFrameJob job, ref Uri targetFile, ref ImageFileFormat format)
		{
			string targetPath;
			// The first image of a batch creates the shared dictionary, the progress view model
			// and its window. Later images reuse them because the field is no longer null.
			if (ConvertProgressViewModel == null)
			{
				convertedFiles = new Dictionary<ImageViewModel, string>();
				ConvertProgressViewModel = new ConversionViewModel();
				ConvertProgressViewModel.ImageViewModels = new ObservableCollection<ImageViewModel>(images);
				ConvertProgressViewModel.Output = ImagesViewModel.TargetFileFormatString;
				ConvertProgressViewModel.Path = ImagesViewModel.SaveDir;
				ConvertProgressViewModel.IsVisible = true;
				PhotoMizer3.View.LoaderProgressWindow progressWindow = new PhotoMizer3.View.LoaderProgressWindow();
				progressWindow.DataContext = ConvertProgressViewModel;
				progressWindow.Owner = Application.Current.MainWindow;
				progressWindow.Show();
			}
			targetPath = new StringBuilder().Append(targetFile.LocalPath).Append(".").Append(ImagesViewModel.TargetFileFormatString).ToString();
			// With EXTEND_WITH the suffix is always added, then repeated until the name is free.
			// For example, with base C:\out\img, suffix "_x" and format jpg, the loop checks
			// img_x.jpg; if that exists it checks img_x_x.jpg, and so on.
			if (SettingsViewModel.ExtendFilenames == PhotoMizer3.ViewModel.SettingsViewModel.TYPE_EXTEND_FILENAMES.EXTEND_WITH)
			{
				string suffix = SettingsViewModel.ExtendFilenameString;
				// A null or empty suffix leaves the plain path from above unchanged.
				if (suffix != null && suffix.Length > 0)
				{
					for (; System.IO.File.Exists(new StringBuilder().Append(targetFile.LocalPath).Append(suffix).Append(".").Append(ImagesViewModel.TargetFileFormatString).ToString()); suffix += SettingsViewModel.ExtendFilenameString)
					{
					}
					targetPath = new StringBuilder().Append(targetFile.LocalPath).Append(suffix).Append(".").Append(ImagesViewModel.TargetFileFormatString).ToString();
				}
			}
			else
			{
				targetPath = new StringBuilder().Append(targetFile.LocalPath).Append(".").Append(ImagesViewModel.TargetFileFormatString).ToString();
				// Only AUTO_NUMERIC, and only when the plain name already exists, hands the path
				// to EMPath.GetUniqueFilePath. Any other mode keeps the plain name.
				if (System.IO.File.Exists(targetPath) && SettingsViewModel.ExtendFilenames == PhotoMizer3.ViewModel.SettingsViewModel.TYPE_EXTEND_FILENAMES.AUTO_NUMERIC)
				{
					targetPath = EMPath.GetUniqueFilePath(targetPath);
				}
			}
			// targetFile is a ref parameter, so the caller receives the rewritten path, including
			// its extension.
			targetFile = new Uri(targetPath);
			return true;
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void IOEELFNMEHNMJOMKCHNCIAMMIBNGHNHMILDI(object e, ImageViewModel i, string o)
		{
			PhotoMizer3.ViewModel.SettingsViewModel settings = SettingsViewModel;
			// checked makes an overflowing counter throw an OverflowException instead of wrapping
			// to a negative value.
			settings.CountExecutedPhotoJobs = checked(settings.CountExecutedPhotoJobs + 1);
			// An empty property name is the WPF convention for telling bindings that every
			// property may have changed.
			OnPropertyChanged(string.Empty);
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void PBMHLOECAEDKGANAKLONEBMCECPEIKCIKFIN(object e, ImageViewModel i, float o)
		{
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void GIMCNEIOPJODGGPPLNGJFADEIANHPAMGIFFC(object e, ImageViewModel i, string o)
		{
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void OnImageSaved(object sender, ImageViewModel image, string path)
		{
			// Clears every edit toggle and the red-eye marks so that the reloaded image does not
			// show the already-saved edits again.
			ConvertJobViewModel.Sharpening = false;
			ModulesViewModel.SharpenView = false;
			ConvertJobViewModel.OutputSharpening = false;
			ConvertJobViewModel.ColorProfile = false;
			ModulesViewModel.RedEyeView = false;
			ConvertJobViewModel.Rotation = false;
			ConvertJobViewModel.RedEyesValues.Clear();
			ConvertJobViewModel.RedEyes = false;
			// Read and reset by OnThumbnailLoadCompleted, so the reload happens once, after the
			// new thumbnail has loaded.
			reloadAfterSave = true;
			ImagesViewModel.Save(image);
			PhotoMizer3.MainWindow mainWindow = (PhotoMizer3.MainWindow)Application.Current.MainWindow;
			mainWindow.ConvertView.ResetZoomScale(true, false);
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void OnThumbnailLoadCompleted(object sender, ImageViewModel image, string path)
		{
			ConvertViewModel.RenderPreview(false);
			PhotoMizer3.MainWindow mainWindow = (PhotoMizer3.MainWindow)Application.Current.MainWindow;
			// Only a load that follows a save reloads the image data and resets the zoom. Ordinary
			// thumbnail loads just render the preview.
			if (reloadAfterSave)
			{
				ConvertViewModel.ReloadImageData();
				mainWindow.ConvertView.ResetZoomScale(true, false);
				reloadAfterSave = false;
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void OnThumbnailLoadProgress(object sender, ImageViewModel image, float progress)
		{
			ConvertViewModel.RenderPreview(true);
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void CKNOJFIGEIHHMEOENJEAFPHMCIGCPIMPCGJA(object e, ImageViewModel i, string o)
		{
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void MAOCIIPHDMLPHKPAOGFMMLHELEDCCCLBAOIG(object e, ImageViewModel i, string o)
		{
			ConvertJobViewModel.Reverse();
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void NNIJIKOOKFOIKDKEGFICIKNOGNNKLBEAIKHB(object e, ImageViewModel i, float o)
		{
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void MBOPNBMMGNHNCKJJKCPIKHFEOLJBHLPNBHPC(object e, ImageViewModel i, string o)
		{
		}
		public ObservableCollection<CultureInfo> Languages
		{
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get
			{
				// Builds a new collection on each get. Changes made to the returned list do not
				// reach TranslationManager.
				return new ObservableCollection<CultureInfo>((IEnumerable<CultureInfo>)TranslationManager.Instance.Languages);
			}
		}
		public static MainViewModel MainVM
		{
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get
			{
				// Returns null while mainVM is unset, and throws InvalidCastException if it holds
				// another type.
				return (MainViewModel)mainVM;
			}
		}
		public bool EditMode
		{
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get
			{
				return editMode;
			}
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			set
			{
				// The field is set before anything else. There is no equality check, so setting
				// false again repeats the pending-edit check.
				editMode = value;
				if (editMode)
				{
					SelectedConvertType = IP2ViewModel.IP2ConvertType.IMAGE;
				}
				else
				{
					SelectedConvertType = 0;
					// Only red-eye marks, sharpening or output sharpening trigger the prompt.
					// Rotation and the color profile are reset below, but they do not trigger it.
					if (ConvertJobViewModel.RedEyesValues.Count() > 0 || ConvertJobViewModel.Sharpening || ConvertJobViewModel.OutputSharpening)
					{
						ExitEditModeMessageClosure closure = new MainViewModel.ExitEditModeMessageClosure();
						closure.messageWindow = new PhotoMizer3.View.MessageWindow(TranslationManager.Instance["EditMode_ExitWarningMsg"].ToString(), MessageBoxButton.YesNo, MessageBoxImage.None);
						closure.messageWindow.Owner = Application.Current.MainWindow;
						closure.messageWindow.Closed += new EventHandler(closure.OnMessageWindowClosed);
						bool? result = closure.messageWindow.ShowDialog();
						// ShowDialog returns a nullable bool. Only an explicit true switches to
						// PROFILE; false or null keeps the 0 set above.
						if (result.HasValue && result.Value)
						{
							SelectedConvertType = IP2ViewModel.IP2ConvertType.PROFILE;
						}
						// Pending edits are discarded whatever the answer was, and the image data
						// is reloaded without them.
						ConvertJobViewModel.Sharpening = false;
						ConvertJobViewModel.RedEyesValues.Clear();
						ConvertJobViewModel.Rotation = false;
						ConvertJobViewModel.OutputSharpening = false;
						ConvertJobViewModel.ColorProfile = false;
						ConvertViewModel.ReloadImageData();
					}
				}
				// Both the messaging center and the stored setting receive the requested value,
				// whichever branch ran.
				MessagingCenter.Instance.EditMode = value;
				PhotoMizer3.Properties.Settings.Default.SettingsEditMode = value;
				OnPropertyChanged("EditModeString");
				OnPropertyChanged("EditMode");
			}
		}
		public string ProductLogoResourcePath
		{
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get
			{
				return (string)productLogoResourcePath;
			}
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			set
			{
				productLogoResourcePath = value;
				OnPropertyChanged("ProductLogoResourcePath");
			}
		}
		public string Copyright
		{
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get
			{
				return AppHelper.Instance.ProductCopyright;
			}
		}
		public string EditModeString
		{
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get
			{
				if (editMode)
				{
					// Joins a translated label, a tab, an opening parenthesis and a hint. The
					// mouse hint is used while edit mode is on, the touch hint otherwise.
					return string.Concat(TranslationManager.Instance["_JFNOEAKIIGLOJHBNFEKIIPMMOJJHFEOBBLPO"], "\t(", TranslationManager.Instance["EditMode_MouseHintText"].ToString());
				}
				return string.Concat(TranslationManager.Instance["_JFNOEAKIIGLOJHBNFEKIIPMMOJJHFEOBBLPO"], "\t(", TranslationManager.Instance["EditMode_TouchHintText"].ToString());
			}
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			set
			{
				// The assigned value is ignored. Any assignment only makes bindings read the
				// getter again.
				OnPropertyChanged("EditModeString");
			}
		}
		public SelectProfileViewModel ProfileEditorViewModel
		{
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get
			{
				return (SelectProfileViewModel)profileEditorViewModel;
			}
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			set
			{
				profileEditorViewModel = value;
				OnPropertyChanged("ProfileEditorViewModel");
			}
		}
	}
}
