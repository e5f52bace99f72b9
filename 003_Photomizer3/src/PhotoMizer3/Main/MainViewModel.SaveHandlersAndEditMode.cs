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
		private bool OnBatchImageConfirm(object e, IP2ViewModel.IP2BatchType i, IList<ImageViewModel> o, ImageViewModel s, ImageProcessingError x, SafeDispatcher y = null)
		{
			return true;
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void ENBJNPEHCCDCLPDPBJOICKJCGOKBNJNHAEFL(object e, IP2ViewModel.IP2BatchType i, IList<ImageViewModel> o)
		{
			if (ConvertProgressViewModel != null)
			{
				ConvertProgressViewModel.ImageViewModels = null;
				ConvertProgressViewModel.IsVisible = false;
				ConvertProgressViewModel.Close();
				ConvertProgressViewModel = null;
				if (SettingsViewModel.KeepOriginalCreatedDate)
				{
					foreach (KeyValuePair<ImageViewModel, string> y in convertedFiles)
					{
						try
						{
							DateTime @as = System.IO.File.GetCreationTime(y.Key.File.LocalPath);
							DateTime by = System.IO.File.GetLastWriteTime(y.Key.File.LocalPath);
							DateTime cb = System.IO.File.GetLastAccessTime(y.Key.File.LocalPath);
							System.IO.File.SetCreationTime(y.Value, @as);
							System.IO.File.SetLastWriteTime(y.Value, by);
							System.IO.File.SetLastAccessTime(y.Value, cb);
						}
						catch (Exception)
						{
						}
					}
				}
				convertedFiles = null;
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private bool OnBatchImagePrepareSave(object e, IList<ImageViewModel> i, ImageViewModel o, ref IFrameJob s, ref Uri x, ref ImageFileFormat y)
		{
			string @as;
			if (ConvertProgressViewModel == null)
			{
				convertedFiles = new Dictionary<ImageViewModel, string>();
				ConvertProgressViewModel = new ConversionViewModel();
				ConvertProgressViewModel.ImageViewModels = new ObservableCollection<ImageViewModel>(i);
				ConvertProgressViewModel.Output = ImagesViewModel.TargetFileFormatString;
				ConvertProgressViewModel.Path = ImagesViewModel.SaveDir;
				ConvertProgressViewModel.IsVisible = true;
				PhotoMizer3.View.LoaderProgressWindow by = new PhotoMizer3.View.LoaderProgressWindow();
				by.DataContext = ConvertProgressViewModel;
				by.Owner = Application.Current.MainWindow;
				by.Show();
			}
			@as = new StringBuilder().Append(x.LocalPath).Append(".").Append(ImagesViewModel.TargetFileFormatString).ToString();
			if (SettingsViewModel.ExtendFilenames == PhotoMizer3.ViewModel.SettingsViewModel.TYPE_EXTEND_FILENAMES.EXTEND_WITH)
			{
				string cb = SettingsViewModel.ExtendFilenameString;
				if (cb != null && cb.Length > 0)
				{
					for (; System.IO.File.Exists(new StringBuilder().Append(x.LocalPath).Append(cb).Append(".").Append(ImagesViewModel.TargetFileFormatString).ToString()); cb += SettingsViewModel.ExtendFilenameString)
					{
					}
					@as = new StringBuilder().Append(x.LocalPath).Append(cb).Append(".").Append(ImagesViewModel.TargetFileFormatString).ToString();
				}
			}
			else
			{
				@as = new StringBuilder().Append(x.LocalPath).Append(".").Append(ImagesViewModel.TargetFileFormatString).ToString();
				if (System.IO.File.Exists(@as) && SettingsViewModel.ExtendFilenames == PhotoMizer3.ViewModel.SettingsViewModel.TYPE_EXTEND_FILENAMES.AUTO_NUMERIC)
				{
					@as = EMPath.GetUniqueFilePath(@as);
				}
			}
			x = new Uri(@as);
			return true;
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void IOEELFNMEHNMJOMKCHNCIAMMIBNGHNHMILDI(object e, ImageViewModel i, string o)
		{
			PhotoMizer3.ViewModel.SettingsViewModel y = SettingsViewModel;
			y.CountExecutedPhotoJobs = checked(y.CountExecutedPhotoJobs + 1);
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
		private void OnImageSaved(object e, ImageViewModel i, string o)
		{
			ConvertJobViewModel.Sharpening = false;
			ModulesViewModel.SharpenView = false;
			ConvertJobViewModel.OutputSharpening = false;
			ConvertJobViewModel.ColorProfile = false;
			ModulesViewModel.RedEyeView = false;
			ConvertJobViewModel.Rotation = false;
			ConvertJobViewModel.RedEyesValues.Clear();
			ConvertJobViewModel.RedEyes = false;
			reloadAfterSave = true;
			ImagesViewModel.Save(i);
			PhotoMizer3.MainWindow s = (PhotoMizer3.MainWindow)Application.Current.MainWindow;
			s.ConvertView.ResetZoomScale(true, false);
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void OnThumbnailLoadCompleted(object e, ImageViewModel i, string o)
		{
			ConvertViewModel.RenderPreview(false);
			PhotoMizer3.MainWindow s = (PhotoMizer3.MainWindow)Application.Current.MainWindow;
			if (reloadAfterSave)
			{
				ConvertViewModel.ReloadImageData();
				s.ConvertView.ResetZoomScale(true, false);
				reloadAfterSave = false;
			}
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		private void OnThumbnailLoadProgress(object e, ImageViewModel i, float o)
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
				return new ObservableCollection<CultureInfo>((IEnumerable<CultureInfo>)TranslationManager.Instance.Languages);
			}
		}
		public static MainViewModel MainVM
		{
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get
			{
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
				editMode = value;
				if (editMode)
				{
					SelectedConvertType = IP2ViewModel.IP2ConvertType.IMAGE;
				}
				else
				{
					SelectedConvertType = 0;
					if (ConvertJobViewModel.RedEyesValues.Count() > 0 || ConvertJobViewModel.Sharpening || ConvertJobViewModel.OutputSharpening)
					{
						ExitEditModeMessageClosure closure = new MainViewModel.ExitEditModeMessageClosure();
						closure.messageWindow = new PhotoMizer3.View.MessageWindow(TranslationManager.Instance["EditMode_ExitWarningMsg"].ToString(), MessageBoxButton.YesNo, MessageBoxImage.None);
						closure.messageWindow.Owner = Application.Current.MainWindow;
						closure.messageWindow.Closed += new EventHandler(closure.OnMessageWindowClosed);
						bool? result = closure.messageWindow.ShowDialog();
						if (result.HasValue && result.Value)
						{
							SelectedConvertType = IP2ViewModel.IP2ConvertType.PROFILE;
						}
						ConvertJobViewModel.Sharpening = false;
						ConvertJobViewModel.RedEyesValues.Clear();
						ConvertJobViewModel.Rotation = false;
						ConvertJobViewModel.OutputSharpening = false;
						ConvertJobViewModel.ColorProfile = false;
						ConvertViewModel.ReloadImageData();
					}
				}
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
					return string.Concat(TranslationManager.Instance["_JFNOEAKIIGLOJHBNFEKIIPMMOJJHFEOBBLPO"], "\t(", TranslationManager.Instance["EditMode_MouseHintText"].ToString());
				}
				return string.Concat(TranslationManager.Instance["_JFNOEAKIIGLOJHBNFEKIIPMMOJJHFEOBBLPO"], "\t(", TranslationManager.Instance["EditMode_TouchHintText"].ToString());
			}
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			set
			{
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
