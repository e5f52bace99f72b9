/*
 * Holds the state shown while images are converted: the image list, the image being worked on, two
 * progress bars and the output folder. Each setter stores its value and raises a change
 * notification whose name comes from the string table, so a bound view refreshes. Setting
 * ImageViewModels resets both bars to 0–100 at zero, and setting Current zeroes the per-image bar,
 * so a new batch or a new image starts from empty. Showing this view hides the main view, and the
 * command opens the output folder in the shell.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using STR = Photomizer3.Resources.StringTable;
using PhotoMizer3.Main;

namespace ViewModels
{
    internal class ConversionViewModel : Photomizer3.Common.NotifyPropertyChangedBase, IP2Views.ICloseable
    {
        private bool _shutdownAfterConvert;

        private ObservableCollection<PhotoMizer3.Images.ImageViewModel> _imageViewModels;

        /// <summary>
        /// Stored as object and cast on read; the Current setter compares it by reference.
        /// </summary>
        private object _current;

        private bool _isVisible;

        private object _output;

        private object _path;

        private object _currentFileName;

        private double _progress;

        private double _progressMin;

        private double _progressMax;

        private double _totalProgress;

        private double _totalMin;

        private double _totalMax;

        private object _openPathCommand;

        public event IP2Views.CloseHandler RequestClose;

        public bool ShutdownAfterConvert
        {
            get
            {
                return _shutdownAfterConvert;
            }
            set
            {
                _shutdownAfterConvert = value;
                OnPropertyChanged(STR.Get(4608));
            }
        }

        public MainViewModel MainVM => MainViewModel.MainVM;

        public PhotoMizer3.Images.ImagesViewModel ImagesViewModel => MainVM.ImagesViewModel;

        public ObservableCollection<PhotoMizer3.Images.ImageViewModel> ImageViewModels
        {
            get
            {
                return _imageViewModels;
            }
            set
            {
                // Two notifications are raised before the ranges are reset. Each reset then raises
                // its own notification, which leaves the per-image bar and the total bar both at 0
                // out of 100.
                _imageViewModels = value;
                OnPropertyChanged(STR.Get(4652));
                OnPropertyChanged(STR.Get(4686));
                ProgressMin = 0.0;
                ProgressMax = 100.0;
                Progress = 0.0;
                TotalMin = 0.0;
                TotalProgress = 0.0;
                TotalMax = 100.0;
            }
        }

        public PhotoMizer3.Images.ImageViewModel Current
        {
            get
            {
                return (PhotoMizer3.Images.ImageViewModel)_current;
            }
            set
            {
                // This is a reference comparison, so assigning the same image again skips the
                // notifications and keeps the current progress.
                if (_current == value)
                {
                    return;
                }
                _current = value;
                OnPropertyChanged(STR.Get(4700));
                OnPropertyChanged(STR.Get(4718));
                // Writes the field rather than going through the Progress setter, then raises the
                // notification itself, so the per-image bar drops to zero for each new image.
                _progress = 0.0;
                OnPropertyChanged(STR.Get(4744));
            }
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                OnPropertyChanged(STR.Get(3600));
                // Shows this view and hides the main view, or the reverse. When MainVM is null,
                // only this view's flag changes.
                if (MainVM != null)
                {
                    MainVM.IsVisible = !value;
                }
            }
        }

        public string Output
        {
            get
            {
                return (string)_output;
            }
            set
            {
                _output = value;
                OnPropertyChanged(STR.Get(4764));
            }
        }

        public string Path
        {
            get
            {
                return (string)_path;
            }
            set
            {
                _path = value;
                OnPropertyChanged(STR.Get(4780));
            }
        }

        public string CurrentFileName
        {
            get
            {
                return (string)_currentFileName;
            }
            set
            {
                _currentFileName = value;
                OnPropertyChanged(STR.Get(3566));
            }
        }

        public int CurrentFile
        {
            get
            {
                if (Current == null)
                {
                    return 0;
                }
                // Gives a one-based position for display: the third item gives 3. For an item not
                // in the list, IndexOf returns -1, so the result is 0.
                return checked(ImageViewModels.IndexOf(Current) + 1);
            }
        }

        public int Count
        {
            get
            {
                if (ImageViewModels != null)
                {
                    return ImageViewModels.Count;
                }
                return 0;
            }
        }

        public double Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                // The checked int cast truncates toward zero, so 42.7 is stored as 42. A value
                // outside the int range, or NaN, throws OverflowException instead of being stored.
                _progress = checked((int)value);
                OnPropertyChanged(STR.Get(4744));
            }
        }

        public double ProgressMin
        {
            get
            {
                return _progressMin;
            }
            set
            {
                _progressMin = value;
                OnPropertyChanged(STR.Get(4792));
            }
        }

        public double ProgressMax
        {
            get
            {
                return _progressMax;
            }
            set
            {
                _progressMax = value;
                OnPropertyChanged(STR.Get(4818));
            }
        }

        public double TotalProgress
        {
            get
            {
                return _totalProgress;
            }
            set
            {
                _totalProgress = value;
                OnPropertyChanged(STR.Get(4844));
            }
        }

        public double TotalMin
        {
            get
            {
                return _totalMin;
            }
            set
            {
                _totalMin = value;
                OnPropertyChanged(STR.Get(4874));
            }
        }

        public double TotalMax
        {
            get
            {
                return _totalMax;
            }
            set
            {
                _totalMax = value;
                OnPropertyChanged(STR.Get(4894));
            }
        }

        public virtual System.Windows.Input.ICommand OpenPathCommand
        {
            get
            {
                // Created on first read and cached, so every later read returns the same command
                // instance.
                if (_openPathCommand == null)
                {
                    _openPathCommand = new PhotoMizer3.Infrastructure.RelayCommand(new Action<object>(OpenPath));
                }
                return (System.Windows.Input.ICommand)_openPathCommand;
            }
        }

        private void OpenPath(object parameter)
        {
            // The command parameter is ignored, and nothing happens when Path does not name an
            // existing directory. UseShellExecute lets the operating system shell open the folder.
            if (Directory.Exists(Path))
            {
                Process.Start(new ProcessStartInfo(Path) { UseShellExecute = true });
            }
        }

        public void Close()
        {
            // Raises RequestClose with this instance so the subscribed view can close itself.
            RequestClose(this);
        }
    }
}
