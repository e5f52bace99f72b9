using System;
using PhotoMizer3.Properties;
using System.Windows.Input;
using Ralbevel.Localization;
using System.Windows.Forms;
using System.IO;
using System.Windows;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using LORRONIX.ImageProcessor2.Interop;
using Photomizer3.Common;
using PhotoMizer3.Main;

namespace PhotoMizer3.ViewModel
{
    /// <summary>
    /// Stellt das VM(View-Model) für die SettingsDialogView-Klasse bereit.
    /// </summary>
    class SettingsViewModel : NotifyPropertyChangedBase
    {
        #region Static Fields

        private static string m_StandardDefaultInputDir = null;
        private static string m_StandardDefaultOutputDir = null;

        #endregion Static Fields

        #region Fields

        private bool m_Is_IsVisible = false;
        private ObservableCollection<string> m_OutputFormats = null;
        private Visibility m_AutomaticUpdateVisibility = Visibility.Collapsed;
        private Visibility m_MessagesVisibility = Visibility.Collapsed;
        private DateTime? m_dtStart = null;
        private ICommand m_ChangeTargetDirectoryCommand = null;
        private ICommand m_ResetSettingsCommand = null;

        #endregion Fields

        #region Event handler

        /// <summary>
        /// Event handler. Wird aufgerufen, wenn sich die Sprache aendert.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments</param>
        private void CurrentLanguageChanged(object sender, EventArgs e)
        {
            this.OnPropertyChanged("TotalRunTimeString");
            this.OnPropertyChanged("InstallDateAsString");
        }

