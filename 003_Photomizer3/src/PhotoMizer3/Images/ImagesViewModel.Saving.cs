/*
 * Saves images from the view model, either through a file dialog or into a fixed save directory,
 * and holds the state those saves read. The three save commands are each created on first access
 * and bind an execute method to a can-execute check. The directory-based saves ask before creating
 * a missing save directory and build a frame job from CurrentXmlProfile. They then hand the chosen
 * images to a batch processor along with SaveDir and TargetFileFormat. Every check that is shown
 * refuses to run while GetCurrentOperation is non-null, so only one save runs at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using LORRONIX.ImageProcessor2.Interop;
using System.IO.IsolatedStorage;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using LORRONIX;
using System.Windows.Threading;
using System.Windows.Interop;
namespace PhotoMizer3.Images
{
    partial class ImagesViewModel : Photomizer3.Common.NotifyPropertyChangedBase
{
    public string CurrentXmlProfile
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return (string) currentXmlProfile;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        string profile;
        // The stored profile is the assigned value wrapped between two looked-up strings, so
        // reading the property back does not return the raw value that was assigned.
        profile=(string)LookupString(19528);
        profile=(string)ConcatStrings((object)profile,(object)value);
        profile=(string)ConcatStrings((object)profile,LookupString(19672));
        currentXmlProfile=profile;
        RaisePropertyChanged(this,LookupString(19718));
      }
    }
    public LORRONIX.ImageProcessor2.Interop.ImageFileFormat TargetFileFormat
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return targetFileFormat;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        targetFileFormat=value;
        // TargetFileFormatString is computed from this property and has no setter, so any refresh
        // of it has to come from notifications raised here.
        RaisePropertyChanged(this,LookupString(19756));
        RaisePropertyChanged(this,LookupString(19792));
      }
    }
    public Boolean PreventEnteringFromSleep
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return (Boolean)preventEnteringFromSleep;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        preventEnteringFromSleep=value;
        RaisePropertyChanged(this,LookupString(19840));
      }
    }
    public string TargetFileFormatString
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
          // Each listed format maps to its own looked-up string, and any other enum value returns
          // null, so bindings and callers must tolerate null.
          switch(TargetFileFormat)
          {
            case ImageFileFormat.Png:
              return (string)LookupString(19892);
            case ImageFileFormat.Jpeg:
              return (string)LookupString(19902);
            case ImageFileFormat.Bmp:
              return (string)LookupString(19912);
            case ImageFileFormat.Gif:
              return (string)LookupString(19922);
            case ImageFileFormat.Tiff:
              return (string)LookupString(19932);
            case ImageFileFormat.Jpeg_xr:
              return (string)LookupString(19944);
            default:
              return null;
          }
      }
    }
    public ImageViewModel CurrentImage
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return (ImageViewModel)currentImage;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // When a different image takes over, the outgoing one drops its bitmap, frame, preview
        // bitmap, preview frame and preview metadata. Assigning the same image again skips this
        // and keeps its loaded data.
        if(currentImage!=null && currentImage!=(object)value)
        {
          SetBitmap(currentImage,(object)null);
          SetFrame(currentImage,(object)null);
          SetPreviewBitmap(currentImage,(object)null);
          SetPreviewFrame(currentImage,(object)null);
          SetPreviewMetaData(currentImage,(object)null);
        }
        currentImage=value;
        RaisePropertyChanged(this,LookupString(19954));
        // The can-execute checks read CurrentImage, so the commands are re-evaluated after every
        // assignment, null included.
        InvalidateCommands();
        if(currentImage!=null)
        {
          // The handler runs only for a non-null image and receives the local path of that image's
          // file.
          InvokeImageHandler((object)currentImageChangedHandler,(object)this,currentImage,GetLocalPath(GetFile(currentImage)));
        }
      }
    }
    public Boolean LoadThumbnails
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return (Boolean)loadThumbnails;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        loadThumbnails=value;
        RaisePropertyChanged(this,LookupString(15696));
      }
    }
    public virtual ICommand SaveFileCommand
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // The command is created once and reused, so its delegates stay bound to this instance.
        if(saveFileCommand==null)
        {
          saveFileCommand=new Photomizer3.Common.StandardCommand(new Action<object>(ExecuteSaveFile),new Predicate<object>(CanSaveFile));
        }
        return (ICommand)saveFileCommand;
      }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ExecuteSaveFile(object parameter)
    {
      IFrameJob frameJob;
      IList<ImageViewModel> images;
      string message;
      MessageBoxResult result;
      if(!DirectoryExists((object)SaveDir))
      {
        message=(string)FormatString(Translate(GetTranslationManager(),LookupString(19982)),(object)SaveDir);
        result=System.Windows.MessageBoxResult.None;
        // With no message handler registered, the result stays None and the save is abandoned
        // rather than creating the folder without asking.
        if(showMessageHandler!=null)
        {
          result=RaiseShowMessage(message,MessageBoxButton.OKCancel,System.Windows.MessageBoxImage.Asterisk,System.Windows.MessageBoxResult.OK,System.Windows.MessageBoxOptions.DefaultDesktopOnly);
        }
        if(result!=System.Windows.MessageBoxResult.OK)
        {
          return;
        }
        // The directory is created only after the user confirms with OK.
        CreateDirectory((object)SaveDir);
      }
      // The job is built from the wrapped profile string held by CurrentXmlProfile, not from the
      // raw value that was assigned.
      frameJob=((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(CurrentXmlProfile,null);
      images=new List<ImageViewModel>();
      // The keep-subdirectories setting is copied onto the image before queuing, so the processor
      // reads it per image.
      CurrentImage.KeepOutputSubdirectorys=GetKeepOutputSubdirectories(GetSettings());
      images.Add(CurrentImage);
      // A one-element list goes to the batch processor in SAVING mode. Because the operation is
      // now set, every can-execute check shown returns false until it is cleared.
      SetCurrentOperation(new PhotomizerQuickPrint.PrintBatchProcessor(this,IP2ViewModel.IP2BatchType.SAVING,images,frameJob,new System.Uri(SaveDir),TargetFileFormat));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool CanSaveFile(object parameter)
    {
      // This is enabled only when no operation is running and an image is selected.
      if(GetCurrentOperation()==null && CurrentImage!=null)
      {
        return true;
      }
      return false;
    }
    public virtual ICommand SaveAsFileCommand
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if(saveAsFileCommand==null)
        {
          saveAsFileCommand=new Photomizer3.Common.StandardCommand(new Action<object>(ExecuteSaveAsFile),new Predicate<object>(CanSaveAsFile));
        }
        return (ICommand)saveAsFileCommand;
      }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ExecuteSaveAsFile(object parameter)
    {
      SaveFileDialog dialog;
      Nullable<Boolean> dialogResult;
      string directory,fileName;
      dialog=new SaveFileDialog();
      // A non-null parameter opens the dialog in the current image's own folder. A null parameter
      // opens it in SaveDir, which falls back to My Pictures first.
      if(parameter!=null)
      {
        directory=(string)GetDirectoryName(GetLocalPath(GetFile((object)CurrentImage)));
        if(DirectoryExists((object)directory))
        {
          SetInitialDirectory((object)dialog,(object)directory);
        }
      }
      else
      {
        try
        {
          if(!DirectoryExists((object)SaveDir))
          {
            SaveDir=(string)GetFolderPath(System.Environment.SpecialFolder.MyPictures);
          }
        }
        catch
        {
          // If checking SaveDir throws, it is reset to My Pictures just as if it were missing.
          SaveDir=(string)GetFolderPath(System.Environment.SpecialFolder.MyPictures);
        }
        if(DirectoryExists((object)SaveDir))
        {
          SetInitialDirectory((object)dialog,(object)SaveDir);
        }
      }
      // The default extension comes from the current image's file, so a name typed without an
      // extension keeps the source type.
      SetDefaultExt((object)dialog,GetExtension(GetLocalPath(GetFile((object)CurrentImage))));
      SetFilterIndex((object)dialog,SaveFileFilterIndex);
      try
      {
        SetFilter((object)dialog,Translate(GetTranslationManager(),LookupString(20042)));
      }
      catch(System.Exception)
      {
        // If getting the translated filter throws, the fixed SaveFileFilter is used instead.
        SetFilter((object)dialog,(object)SaveFileFilter);
      }
      SetDialogFileName((object)dialog,GetImageFileNameWithoutExtension((object)CurrentImage));
      dialogResult=dialog.ShowDialog((System.Windows.Window)dialogOwner);
      // A null or false dialog result, such as a cancel, leaves without saving.
      if(!dialogResult.HasValue || !dialogResult.Value)
      {
        return;
      }
      fileName=(string)GetDialogFileName((object)dialog);
      // Uri's constructor throws on a string it cannot parse, so an unusable name stops here
      // before any saver is created.
      new System.Uri(fileName);
      // Save-as writes the single image to the exact chosen path with ImageItemSaver instead of
      // going through the batch processor.
      SetCurrentOperation(new ImageItemSaver(this,CurrentImage,fileName));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool CanSaveAsFile(object parameter)
    {
      if(GetCurrentOperation()==null && CurrentImage!=null)
      {
        return true;
      }
      return false;
    }
    public System.Windows.Input.ICommand SaveFilesCommand
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if(saveFilesCommand==null)
        {
          saveFilesCommand=new Photomizer3.Common.StandardCommand(new System.Action<Object>(ExecuteSaveFiles),new System.Predicate<Object>(CanSaveFiles));
        }
        return (System.Windows.Input.ICommand)saveFilesCommand;
      }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ExecuteSaveFiles(object parameter)
    {
      IFrameJob frameJob;
      IList<ImageViewModel> images;
      string message;
      MessageBoxResult result;
      IEnumerator<ImageViewModel> enumerator;
      if(!DirectoryExists((object)SaveDir))
      {
        message=(string)FormatString(Translate(GetTranslationManager(),LookupString(19982)),(object)SaveDir);
        result=System.Windows.MessageBoxResult.None;
        if(showMessageHandler!=null)
        {
          result=RaiseShowMessage(message,MessageBoxButton.OKCancel,System.Windows.MessageBoxImage.Asterisk,System.Windows.MessageBoxResult.OK,System.Windows.MessageBoxOptions.DefaultDesktopOnly);
        }
        if(result!=System.Windows.MessageBoxResult.OK)
        {
          return;
        }
        CreateDirectory((object)SaveDir);
      }
      frameJob=((HDX4ImageProcessor)imageProcessor).CreateFrameJobFromXml(CurrentXmlProfile,null);
      images=new List<ImageViewModel>();
      // Walking the enumerator by hand with a finally block disposes it even if a step throws, as
      // foreach would.
      enumerator=Images.GetEnumerator();
      try
      {
        while(MoveNext((object)enumerator))
        {
          ImageViewModel image;
          image=(ImageViewModel)enumerator.Current;
          // Only checked images are collected. With three images and only the second checked, the
          // list holds one entry.
          if(IsImageChecked((object)image))
          {
            // Each queued image gets the same keep-subdirectories setting, read anew per image.
            image.KeepOutputSubdirectorys=GetKeepOutputSubdirectories(GetSettings());
            images.Add(image);
          }
        }
      }
      finally
      {
        if(enumerator!=null)
        {
          Dispose((object)enumerator);
        }
      }
      // This works like the single save but passes every checked image into SaveDir in
      // TargetFileFormat.
      SetCurrentOperation(new PhotomizerQuickPrint.PrintBatchProcessor(this,IP2ViewModel.IP2BatchType.SAVING,images,frameJob,new System.Uri(SaveDir),TargetFileFormat));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool CanSaveFiles(object parameter)
    {
      // This is disabled while an operation runs, when the collection is empty, or when no image
      // is checked.
      if(GetCurrentOperation()!=null)
      {
        return false;
      }
      if(GetCollectionCount((object)Images)<=0)
      {
        return false;
      }
      // The checked-filter delegate is created on first use and cached in a static field for later
      // calls.
      if(System.Linq.Enumerable.Count<ImageViewModel>(System.Linq.Enumerable.Where<ImageViewModel>((IEnumerable<ImageViewModel>)Images,ImagesViewModel.IsCheckedFilter.Predicate ?? (ImagesViewModel.IsCheckedFilter.Predicate=new System.Func<ImageViewModel,bool>(ImagesViewModel.IsCheckedFilter.Instance.IsChecked))))>0)
      {
        return true;
      }
      return false;
    }
    public ICommand SaveAllFilesCommand
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // This is created lazily and reused like the other save commands.
        if(saveAllFilesCommand==null)
        {
          saveAllFilesCommand=new Photomizer3.Common.StandardCommand(new System.Action<Object>(ExecuteSaveAllFiles),new System.Predicate<Object>(CanSaveAllFiles));
        }
        return (System.Windows.Input.ICommand)saveAllFilesCommand;
      }
    }
}
}
