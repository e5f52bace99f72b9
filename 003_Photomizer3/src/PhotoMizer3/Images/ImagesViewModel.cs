/*
 * Keeps the state of an image list for a WPF photo converter: the ImageViewModel items, the
 * current image, directories, file filters and processing flags, which bound views read through
 * property-change notifications. Work on images runs as a single current CancelableOperation.
 * SetCurrentOperation stores it and drives IsSingleProcessing, IsProcessing and command
 * availability, and Abort signals it to cancel. Adding files builds ImageViewModel items and hands
 * them to a MultiImageInfoExtractor. Choosing a current image starts a ThumbnailLoader or
 * refreshes the preview, and render requests build a frame job run by a BorderPreviewExecutor.
 * Events with hand-written add/remove let views answer saves, destinations and messages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Runtime.CompilerServices;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;

namespace PhotoMizer3.Images
{
	internal partial class ImagesViewModel : Photomizer3.Common.NotifyPropertyChangedBase
	{
		public object object1;

		public object object2;

		public object object3;

		public object object4;

		/// <summary>
		/// The running operation, read and written only through GetCurrentOperation and
		/// SetCurrentOperation; null means nothing is running, which is what CanAbort tests.
		/// </summary>
		internal object currentOperation;

		public bool flag1;

		private object jobViewModel;

		/// <summary>
		/// Backing list for Images; the constructor creates it empty, so the collection exists
		/// before any file is added.
		/// </summary>
		private ObservableCollection<ImageViewModel> images;

		private double progress;

		private bool isProcessing;

		private bool isMultiProcessing;

		private bool isSingleProcessing;

		private object saveDir;

		private object inputDir;

		private float compressionRatio;

		private int saveFileFilterIndex;

		private object saveFileFilter;

		private int openFileFilterIndex;

		private object openFileFilter;

		private object openFileFilterDirectory;

		private uint thumbnailSize;

		private object object5;

		private ImageFileFormat targetFileFormat;

		private bool flag2;

		private object object6;

		private bool flag3;

		private object object7;

		private object object8;

		private object object9;

		private object object10;

		private object object11;

		private object object12;

		private object object13;

		private object object14;

		/// <summary>
		/// Private delegate fields back the public events below through custom add/remove
		/// accessors, so raising code checks these fields for null before invoking.
		/// </summary>
		private ShowMessageHandler showMessageHandler;

		private PathHandler saveDirChangedHandler;

		private PathHandler inputDirChangedHandler;

		private ImagePathHandler currentImageChangedHandler;

		private ImageSavedHandler batchImageSavedHandler;

		private PrepareSaveHandler batchImagePrepareSaveHandler;

		private RequestDestinationHandler batchImageRequestDestinationHandler;

		private BatchImageProgressHandler batchImageProgressHandler;

		private BatchProgressHandler batchProgressHandler;

		private BatchCompletedHandler batchRequestedHandler;

		private BatchCompletedHandler batchEndedHandler;

		private BatchErrorHandler batchImageConfirmHandler;

		private ImagePathHandler imageLoadingSucceededHandler;

		private ImagePathHandler imageLoadingCanceledHandler;

		private ImageStartedHandler imageLoadingProgressedHandler;

		private ImagePathHandler imageSavingSucceededHandler;

		private ImagePathHandler imageSavingCanceledHandler;

		private ImageStartedHandler itemProgressHandler;

		private ImagePathHandler itemStatusHandler;

		private ImagePathHandler itemMessageHandler;

		private ImageStartedHandler progressHandler;

		private ImagesHandler itemListHandler;

		private ImagesProcessedHandler itemListChangedHandler;

		private ImagesHandler imagesAddedHandler;

		private ImagesHandler imagesCollectionChangedHandler;

		private ImageProgressHandler requestToAnalyseHandler;

		private ErrorHandler imageProcessedHandler;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		internal CancelableOperation GetCurrentOperation()
		{
			// A direct cast: whatever was stored by SetCurrentOperation comes back unchanged, and
			// null stays null.
			return (CancelableOperation)this.currentOperation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		internal void SetCurrentOperation(CancelableOperation e)
		{
			// Replacing the field drops the reference to any earlier operation; a new operation
			// started while another runs takes its place here.
			this.currentOperation = e;
			// IsSingleProcessing follows whether an operation is set. Its setter also zeroes
			// Progress and copies the value into IsProcessing, so clearing the operation resets
			// the progress bar and the busy flag.
			if (this.currentOperation == null)
			{
				this.IsSingleProcessing = false;
			}
			else
			{
				this.IsSingleProcessing = true;
			}
			// Re-evaluates commands such as Abort, whose CanAbort depends on the field just
			// changed.
			InvalidateCommands();
		}

		public ConvertJobViewModel JobViewModel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (ConvertJobViewModel)this.jobViewModel;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.jobViewModel = value;
				RaisePropertyChanged(this, "JobViewModel");
			}
		}

		public ObservableCollection<ImageViewModel> Images
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.images;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.images = value;
				// Notifies through the base OnPropertyChanged, while the other properties use
				// RaisePropertyChanged(this, name); replacing the collection rebinds the list
				// view.
				base.OnPropertyChanged("Images");
			}
		}

		public double Progress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.progress;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.progress = value;
				RaisePropertyChanged(this, "Progress");
			}
		}

		public bool IsProcessing
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isProcessing;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isProcessing = value;
				RaisePropertyChanged(this, "IsProcessing");
				// Commands are refreshed on every change of the busy state, so buttons enable or
				// disable as work starts and stops.
				InvalidateCommands();
			}
		}

		public bool IsMultiProcessing
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isMultiProcessing;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isMultiProcessing = value;
				RaisePropertyChanged(this, "IsMultiProcessing");
				InvalidateCommands();
				// Writes its own value into IsProcessing. IsProcessing therefore reflects
				// whichever of IsMultiProcessing or IsSingleProcessing was set last, not both
				// together.
				this.IsProcessing = value;
			}
		}

		public bool IsSingleProcessing
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isSingleProcessing;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isSingleProcessing = value;
				// Each start or end of single processing restarts progress at 0.0 before the view
				// is told about the new state.
				this.Progress = 0.0;
				RaisePropertyChanged(this, "IsSingleProcessing");
				InvalidateCommands();
				this.IsProcessing = value;
			}
		}

		public string SaveDir
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)this.saveDir;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.saveDir = value;
				// Subscribers to SaveDirChanged run after the new path is stored but before the
				// property-change notification, so they can already read SaveDir.
				this.OnSaveDirChanged((string)this.saveDir);
				RaisePropertyChanged(this, "SaveDir");
			}
		}

		public string InputDir
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)this.inputDir;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.inputDir = value;
				// Follows the same order as SaveDir: field first, then InputDirChanged
				// subscribers, then binding notification.
				this.OnInputDirChanged((string)this.inputDir);
				RaisePropertyChanged(this, "InputDir");
			}
		}

		public float CompressionRatio
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.compressionRatio;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.compressionRatio = value;
				RaisePropertyChanged(this, "CompressionRatio");
			}
		}

		public int SaveFileFilterIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.saveFileFilterIndex;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.saveFileFilterIndex = value;
				RaisePropertyChanged(this, "SaveFileFilterIndex");
			}
		}

		public string SaveFileFilter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)this.saveFileFilter;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.saveFileFilter = value;
				RaisePropertyChanged(this, "SaveFileFilter");
			}
		}

		public int OpenFileFilterIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.openFileFilterIndex;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.openFileFilterIndex = value;
				RaisePropertyChanged(this, "OpenFileFilterIndex");
			}
		}

		public string OpenFileFilter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)this.openFileFilter;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.openFileFilter = value;
				RaisePropertyChanged(this, "OpenFileFilter");
			}
		}

		public string OpenFileFilterDirectory
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)this.openFileFilterDirectory;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.openFileFilterDirectory = value;
				RaisePropertyChanged(this, "OpenFileFilterDirectory");
			}
		}

		public uint ThumbnailSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.thumbnailSize;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.thumbnailSize = value;
				RaisePropertyChanged(this, "ThumbnailSize");
			}
		}
	
		/// <summary>The extensions WPFInterop.GetFormatFromPath knows: the images a folder, a drop or the command line adds.</summary>
		internal const string ImageExtensions = "bmp|ico|jpg|jpeg|gif|png|tif|tiff|jpegxr|hdp|wdp|raw|orf|3fr|raf|nrw|dng|arw|nef|x3f|srw|pef|rw2|mrw|mdc|mef|cr2|dcr|erf|crw|mos|sr2";

		/// <summary>
		/// Created in the constructor as an HDX4ImageProcessor; StartPreview casts it back to that
		/// type, and BackgroundThreadManager exposes it through an interface.
		/// </summary>
		internal object imageProcessor;

		private object currentXmlProfile;

		private bool preventEnteringFromSleep;

		private object currentImage;

		private bool loadThumbnails;

		private object dialogOwner;

		/// <summary>
		/// Backing fields for the commands, grouped on one line; abortCommand pairs with the Abort
		/// and CanAbort methods below.
		/// </summary>
		private object saveFileCommand, saveAsFileCommand, saveFilesCommand, saveAllFilesCommand, loadDirectoryCommand, loadFilesCommand, loadFileCommand, abortCommand;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImagesViewModel()
		{
			// The processor and the empty image list are set up first, so properties and handlers
			// that touch them work once construction ends.
			this.imageProcessor = new HDX4ImageProcessor();
			this.images = new ObservableCollection<ImageViewModel>();
			// OpenFileFilterDirectory starts as the pipe-separated ImageExtensions list.
			this.openFileFilterDirectory = ImageExtensions;
			this.thumbnailSize = 256;
			this.LoadThumbnails = true;
			this.CurrentXmlProfile = "";
			// Subscribing here makes every change of the current image run LoadCurrentImage, so
			// selecting an item triggers loading or preview work.
			this.CurrentImageChanged += LoadCurrentImage;
		}

		/// <summary>
		/// The selected image gets its frame and bitmap (the list's items hold only thumbnails and metadata); one loaded already (webcam) without a preview gets it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadCurrentImage(object sender, ImageViewModel image, string path)
		{
			// A missing Frame means the full image was never loaded. The loader becomes the
			// current operation, so the view shows single processing and the load can be aborted.
			if (image.Frame == null)
				SetCurrentOperation(new ThumbnailLoader(this, image));
			else if (image.PreviewBitmap == null)
				JobViewModel.UpdatePreview();
		}

		/// <summary>
		/// Exposes the processor under the IBackgroundThreadManager interface by casting the same
		/// object stored in imageProcessor.
		/// </summary>
		public IBackgroundThreadManager BackgroundThreadManager
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (IBackgroundThreadManager)this.imageProcessor; }
		}

		/// <summary>
		/// Alias of CurrentImage, so setting it goes through the same CurrentImage path.
		/// </summary>
		public ImageViewModel SelectedImage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return CurrentImage; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { CurrentImage = value; }
		}

		public int SelectedIndex
		{
			// IndexOf gives -1 when CurrentImage is null or not in Images.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Images.IndexOf(CurrentImage); }
			// An out-of-range index clears the selection instead of throwing. With three images,
			// an index of 3 or -1 sets CurrentImage to null.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { CurrentImage = value >= 0 && value < Images.Count ? Images[value] : null; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSaveDirChanged(string path)
		{
			// Raised only when someone subscribed.
			if (saveDirChangedHandler != null)
				InvokePathHandler(saveDirChangedHandler, this, path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnInputDirChanged(string path)
		{
			if (inputDirChangedHandler != null)
				InvokePathHandler(inputDirChangedHandler, this, path);
		}

		public event PathHandler SaveDirChanged { add { saveDirChangedHandler += value; } remove { saveDirChangedHandler -= value; } }

		public event PathHandler InputDirChanged { add { inputDirChangedHandler += value; } remove { inputDirChangedHandler -= value; } }

		public event ImageSavedHandler BatchImageSaved { add { batchImageSavedHandler += value; } remove { batchImageSavedHandler -= value; } }

		public event PrepareSaveHandler BatchImagePrepareSave { add { batchImagePrepareSaveHandler += value; } remove { batchImagePrepareSaveHandler -= value; } }

		public event RequestDestinationHandler BatchImageRequestDestination { add { batchImageRequestDestinationHandler += value; } remove { batchImageRequestDestinationHandler -= value; } }

		public event ShowMessageHandler ShowMessage { add { showMessageHandler += value; } remove { showMessageHandler -= value; } }

		/// <summary>
		/// Unlike the other events, ImagesLoaded does not touch a field directly but goes through
		/// AddItemListChangedHandler and RemoveItemListChangedHandler.
		/// </summary>
		public event ImagesProcessedHandler ImagesLoaded { add { AddItemListChangedHandler(value); } remove { RemoveItemListChangedHandler(value); } }

		public event ImagePathHandler CurrentImageChanged { add { currentImageChangedHandler += value; } remove { currentImageChangedHandler -= value; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private MessageBoxResult RaiseShowMessage(string message, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
		{
			// Hands the message-box arguments to the ShowMessage subscribers through
			// InvokeMessageBox and returns their MessageBoxResult to the caller.
			return InvokeMessageBox(showMessageHandler, this, message, button, icon, defaultResult, options);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void OnImageSaved(IP2ViewModel.IP2BatchType batchType, IList<ImageViewModel> images, ImageViewModel image, Uri targetPath)
		{
			if (batchImageSavedHandler != null)
				batchImageSavedHandler(this, batchType, images, image, targetPath);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool OnPrepareSave(IList<ImageViewModel> images, ImageViewModel image, ref IFrameJob job, ref Uri destination, ref ImageFileFormat format)
		{
			// Without a subscriber, saving proceeds (true). A subscriber can veto by returning
			// false and can replace the job, destination and format through the ref parameters.
			// With several subscribers, the delegate's result is the last one's return value.
			return batchImagePrepareSaveHandler == null || batchImagePrepareSaveHandler(this, images, image, ref job, ref destination, ref format);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Abort(object e)
		{
			// Cancellation is only signalled here; the current operation is not cleared, so
			// CanAbort stays true until the operation is reset.
			if (GetCurrentOperation() != null)
				SignalCancelation(GetCurrentOperation());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CanAbort(object e)
		{
			return GetCurrentOperation() != null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddImageFromFile(string path)
		{
			LoadFile(path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddImages(Tuple<string, string>[] files)
		{
			AddFiles(new List<Tuple<string, string>>(files));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddFiles(List<Tuple<string, string>> files)
		{
			// Items are collected first and handed over as one list, so a single extraction
			// operation covers the whole batch.
			IList<ImageViewModel> list = new List<ImageViewModel>();
			foreach (Tuple<string, string> file in files)
			{
				ImageViewModel image = new ImageViewModel();
				// Item1 is the file path, parsed as a Uri. Item2 is kept as the image's relative
				// folder path, for example the subfolder a file came from when a directory was
				// added.
				Uri uri = new Uri(file.Item1);
				SetImageFile(image, uri);
				SetImageFileName(image, GetPathFileName(file.Item1));
				SetImageFileNameWithoutExtension(image, GetPathFileNameWithoutExtension(file.Item1));
				// The format is derived from the local path of the Uri, so it depends on the file
				// extension.
				SetImageFileFormat(image, GetFormatFromPath(GetLocalPath(uri)));
				SetRelativeFolderPath(image, file.Item2);
				list.Add(image);
			}
			// An empty input starts no operation, leaving the current operation and processing
			// flags unchanged.
			if (list.Count > 0)
				ExtractThumbnails(list);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ExtractThumbnails(IList<ImageViewModel> list)
		{
			// Runs metadata and thumbnail extraction for the list as the current operation; the
			// true argument is passed through unchanged to MultiImageInfoExtractor.
			SetCurrentOperation(new MultiImageInfoExtractor(this, list, true));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Save(ImageViewModel image)
		{
			// Starts a ThumbnailLoader for the image as the current operation, the same call
			// LoadCurrentImage makes when an image has no frame.
			SetCurrentOperation(new ThumbnailLoader(this, image));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StartPreviewRender(ImageViewModel image, string transforms)
		{
			StartPreview(image, transforms, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StartFullRender(ImageViewModel image, string transforms)
		{
			StartPreview(image, transforms, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartPreview(ImageViewModel image, string transforms, bool fullRender)
		{
			// Rendering needs a loaded frame; with no image or no frame, the call returns without
			// starting an operation.
			if (image == null || image.Frame == null)
				return;
			// The transforms string is placed between two fixed fragments to form the XML the
			// processor turns into an IFrameJob; the second argument to CreateFrameJobFromXml is
			// null.
			IFrameJob job = ((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml((string)LookupString(19528) + transforms + (string)LookupString(19672), null);
			// The same executor serves preview and full renders; fullRender selects between them,
			// and the raw transforms string travels along with the job.
			SetCurrentOperation(new BorderPreviewExecutor(this, image, job, fullRender, transforms));
		}

		private sealed class IsCheckedFilter
		{
			/// <summary>
			/// A shared instance whose IsChecked method can serve as the predicate for selecting
			/// checked images; Predicate is a static slot for caching such a delegate.
			/// </summary>
			public static readonly IsCheckedFilter Instance = new IsCheckedFilter();

			public static Func<ImageViewModel, bool> Predicate;

			internal bool IsChecked(ImageViewModel x)
			{
				return x.IsChecked;
			}
		}

		private sealed class BatchRequestState
		{
			public IList<ImageViewModel> imagesViewModel;
		}

		/// <summary>
		/// Pairs a batch request's list with a loop index, so HasSameFile can match images against
		/// one item of that list.
		/// </summary>
		private sealed class BatchRequestLoopState
		{
			public BatchRequestState requestState;

			public int i;

			internal bool HasSameFile(ImageViewModel x)
			{
				// Reads requestState and i when called, not when the state was created, so
				// advancing i changes which batch item is compared. Matching uses == on the File
				// values.
				return x.File == requestState.imagesViewModel[i].File;
			}
		}

		private sealed class ImageLoadedState
		{
			public ImageViewModel imageViewModel;

			internal bool HasSameFile(ImageViewModel x)
			{
				// Matches any image whose File equals that of the stored imageViewModel, for
				// finding the list entry that corresponds to a loaded image.
				return x.File == imageViewModel.File;
			}
		}

		private sealed class GalleryImageState
		{
			public ImageViewModel imageViewModel;

			internal bool HasSameFile(ImageViewModel x)
			{
				// Same File comparison as ImageLoadedState, kept in its own type for the gallery
				// image being looked up.
				return x.File == imageViewModel.File;
			}
		}
	}
}
