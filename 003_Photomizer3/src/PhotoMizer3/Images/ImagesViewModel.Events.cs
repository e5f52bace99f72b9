/*
 * Exposes the view model's image events and a set of object-typed static helpers. Each event keeps
 * its subscribers in a backing delegate field that its add and remove accessors update with a
 * lock-free compare-and-swap loop. Each On... method invokes that field when it is non-null.
 * AddImageToGallery connects the two sides: it adds an image to Images when no equal or same-file
 * entry exists, raises a property change, and then fires the RequestToAnalyse subscribers. The
 * remaining static helpers cast their object arguments to concrete types and forward to WPF, file
 * system, resource-table or translation calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Ralbevel.Localization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;
using LORRONIX.ImageProcessor2.Interop;
using IImageFrame = LORRONIX.ImageProcessor2.Interop.IImageFrame;
using LORRONIX.ImageProcessor2;
using System.Threading;

namespace PhotoMizer3.Images
{
  internal partial class ImagesViewModel : Photomizer3.Common.NotifyPropertyChangedBase
  {
    /// <summary>
    /// Subscribers live in imagesAddedHandler. The add loop copies the field, builds the combined
    /// delegate from that copy, and swaps it in only if the field still holds the copy.
    /// CompareExchange returns the value it found, so a mismatch means another thread changed the
    /// field in between and the loop retries. For example, when two adds race, each retries until
    /// both subscribers are kept.
    /// </summary>
    public event ImagesViewModel.ImagesHandler ImagesAdded
    {
      [MethodImpl(MethodImplOptions.NoInlining)] add
      {
        ImagesViewModel.ImagesHandler snapshot,
        updated;
        do
        {
          snapshot = this.imagesAddedHandler;
          updated = (ImagesViewModel.ImagesHandler) CombineDelegates((object) snapshot, (object) value);
          updated = (ImagesViewModel.ImagesHandler) Interlocked.CompareExchange<ImagesViewModel.ImagesHandler>(ref this.imagesAddedHandler, updated, snapshot);
        }
        while ((object) snapshot != (object) updated);
      }
      // Mirrors add and recomputes the removal from a fresh copy on every retry, so a concurrent
      // add or remove is not overwritten.
      [MethodImpl(MethodImplOptions.NoInlining)] remove
      {
        ImagesViewModel.ImagesHandler snapshot,
        updated;
        do
        {
          snapshot = this.imagesAddedHandler;
          updated = (ImagesViewModel.ImagesHandler) RemoveDelegate((object) snapshot, (object) value);
          updated = (ImagesViewModel.ImagesHandler) Interlocked.CompareExchange<ImagesViewModel.ImagesHandler>(ref this.imagesAddedHandler, updated, snapshot);
        }
        while ((object) snapshot != (object) updated);
      }
    }

    /// <summary>
    /// Passes the list to subscribers unchanged; with no subscribers the call does nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnImagesAdded(IList<ImageViewModel> images)
    {
      if (this.imagesAddedHandler == null)
        return;
      this.imagesAddedHandler(this, images);
    }

    /// <summary>
    /// Uses the same compare-and-swap pattern as ImagesAdded, over imagesCollectionChangedHandler.
    /// </summary>
    public event ImagesViewModel.ImagesHandler ImagesCollectionChanged
    {
      [MethodImpl(MethodImplOptions.NoInlining)] add
      {
        ImagesViewModel.ImagesHandler snapshot,
        updated;
        do
        {
          snapshot = this.imagesCollectionChangedHandler;
          updated = (ImagesViewModel.ImagesHandler) CombineDelegates((object) snapshot, (object) value);
          updated = (ImagesViewModel.ImagesHandler) Interlocked.CompareExchange<ImagesViewModel.ImagesHandler>(ref this.imagesCollectionChangedHandler, updated, snapshot);
        }
        while ((object) snapshot != (object) updated);
      }
      [MethodImpl(MethodImplOptions.NoInlining)] remove
      {
        ImagesViewModel.ImagesHandler snapshot,
        updated;
        do
        {
          snapshot = this.imagesCollectionChangedHandler;
          updated = (ImagesViewModel.ImagesHandler) RemoveDelegate((object) snapshot, (object) value);
          updated = (ImagesViewModel.ImagesHandler) Interlocked.CompareExchange<ImagesViewModel.ImagesHandler>(ref this.imagesCollectionChangedHandler, updated, snapshot);
        }
        while ((object) snapshot != (object) updated);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnImagesCollectionChanged(IList<ImageViewModel> images)
    {
      if (this.imagesCollectionChangedHandler == null)
        return;
      this.imagesCollectionChangedHandler(this, images);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddImageToGallery(ImageViewModel image, float closeness)
    {
      // The state object carries the image so that its HasSameFile method can serve as the
      // predicate that compares every existing entry against it.
      ImagesViewModel.GalleryImageState state = new ImagesViewModel.GalleryImageState();
      state.imageViewModel = image;
      // The image is added only when the exact item is absent and no existing entry satisfies
      // HasSameFile; Count() == 0 scans the whole collection rather than stopping at the first
      // match.
      if (!this.Images.Contains(state.imageViewModel) && ((IEnumerable<ImageViewModel>) this.Images).Where<ImageViewModel>(new Func<ImageViewModel, bool>(state.HasSameFile)).Count<ImageViewModel>() == 0)
      {
        this.Images.Add(state.imageViewModel);
        // The notification is raised only when the collection actually grew.
        RaisePropertyChanged((object) this, LookupString(19132));
      }
      // Analysis is requested even when the image was already present and nothing was added.
      // Re-adding an image therefore still forwards its closeness value to subscribers.
      if (this.requestToAnalyseHandler == null)
        return;
      InvokeImageProgress((object) this.requestToAnalyseHandler, (object) this, (object) state.imageViewModel, closeness);
    }

    /// <summary>
    /// Uses the same compare-and-swap subscription loop, storing ImageProgressHandler delegates in
    /// requestToAnalyseHandler, which AddImageToGallery reads.
    /// </summary>
    public event ImagesViewModel.ImageProgressHandler RequestToAnalyse
    {
      [MethodImpl(MethodImplOptions.NoInlining)] add
      {
        ImagesViewModel.ImageProgressHandler snapshot,
        updated;
        do
        {
          snapshot = this.requestToAnalyseHandler;
          updated = (ImagesViewModel.ImageProgressHandler) CombineDelegates((object) snapshot, (object) value);
          updated = (ImagesViewModel.ImageProgressHandler) Interlocked.CompareExchange<ImagesViewModel.ImageProgressHandler>(ref this.requestToAnalyseHandler, updated, snapshot);
        }
        while ((object) snapshot != (object) updated);
      }
      [MethodImpl(MethodImplOptions.NoInlining)] remove
      {
        ImagesViewModel.ImageProgressHandler snapshot,
        updated;
        do
        {
          snapshot = this.requestToAnalyseHandler;
          updated = (ImagesViewModel.ImageProgressHandler) RemoveDelegate((object) snapshot, (object) value);
          updated = (ImagesViewModel.ImageProgressHandler) Interlocked.CompareExchange<ImagesViewModel.ImageProgressHandler>(ref this.requestToAnalyseHandler, updated, snapshot);
        }
        while ((object) snapshot != (object) updated);
      }
    }

    /// <summary>
    /// Uses the same compare-and-swap subscription loop, over imageProcessedHandler.
    /// </summary>
    public event ImagesViewModel.ErrorHandler ImageProcessed
    {
      [MethodImpl(MethodImplOptions.NoInlining)] add
      {
        ImagesViewModel.ErrorHandler snapshot,
        updated;
        do
        {
          snapshot = this.imageProcessedHandler;
          updated = (ImagesViewModel.ErrorHandler) CombineDelegates((object) snapshot, (object) value);
          updated = (ImagesViewModel.ErrorHandler) Interlocked.CompareExchange<ImagesViewModel.ErrorHandler>(ref this.imageProcessedHandler, updated, snapshot);
        }
        while ((object) snapshot != (object) updated);
      }
      [MethodImpl(MethodImplOptions.NoInlining)] remove
      {
        ImagesViewModel.ErrorHandler snapshot,
        updated;
        do
        {
          snapshot = this.imageProcessedHandler;
          updated = (ImagesViewModel.ErrorHandler) RemoveDelegate((object) snapshot, (object) value);
          updated = (ImagesViewModel.ErrorHandler) Interlocked.CompareExchange<ImagesViewModel.ErrorHandler>(ref this.imageProcessedHandler, updated, snapshot);
        }
        while ((object) snapshot != (object) updated);
      }
    }

    /// <summary>
    /// The dispatcher defaults to null and is handed to subscribers exactly as given.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnImageProcessed(ImageProcessingError e, SafeDispatcher dispatcher = null)
    {
      if (this.imageProcessedHandler == null)
        return;
      this.imageProcessedHandler(this, e, dispatcher);
    }

    /// <summary>
    /// The pattern is built from five parts, with OpenFileFilterDirectory embedded both as stored
    /// and upper-cased between looked-up strings. The input value is then tested against it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool MatchesOpenFileFilter(string value)
    {
      return IsMatch((object) value, Concat((object) new string[]
      {
        (string) LookupString(548),
        OpenFileFilterDirectory,
        (string) LookupString(562),
        (string) ToUpper((object) OpenFileFilterDirectory),
        (string) LookupString(580)
      }));
    }

    /// <summary>
    /// Asks WPF's CommandManager to re-query CanExecute for all commands; being static, it can be
    /// called without an instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InvalidateCommands()
    {
      CommandManager.InvalidateRequerySuggested();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InvokeExternalCallback()
    {
      
    }

    /// <summary>
    /// Resources are fetched by numeric id and returned as object, so callers cast the result to
    /// string.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object LookupString(int id)
    {
      return Photomizer3.Resources.StringTable.Get(id);
    }

    /// <summary>
    /// A null value counts as blank, while a non-string argument throws InvalidCastException at the
    /// cast.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsBlank(object value)
    {
      return string.IsNullOrWhiteSpace((string) value);
    }

    /// <summary>
    /// Directory.Exists returns false rather than throwing for null, empty or inaccessible paths.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool DirectoryExists(object path)
    {
      return Directory.Exists((string) path);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetFolderPath(Environment.SpecialFolder folder)
    {
      return Environment.GetFolderPath(folder);
    }

    /// <summary>
    /// The target must derive from NotifyPropertyChangedBase, or the cast throws before any
    /// notification is sent.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RaisePropertyChanged(object target, object propertyName)
    {
      ((Photomizer3.Common.NotifyPropertyChangedBase) target).OnPropertyChanged((string) propertyName);
    }

    /// <summary>
    /// C# string concatenation treats a null operand as empty, so ConcatStrings(null, "a") yields
    /// "a".
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ConcatStrings(object first, object second)
    {
      return (string) first + (string) second;
    }

    /// <summary>
    /// This setter and the ones below cast both arguments. A wrong type for either throws
    /// InvalidCastException before the property is assigned.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetBitmap(object image, object bitmap)
    {
      ((ImageViewModel) image).Bitmap = (WriteableBitmap) bitmap;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFrame(object image, object frame)
    {
      ((ImageViewModel) image).Frame = (IImageFrame) frame;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetPreviewBitmap(object image, object bitmap)
    {
      ((ImageViewModel) image).PreviewBitmap = (WriteableBitmap) bitmap;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetPreviewFrame(object image, object frame)
    {
      ((ImageViewModel) image).PreviewFrame = (IImageFrame) frame;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetPreviewMetaData(object image, object metadata)
    {
      ((ImageViewModel) image).PreviewMetaData = (IImageMetadata) metadata;
    }

    /// <summary>
    /// The image must be an ImageViewModel; its File value is returned as object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetFile(object image)
    {
      return ((ImageViewModel) image).File;
    }

    /// <summary>
    /// Uri.LocalPath throws InvalidOperationException for a relative Uri, so only absolute URIs are
    /// valid here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetLocalPath(object uri)
    {
      return ((Uri) uri).LocalPath;
    }

    /// <summary>
    /// The null-conditional invoke makes a null handler a no-op, whereas a non-null handler of
    /// another delegate type fails the cast.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InvokeImageHandler(object handler, object sender, object image, object text)
    {
      ((ImagesViewModel.ImagePathHandler) handler)?.Invoke(sender, (ImageViewModel) image, (string) text);
    }

    /// <summary>
    /// Returns the shared TranslationManager instance, which Translate expects as its first
    /// argument.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetTranslationManager()
    {
      return TranslationManager.Instance;
    }

    /// <summary>
    /// The manager must be a TranslationManager and the key a string; the looked-up text is
    /// returned as object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object Translate(object manager, object key)
    {
      return ((TranslationManager) manager).GetString((string) key);
    }

    /// <summary>
    /// Only the {0} placeholder can be filled. A format that references {1} throws FormatException,
    /// and a null format throws ArgumentNullException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object FormatString(object format, object argument)
    {
      return string.Format((string) format, argument);
    }
  }
}
