/*
 * Tracks progress while a list of image view models loads, exposing bindable properties for a
 * progress display. The constructor copies the given list into an observable collection, which
 * sets the progress range from 0 to the number of images. Assigning Current then moves Progress to
 * that image's 1-based position and notifies its file name and index. Each setter raises change
 * notifications through the base class, and closing goes to handlers registered with
 * SetCloseHandler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using IP2Views;
using PhotoMizer3.Main;
using PhotoMizer3.Images;


namespace Photomizer.People
{
    class ImageLoadingViewModel : Photomizer3.Common.NotifyPropertyChangedBase, ICloseable
    {
        #region Private Variables

        private ObservableCollection<ImageViewModel> imageViewModels;
        private object currentFile = null;
        private bool isVisible = false;
        private double progress = 0.0;
        private double progressMin = 0.0;
        private double progressMax = 0.0;

        #endregion

        #region Events

        public event CloseHandler RequestClose;

        #endregion

        #region Constructor
        public ImageLoadingViewModel(IList<ImageViewModel> images)
        {
            imageViewModels = new ObservableCollection<ImageViewModel>();
            // Copies the caller's list, so later changes to that list do not reach this
            // collection.
            this.ImageViewModels = new ObservableCollection<ImageViewModel>(images);
            this.IsVisible = true;
            this.ProgressMin = 0.0;
            this.ProgressMax = this.ImageViewModels.Count;
            this.Progress = 0.0;
        }
        #endregion

        #region Public Properties

        public MainViewModel MainVM { get { return MainViewModel.MainVM; } }
        public ImagesViewModel ImagesViewModel { get { return MainVM.ImagesViewModel; } }

        public ObservableCollection<ImageViewModel> ImageViewModels
        {
            get { return imageViewModels; }
            set
            {
                imageViewModels = value;
                this.OnPropertyChanged("CurrentFileName");
                this.OnPropertyChanged("Progress");
                this.ProgressMin = 0.0;
                // The range is one step per image, so 5 images give a bar from 0 to 5.
                this.ProgressMax = this.ImageViewModels.Count;
                this.Progress = 0.0;
            }
        }

        public ImageViewModel Current
        {
            get
            {
                // The field is typed object, but the only writer is this setter, so the cast
                // holds.
                return (ImageViewModel)currentFile;
            }
            set
            {
                this.currentFile = value;
                this.OnPropertyChanged("Current");
                this.OnPropertyChanged("CurrentFile");
                this.OnPropertyChanged("CurrentFileName");
                // Progress follows the 1-based position, so selecting the third of 5 images sets
                // Progress to 3 of 5.
                this.Progress = this.CurrentFile;
            }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                this.OnPropertyChanged("IsVisible");
            }
        }

        public string CurrentFileName
        {
            get
            {
                if (this.Current != null && this.Current.File != null)
                    return Current.File.LocalPath;
                else
                    return null;
            }
        }

        public int CurrentFile
        {
            // Gives 0 when nothing is current; an image not in the collection gets IndexOf -1,
            // which also yields 0.
            get { return (this.Current != null ? this.ImageViewModels.IndexOf(this.Current) + 1 : 0); }
        }

        public int Count
        {
            // Gives 0 rather than throwing when the collection is null.
            get { return (this.ImageViewModels != null ? this.ImageViewModels.Count : 0); }

        }

        public double Progress
        {
            get { return progress; }
            set
            {
                progress = value;
                this.OnPropertyChanged("Progress");
            }
        }

        public double ProgressMin
        {
            get { return progressMin; }
            set
            {
                progressMin = value;
                this.OnPropertyChanged("ProgressMin");
            }

        }
        public double ProgressMax
        {
            get { return progressMax; }
            set
            {
                progressMax = value;
                this.OnPropertyChanged("ProgressMax");
            }

        }

        #endregion

        #region Public Methods

        public void Close()
        {
            // Passes this view model to every handler added through SetCloseHandler.
            this.RequestClose(this);
        }

        public void SetCloseHandler(CloseHandler handler)
        {
            this.RequestClose += handler;
        }

        #endregion

    }
}
