namespace PhotoMizer3.Main
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using PhotoMizer3.Images;
	using Photomizer3.Common;
	using PhotoMizer3.Properties;
	using PhotoMizer3.ViewModel;
	using Ralbevel.ApplicationAssembly;
	using Photomizer;
	using Photomizer3.ViewModels;
	using Photomizer3.View;
	using ViewModels;
	using Photomizer.People;

	/// <summary>
	/// The main window's view model: it owns the child view models.
	/// </summary>
	internal partial class MainViewModel : NotifyPropertyChangedBase
	{
		public const string PhotoMizerSettingsSeperator = ";";

		private static object mainVM;
		private bool editMode;
		private object productLogoResourcePath;
		private object profileEditorViewModel;
		private bool reloadAfterSave;
		private Dictionary<ImageViewModel, string> FFEIIANHENOGKKCMNHHGAPEMHDIIODINNMKL;
		private object BIEFOCIOLHHMNDMDECMJADICMAHKEPOEHJML;
		private object PBFCFHCJIPCFBBMJKGELFBOFDNGHLNFIFKHF;
		private object selectedProfile;
		private object selectedBlackWhiteEffect;
		private ObservableCollection<BeforeImageObject> blackWhiteEffects;
		private object selectedArtisticEffect;
		private ObservableCollection<BeforeImageObject> artisticEffects;
		private object selectedT3DEffect;
		private ObservableCollection<BeforeImageObject> t3DEffects;
		private int selectedResizeType;
		private string resizeHeightString = "100";
		private string resizeWidthString = "100";
		private bool interpolationIsEnabled;
		private int selectedInterpolation;
		private bool isResizeWithEnabled = true;
		private bool isBorderEffectsEnabled;
		private bool isDistortionEffectsEnabled;
		private object selectedBorderEffect;
		private ObservableCollection<BeforeImageObject> borderEffects;
		private object selectedDistortionEffect;
		private ObservableCollection<BeforeImageObject> distortionEffects;
		private bool isAnalogEffectsEnabled;
		private bool isBlackWhiteEffectsEnabled;
		private bool isArtisticEffectsEnabled;
		private bool isT3DEffectsEnabled;
		private object selectedAnalogEffect;
		private ObservableCollection<BeforeImageObject> analogEffects;
		private IP2ViewModel.IP2ConvertType selectedConvertType;
		private ICommand resizeApplyCommand;
		private ICommand printCommand;
		private ICommand convertCommand;
		private ICommand backCommand;

		public MainViewModel()
		{
			mainVM = this;
			BIEFOCIOLHHMNDMDECMJADICMAHKEPOEHJML = applicationAssembly = EMApplicationAssembly.Instance;
			ImagesViewModel = new ImagesViewModel();
			ImagesViewModel.InputDir = Settings.Default.DefaultInputDir;
			ConvertJobViewModel = new ConvertJobViewModel(ImagesViewModel);
			BlackWhiteEffects = CreateEffectItems(ConvertJobViewModel.BlackWhiteEffects);
			AnalogEffects = CreateEffectItems(ConvertJobViewModel.AnalogEffects);
			DistortionEffects = CreateEffectItems(ConvertJobViewModel.DistortionEffects);
			BorderEffects = CreateEffectItems(ConvertJobViewModel.Borders);
			ConvertViewModel = new ConvertViewModel();
			ConvertViewModel.IsVisible = true;
			SettingsViewModel = new SettingsViewModel();
			ModulesViewModel = new ModulesViewModel();
			ProfileEditorViewModel = new SelectProfileViewModel();

			ImagesViewModel.AddItemListHandler(OnImagesLoading);
			ImagesViewModel.RequestToAnalyse += OnImageLoadProgress;
			ImagesViewModel.ImagesLoaded += OnImagesLoaded;
			ImagesViewModel.ImagesCollectionChanged += OnImagesLoadFailed;
			ImagesViewModel.ImageProcessed += OnImageError;
			ImagesViewModel.ShowMessage += OnShowMessage;
			ImagesViewModel.InputDirChanged += OnSourceFolderChanged;
			ImagesViewModel.SaveDirChanged += OnTargetFolderChanged;
			ImagesViewModel.BatchImagePrepareSave += OnBatchImagePrepareSave;
			ImagesViewModel.BatchImageRequestDestination += OnTargetFileResolving;
			ImagesViewModel.BatchImageConfirm += OnBatchImageConfirm;
			ImagesViewModel.BatchImageProgress += OnBatchImageProgress;
			ImagesViewModel.BatchProgress += OnBatchProgress;
			ImagesViewModel.BatchImageSaved += OnBatchImageSaved;
			ImagesViewModel.BatchEnded += OnBatchFinished;
			ImagesViewModel.AddImageLoadingSucceededHandler(OnThumbnailLoadCompleted);
			ImagesViewModel.AddImageLoadingProgressedHandler(OnThumbnailLoadProgress);
			ImagesViewModel.AddImageSavingSucceededHandler(OnImageSaved);
			ModulesViewModel.PropertyChanged += OnModulesChanged;
			ImagesViewModel.PropertyChanged += OnImagesChanged;
		}

		/// <summary>
		/// The selectable items of one effect list of the job.
		/// </summary>
		private static ObservableCollection<BeforeImageObject> CreateEffectItems(IEnumerable<EffectViewModel> effects)
		{
			ObservableCollection<BeforeImageObject> items = new ObservableCollection<BeforeImageObject>();
			foreach (EffectViewModel effect in effects)
			{
				BeforeImageObject item = new BeforeImageObject();
				item.Effect = effect;
				items.Add(item);
			}
			return items;
		}

		public ImagesViewModel ImagesViewModel { get; private set; }

		public ConvertViewModel ConvertViewModel { get; private set; }

		public ModulesViewModel ModulesViewModel { get; private set; }

		public SettingsViewModel SettingsViewModel { get; private set; }

		public ConvertJobViewModel ConvertJobViewModel { get; private set; }

		public ImageLoadingViewModel LoaderViewModel { get; set; }

		public ConversionViewModel ConvertProgressViewModel { get; set; }

		public IP2ViewModel.IP2ConvertType SelectedConvertType
		{
			get { return selectedConvertType; }
			set { selectedConvertType = value; OnPropertyChanged("SelectedConvertType"); }
		}

		/// <summary>
		/// Called by the main window when it is loaded: applies the settings and the default profile.
		/// </summary>
		public void Initialize()
		{
			SettingsViewModel.Initialize();
			UpdateRegistrationState();
			if (!Settings.Default.SettingsShowSplitView)
			{
				ConvertViewModel.ChangeModeToConvert();
			}
			if (!string.IsNullOrWhiteSpace(Settings.Default.SettingsDefaultPreset))
			{
				SelectedProfile = Settings.Default.SettingsDefaultPreset;
			}
		}

		public ICommand LoadFilesCommand
		{
			get { return ImagesViewModel.LoadFilesCommand; }
		}

		public ICommand AbortCommand
		{
			get { return ImagesViewModel.AbortCommand; }
		}

		/// <summary>
		/// Applies the resize module's size, type and interpolation to the job.
		/// </summary>
		public ICommand ResizeApplyCommand
		{
			get
			{
				if (resizeApplyCommand == null)
				{
					resizeApplyCommand = new StandardCommand(param =>
					{
						ConvertJobViewModel.ResizeParams = SelectedResizeType == 0 ? IP2ViewModel.IP2RESIZEPARAMS.PERCENT : IP2ViewModel.IP2RESIZEPARAMS.PIXEL;
						ConvertJobViewModel.ResizeScaleWidth = double.Parse(ResizeWidthString, CultureInfo.InvariantCulture.NumberFormat);
						ConvertJobViewModel.ResizeScaleHeight = double.Parse(ResizeHeightString, CultureInfo.InvariantCulture.NumberFormat);
						ConvertJobViewModel.ResizeInterpolation = (IP2ViewModel.IP2INTERPOLATIONS)SelectedInterpolation;
						ConvertJobViewModel.ResizeTechnicalIsEnabled = true;
					});
				}
				return resizeApplyCommand;
			}
		}

		/// <summary>
		/// Prints the preview of the selected image on the printer chosen in WPF's print dialog.
		/// </summary>
		public ICommand PrintCommand
		{
			get
			{
				if (printCommand == null)
				{
					printCommand = new StandardCommand(param =>
					{
						PrintDialog dialog = new PrintDialog();
						System.Windows.Controls.Image preview = ((PhotoMizer3.MainWindow)Application.Current.MainWindow).GetPreviewImage();
						if (preview.Source == null || dialog.ShowDialog() != true)
						{
							return;
						}
						System.Drawing.Image image = PhotoMizer3.MainWindow.ConvertWpfImageToImage(preview);
						System.Drawing.Printing.PrintDocument document = new System.Drawing.Printing.PrintDocument();
						document.PrinterSettings.PrinterName = dialog.PrintQueue.FullName;
						document.PrintPage += (sender, e) => e.Graphics.DrawImage(image, e.MarginBounds);
						document.Print();
					});
				}
				return printCommand;
			}
		}

		/// <summary>
		/// The convert type combo: which images the Convert button saves, and how (Settings.SettingsSaveType).
		/// </summary>
		public int SelectedSaveType
		{
			get { return Settings.Default.SettingsSaveType; }
			set { Settings.Default.SettingsSaveType = value; OnPropertyChanged("SelectedSaveType"); }
		}

		/// <summary>
		/// The Convert button: from the image view it opens the settings page, from there it saves with the save command the settings choose.
		/// </summary>
		public ICommand ConvertCommand
		{
			get
			{
				if (convertCommand == null)
				{
					convertCommand = new StandardCommand(param => ExecuteConvert());
				}
				return convertCommand;
			}
		}

		/// <summary>
		/// The Back button: from the settings page back to the image view.
		/// </summary>
		public ICommand BackCommand
		{
			get
			{
				if (backCommand == null)
				{
					backCommand = new StandardCommand(param =>
					{
						SettingsViewModel.IsVisible = false;
						ConvertViewModel.IsVisible = true;
					});
				}
				return backCommand;
			}
		}

		public void ExecuteConvert()
		{
			if (ConvertViewModel.IsVisible)
			{
				ConvertViewModel.IsVisible = false;
				SettingsViewModel.IsVisible = true;
				return;
			}
			int saveType = Settings.Default.SettingsSaveType;
			ModulesViewModel.IsBatchModusEnabled = saveType >= 2;
			if (saveType >= 2 && !ModulesViewModel.IsBatchModusEnabled)
			{
				return;
			}
			int count = saveType == 2 ? ImagesViewModel.Images.Count(image => image.IsChecked) : saveType == 3 ? ImagesViewModel.Images.Count : 1;
			if (!((PhotoMizer3.MainWindow)Application.Current.MainWindow).IsSavingAllowed(count, true))
			{
				ModulesViewModel.ShowLicenseOverview();
				return;
			}
			ICommand command = GetSaveCommand(saveType, ImagesViewModel.SaveFileCommand, ImagesViewModel.SaveAsFileCommand, ImagesViewModel.SaveFilesCommand, ImagesViewModel.SaveAllFilesCommand);
			if (command.CanExecute(null))
			{
				command.Execute(null);
			}
		}

		/// <summary>
		/// The save type of the settings (0 save, 1 save as, 2 save the checked images, 3 save all images) picks the save command.
		/// </summary>
		internal static ICommand GetSaveCommand(int saveType, ICommand save, ICommand saveAs, ICommand saveChecked, ICommand saveAll)
		{
			switch (saveType)
			{
				case 1:
					return saveAs;
				case 2:
					return saveChecked;
				case 3:
					return saveAll;
				default:
					return save;
			}
		}
	}
}

namespace IP2ViewModel
{
	internal enum IP2ConvertType
	{
		NONE,
		IMAGE,
		PROFILE
	}
}

namespace PhotoMizer3.ViewModel
{
	/// <summary>
	/// Holds the state the views share with the main view model (the edit mode).
	/// </summary>
	internal class MessagingCenter
	{
		public static readonly MessagingCenter Instance = new MessagingCenter();

		public bool EditMode { get; set; }
	}
}