        /// <summary>
        /// Wird beim Schliessen des Hauptfensters aufgerufen und addiert die Laufzeit zur Gesamtlaufzeit.
        /// </summary>
        /// <param name="sender">Raises the object.</param>
        /// <param name="e">Event arguments</param>
        void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.m_dtStart.HasValue)
            {
                DateTime dtEnd = DateTime.Now;
                TimeSpan tDifference = dtEnd - this.m_dtStart.Value;
                this.TotalRunTime = this.TotalRunTime.Add(tDifference);
            }
        }

        #endregion Event handler

        #region Properties

        public MainViewModel MainVM
        {
            get
            {
                return MainViewModel.MainVM;
            }
        }

        /// <summary>
        /// Ein bool-Wert, welcher besagt, ob das Fenster sichtbar (Is_IsVisible=True) oder nicht
        /// sichtbar (Is_IsVisible=False) ist.
        /// </summary>
        public bool IsVisible
        {
            get { return this.m_Is_IsVisible; }
            set
            {
                this.m_Is_IsVisible = value;
                this.OnPropertyChanged("IsVisible");
                if (MainVM != null)
                {
                    this.MainVM.IsVisible = !value;
                }
            }
        }

        /// <summary>
        /// Bestimmt den Kompressionsfaktor fuer JPEG und JPEG-XR.
        /// </summary>
        public int SelectedQuality
        {
            get
            {
                if (this.SelectedOutputFormatIndex == 0) // JPEG
                {
                    return Settings.Default.SettingsQualityJPG;
                }
                if (this.SelectedOutputFormatIndex == 5) // JPEG-XR
                {
                    return Settings.Default.SettingsQualityJXR;
                }
                return 0;
            }
            set
            {
                if (this.SelectedOutputFormatIndex == 0) // JPEG
                {
                    Settings.Default.SettingsQualityJPG = value;
                }
                else if (this.SelectedOutputFormatIndex == 5) // JPEG-XR
                {
                    Settings.Default.SettingsQualityJXR = value;
                }
                this.MainVM.ImagesViewModel.CompressionRatio = (float)(value / 100.0);
                this.OnPropertyChanged("SelectedQuality");
            }
        }

        /// <summary>
        /// Ein bool-Wert, welcher besagt, ob der OutputFormat auf JPEG oder JPEG-XR steht.
        /// </summary>
        public bool IsJpegFormatSelected
        {
            get
            {
                return (this.SelectedOutputFormatIndex == 0 || // JPEG
                            this.SelectedOutputFormatIndex == 5); // JPEG-XR
            }
        }

        /// <summary>
        /// Setzt den Output-Format-Index.
        /// </summary>
        public int SelectedOutputFormatIndex
        {
            get { return Settings.Default.SettingsOutputFormat; }
            set
            {
                string sExt = this.OutputFormats[value];
                if (sExt == "JPEG")
                {
                    this.MainVM.ImagesViewModel.SaveFileFilterIndex = 2;
                    this.MainVM.ImagesViewModel.TargetFileFormat = ImageFileFormat.Jpeg;
                }
                else if (sExt == "PNG")
                {
                    this.MainVM.ImagesViewModel.SaveFileFilterIndex = 3;
                    this.MainVM.ImagesViewModel.TargetFileFormat = ImageFileFormat.Png;
                }
                else if (sExt == "BMP")
                {
                    this.MainVM.ImagesViewModel.SaveFileFilterIndex = 1;
                    this.MainVM.ImagesViewModel.TargetFileFormat = ImageFileFormat.Bmp;
                }
                else if (sExt == "GIF")
                {
                    this.MainVM.ImagesViewModel.SaveFileFilterIndex = 4;
                    this.MainVM.ImagesViewModel.TargetFileFormat = ImageFileFormat.Gif;
                }
                else if (sExt == "TIFF")
                {
                    this.MainVM.ImagesViewModel.SaveFileFilterIndex = 5;
                    this.MainVM.ImagesViewModel.TargetFileFormat = ImageFileFormat.Tiff;
                }
                else if (sExt == "JPEG-XR")
                {
                    this.MainVM.ImagesViewModel.SaveFileFilterIndex = 6;
                    this.MainVM.ImagesViewModel.TargetFileFormat = ImageFileFormat.Jpeg_xr;
                }
                Settings.Default.SettingsOutputFormat = value;
                this.MainVM.ImagesViewModel.CompressionRatio = (float)(this.SelectedQuality / 100.0);
                this.OnPropertyChanged("SelectedOutputFormatIndex");
                this.OnPropertyChanged("IsJpegFormatSelected");
                this.OnPropertyChanged("SelectedQuality");
            }
        }

        /// <summary>
        /// Liste der vorhandenen Ausgabeformate
        /// </summary>
        public ObservableCollection<string> OutputFormats
        {
            get { return this.m_OutputFormats; }
            set
            {
                this.m_OutputFormats = value;
                this.OnPropertyChanged("OutputFormats");
            }
        }

        /// <summary>
        /// Stellt das vorgegebene Input-Verzeichnis in den Einstellungen ein oder fragt dieses ab.
        /// </summary>
        public string DefaultInputDir
        {
            get
            {
                if (Settings.Default.DefaultInputDir.Length == 0)
                {
                    Settings.Default.DefaultInputDir = m_StandardDefaultInputDir;
                }
                return Settings.Default.DefaultInputDir;
            }
            set
            {
                Settings.Default.DefaultInputDir = value;
                this.OnPropertyChanged("DefaultInputDir");
            }
        }

        /// <summary>
        /// Stellt das vorgegebene Output-Verzeichnis in den Einstellungen ein oder fragt dieses ab.
        /// </summary>
        public string DefaultOutputDir
        {
            get
            {
                if (Settings.Default.DefaultOutputDir.Length == 0)
                {
                    Settings.Default.DefaultOutputDir = m_StandardDefaultOutputDir;
                }
                return Settings.Default.DefaultOutputDir;
            }
            set
            {
                Settings.Default.DefaultOutputDir = value;
                this.MainVM.ImagesViewModel.SaveDir = value;
                this.OnPropertyChanged("DefaultOutputDir");
            }
        }

        /// <summary>
        /// Stellt die Option im Settings ein oder fragt diese ab , ob diese True, dass das Fenster im maximierten Zustand aufgerufen wird .
        /// </summary>
        public bool StartMaximized
        {
            get { return Settings.Default.SettingsStartMaximized; }
            set
            {
                Settings.Default.SettingsStartMaximized = value;
                this.OnPropertyChanged("StartMaximized");
            }
        }

        /// <summary>
        /// Stellt die Option im Settings ein oder fragt diese ab , ob die Profile Editor angezeigt werden soll.
        /// </summary>
        public bool ShowProfileEditor
        {
            get { return Settings.Default.SettingsShowProfileEditor; }
            set
            {
                Settings.Default.SettingsShowProfileEditor = value;
                this.OnPropertyChanged("ShowProfileEditor");
            }
        }

        /// <summary>
        /// Ein bool-Wert, welcher besagt, ob das Fenster beim Start automatisch das Internet nach einer neuen Version sucht.
        /// </summary>
        public bool AutomaticUpdate
        {
            get { return Settings.Default.SettingsAutomaticUpdate; }
            set
            {
                Settings.Default.SettingsAutomaticUpdate = value;
                this.OnPropertyChanged("AutomaticUpdate");
            }
        }

        /// <summary>
        /// Sichtbarkeit des AutomaticUpdate-Buttons.
        /// </summary>
        public Visibility AutomaticUpdateVisibility
        {
            get { return this.m_AutomaticUpdateVisibility; }
            set
            {
                this.m_AutomaticUpdateVisibility = value;
                this.OnPropertyChanged("AutomaticUpdateVisibility");
            }
        }

        /// <summary>
        /// Sichtbarkeit des Messages-Sections
        /// </summary>
        public Visibility MessagesVisibility
        {
            get { return this.m_MessagesVisibility; }
            set
            {
                this.m_MessagesVisibility = value;
                this.OnPropertyChanged("MessagesVisibility");
            }
        }

        /// <summary>
        /// Ein bool-Wert, welcher besagt, ob die Vorschaubilder geladen werden sollen.
        /// </summary>
        public bool LoadThumbnails
        {
            get { return Settings.Default.SettingsLoadThumbnails; }
            set
            {
                Settings.Default.SettingsLoadThumbnails = value;
                this.MainVM.ImagesViewModel.LoadThumbnails = value;
                this.OnPropertyChanged("LoadThumbnails");
            }
        }

        /// <summary>
        /// Ein bool-Wert, welcher besagt, ob die Statistic nach dem Konvertieren aufbaut.
        /// </summary>
        public bool ShowStatistics
        {
            get { return Settings.Default.SettingsShowStatistics; }
            set
            {
                Settings.Default.SettingsShowStatistics = value;
                this.OnPropertyChanged("ShowStatistics");
            }
        }

        /// <summary>
        /// Ein bool-Wert, welcher besagt, ob der Sound nach dem Konvertieren der bilder abgespielt werden soll oder nicht
        /// </summary>
        public bool ConvertEndSound
        {
            get { return Settings.Default.SettingsConvertEndSound; }
            set
            {
                Settings.Default.SettingsConvertEndSound = value;
                this.OnPropertyChanged("ConvertEndSound");
            }
        }

        /// <summary>
        /// Ein bool-Wert, welcher besagt, ob die Bilder in Unterverzeichnisse gespeichert werden sollen, falls sie im Quell-Ordner in diese eingebettet waren.
        /// </summary>
        public bool KeepOutputSubdirectorys
        {
            get { return Settings.Default.SettingsKeepOutputSubdirectorys; }
            set
            {
                Settings.Default.SettingsKeepOutputSubdirectorys = value;
                this.OnPropertyChanged("KeepOutputSubdirectorys");
            }
        }

        /// <summary>
        /// Ein bool-Wert, welcher angibt, ob das Erstell-Datum (Exif) des Originalbilds auch im Konvertierten Bild gesetzt werden soll.
        /// </summary>
        public bool KeepOriginalCreatedDate
        {
            get { return Settings.Default.SettingsKeepOriginalCreatedDate; }
            set
            {
                Settings.Default.SettingsKeepOriginalCreatedDate = value;
                this.OnPropertyChanged("KeepOriginalCreatedDate");
            }
        }

        /// <summary>
        /// Stellt das zu setzende enum ein oder fragt dieses ab.
        /// </summary>
        public TYPE_EXTEND_FILENAMES ExtendFilenames
        {
            get { return (TYPE_EXTEND_FILENAMES)Settings.Default.SettingsExtendFilenames; }
            set
            {
                Settings.Default.SettingsExtendFilenames = (int)value;
                this.OnPropertyChanged("ExtendFilenames");
            }
        }

        /// <summary>
        /// Stellt den zu Erweiternden Namen ein oder fragt diesen ab.
        /// </summary>
        public string ExtendFilenameString
        {
            get { return Settings.Default.SettingsExtendFilenameString; }
            set
            {
                Settings.Default.SettingsExtendFilenameString = value;
                this.OnPropertyChanged("ExtendFilenameString");
            }
        }

        /// <summary>
        /// Stellt die Anzahl der programmstarts ein oder fordert diese an.
        /// </summary>
        public int CountProgramRuns
        {
            get { return Settings.Default.CountProgramRuns; }
            set
            {
                Settings.Default.CountProgramRuns = value;
                this.OnPropertyChanged("CountProgramRuns");
            }
        }

        public bool AutoExpandModules
        {
            get { return Settings.Default.SettingsAutoExpandModules; }
            set
            {
                Settings.Default.SettingsAutoExpandModules = value;
                this.OnPropertyChanged("AutoExpandModules");
            }
        }

        /// <summary>
        /// Sets and gets property CountExecutedPhotoJobs.
        /// </summary>
        public int CountExecutedPhotoJobs
        {
            get { return Settings.Default.CountExecutedPhotoJobs; }
            set
            {
                Settings.Default.CountExecutedPhotoJobs = value;
                this.OnPropertyChanged("CountExecutedPhotoJobs");
            }
        }

        /// <summary>
        /// Gets property TotalRunTime.
        /// As string.
        /// </summary>
        public string TotalRunTimeString
        {
            get { return string.Format(TranslationManager.Instance.Translate("The average time saving per photo was {0} hours and {1} minutes").ToString(), (int)TotalRunTime.TotalHours, TotalRunTime.Minutes); }
        }

        /// <summary>
        /// Sets and gets property TotalRunTime.
        /// As TimeSpan.
        /// </summary>
        public TimeSpan TotalRunTime
        {
            get { return Settings.Default.TotalRunTime; }
            set
            {
                Settings.Default.TotalRunTime = value;
                this.OnPropertyChanged("TotalRunTime");
                this.OnPropertyChanged("TotalRunTimeString");
            }
        }

        /// <summary>
        /// Sets and gets property InstallDate.
        /// </summary>
        public DateTime InstallDate
        {
            get
            {
                if (Settings.Default.InstallDate.Year < 2000)
                {
                    Settings.Default.InstallDate = DateTime.Now;
                }
                return Settings.Default.InstallDate;
            }
            set
            {
                Settings.Default.InstallDate = value;
                this.OnPropertyChanged("InstallDate");
                this.OnPropertyChanged("InstallDateAsString");
            }
        }

        /// <summary>
        /// Sets and gets property InstallDateAsString.
        /// Setter does nothing. Used for correct data binding.
        /// </summary>
        public string InstallDateAsString
        {
            get { return Settings.Default.InstallDate.ToString("dd.MM.yyyy HH:mm:ss", TranslationManager.Instance.CurrentLanguage); }
            set { ; }
        }

        #endregion Properties

        #region ICommands

        /// <summary>
        /// Holt das ICommand das das Objekt zurueckgibt.
        /// Ein Folderdialog auf, um den Zielpfad einzustellen.
        /// </summary>
        public virtual ICommand ChangeTargetDirectoryCommand
        {
            get
            {
                if (this.m_ChangeTargetDirectoryCommand == null)
                {
                    this.m_ChangeTargetDirectoryCommand = new StandardCommand(param => this.DoChangeTargetDirectoy(param));
                }
                return this.m_ChangeTargetDirectoryCommand;
            }
        }

        /// <summary>
        /// Hier wird das ICommand aufgerufen.
        /// </summary>
        /// <param name="param"></param>
        private void DoChangeTargetDirectoy(object param)
        {
            FolderBrowserDialog dlgSaveFolder = new FolderBrowserDialog();
            if (Directory.Exists(this.DefaultOutputDir) == true)
            {
                dlgSaveFolder.SelectedPath = this.DefaultOutputDir;
            }
            DialogResult result = dlgSaveFolder.ShowDialog();
            // Aktuellen Arbeitspfad einrichten
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                this.DefaultOutputDir = dlgSaveFolder.SelectedPath;
            }
        }

        /// <summary>
        /// Holt das ICommand das das Objekt zurueckgibt.
        /// Resettet alle Einstellungen.
        /// </summary>
        public virtual ICommand ResetSettingsCommand
        {
            get
            {
                if (this.m_ResetSettingsCommand == null)
                {
                    this.m_ResetSettingsCommand = new StandardCommand(param => this.DoResetSettings(param), p => this.DoCanResetSettings(p));
                }
                return this.m_ResetSettingsCommand;
            }
        }

        /// <summary>
        /// Wird aufgefuert, wenn  die Properties der Settings wiederhergestellt werden sollen.
        /// </summary>
        /// <param name="param"></param>
        private void DoResetSettings(object param)
        {
            this.StartMaximized = bool.Parse(Settings.Default.Properties["SettingsStartMaximized"].DefaultValue.ToString());
            AutomaticUpdate = bool.Parse(Settings.Default.Properties["SettingsAutomaticUpdate"].DefaultValue.ToString());
            LoadThumbnails = bool.Parse(Settings.Default.Properties["SettingsLoadThumbnails"].DefaultValue.ToString());
            ShowStatistics = bool.Parse(Settings.Default.Properties["SettingsShowStatistics"].DefaultValue.ToString());
            this.ConvertEndSound = bool.Parse(Settings.Default.Properties["SettingsConvertEndSound"].DefaultValue.ToString());
            KeepOutputSubdirectorys = bool.Parse(Settings.Default.Properties["SettingsKeepOutputSubdirectorys"].DefaultValue.ToString());
            this.KeepOriginalCreatedDate = bool.Parse(Settings.Default.Properties["SettingsKeepOriginalCreatedDate"].DefaultValue.ToString());
            ExtendFilenames = (TYPE_EXTEND_FILENAMES)int.Parse(Settings.Default.Properties["SettingsExtendFilenames"].DefaultValue.ToString());
            ExtendFilenameString = Settings.Default.Properties["SettingsExtendFilenameString"].DefaultValue.ToString();
            ShowProfileEditor = bool.Parse(Settings.Default.Properties["SettingsShowProfileEditor"].DefaultValue.ToString());
            AutoExpandModules = bool.Parse(Settings.Default.Properties["SettingsAutoExpandModules"].DefaultValue.ToString());
        }

        /// <summary>
        /// Gibt an, ob die Properties der Settings wiederhergestellt werden koennen.
        /// </summary>
        /// <param name="param"></param>
        private bool DoCanResetSettings(object param)
        {
            return true;
        }

        #endregion ICommands

        #region ConstructionDestruction

        /// <summary>
        /// Statischer Konstruktor für die SettingsViewModel-Klasse.
        /// </summary>
        static SettingsViewModel()
        {
            m_StandardDefaultInputDir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            m_StandardDefaultOutputDir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        }

        /// <summary>
        /// Erzeuge eine neue SettingsViewModel-Instanz.
        /// </summary>
        public SettingsViewModel()
            : base()
        {
            this.OutputFormats = new ObservableCollection<string> { "JPEG", "PNG", "BMP", "GIF", "TIFF", "JPEG-XR" };
            // Application.Current != null muss geprüft werden sonst gibt es einen Fehler bei den Unit-Tests.
            // Beim Ausführen der Unit-Tests gibt es einen MainWindow nicht, weil das Programm nicht gestartet wird.
            if (System.Windows.Application.Current != null) // PhotoMizer
            {
                if (System.Windows.Application.Current.MainWindow != null) // PhotoMizer.MainWindow
                {
                    System.Windows.Application.Current.MainWindow.Closing += this.Window_Closing;
                }
                TranslationManager.Instance.LanguageChanged += CurrentLanguageChanged;
            }
        }

        /// <summary>
        /// Initialisiert die Einstellungen beim Programmstart und uebertraegt sie auf das ImagesViewModel.
        /// </summary>
        public void Initialize()
        {
            // Liegt das Installdatum vor 2000, wird es auf jetzt gesetzt.
            if (this.InstallDate.Year < 2000)
            {
                this.InstallDate = DateTime.Now;
            }
            this.CountProgramRuns += 1;
            // Startzeit fuer die Laufzeitmessung
            this.m_dtStart = DateTime.Now;
            this.MainVM.ImagesViewModel.LoadThumbnails = this.LoadThumbnails;
            this.MainVM.ImagesViewModel.CompressionRatio = (float)(this.SelectedQuality / 100.0);
            this.SelectedOutputFormatIndex = this.SelectedOutputFormatIndex;
            this.MainVM.ImagesViewModel.SaveDir = this.DefaultOutputDir;
        }

        #endregion ConstructionDestruction

        public enum TYPE_EXTEND_FILENAMES : int
        {
            AUTO_NUMERIC = 0,
            EXTEND_WITH = 1,
            KEEP_FILENAMES_OVERWRITE = 2
        }
    }
}
