/*
 * Registers, unregisters and raises subscribers for image loading, saving and progress
 * notifications on this view model. Each Add/Remove method updates one delegate field with a
 * lock-free compare-and-swap retry loop, so concurrent subscription changes from different threads
 * are not overwritten by each other. The On* methods hand the current delegate field to
 * InvokeImageHandler or InvokeProgress, together with this view model, the image and a path or
 * progress value. OnImageLoadingSucceeded also adds the image to Images and raises a change
 * notification before notifying subscribers.
 */
using PhotoMizer3.Images;
using System;
using System.Threading;
using System.Linq;
namespace PhotoMizer3.Images
{
    internal partial class ImagesViewModel : Photomizer3.Common.NotifyPropertyChangedBase
    {
        /// <summary>
        /// Delegates are immutable, so Delegate.Combine builds a new multicast delegate from the
        /// snapshot o plus e (if o is null the result is just e), and the field is replaced as a
        /// whole.
        /// </summary>
        public void AddImageLoadingSucceededHandler(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.imageLoadingSucceededHandler;
                s = (ImagePathHandler)Delegate.Combine(o, e);
                // CompareExchange writes s only if the field still holds o, and always returns the
                // value it found; if another thread swapped in a different delegate meanwhile, i
                // differs from o and the loop retries with a fresh snapshot.
                i = Interlocked.CompareExchange(ref imageLoadingSucceededHandler, s, o);
            }
            while ((object)i != (object)o);
        }
        /// <summary>
        /// Delegate.Remove drops the last occurrence of e from the snapshot; if e was never added,
        /// s equals o, and removing the only handler leaves the field null.
        /// </summary>
        public void RemoveImageLoadingSucceededHandler(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.imageLoadingSucceededHandler;
                s = (ImagePathHandler)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref imageLoadingSucceededHandler, s, o);
            }
            while ((object)i != (object)o);
        }
        public void OnImageLoadingSucceeded(ImageViewModel e, string i)
        {
            // Wrapping the image lets its HasSameFile method be passed to Count as the test
            // applied to each existing item.
            ImageLoadedState o = new ImageLoadedState {imageViewModel = e};
            // Adding needs both checks to pass: the exact instance must be absent from Images, and
            // no existing item may satisfy HasSameFile; Count walks the whole collection rather
            // than stopping at the first match.
            if (!Images.Contains (o.imageViewModel) && Images.Count (o.HasSameFile) == 0)
            {
                Images.Add (o.imageViewModel);
                // The Images change notification is raised only when something was actually added.
                RaisePropertyChanged(this, "Images");
            }
            // Subscribers are notified even when the image was rejected as a duplicate, so a
            // handler cannot infer from this call that Images changed.
            InvokeImageHandler(imageLoadingSucceededHandler, this, o.imageViewModel
                , i);
        }
        public void AddImageLoadingCanceledHandler(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this .imageLoadingCanceledHandler;
                s = (ImagePathHandler)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref imageLoadingCanceledHandler, s, o);
            }
            while ((object)i != (object)o);
        }
        public void RemoveImageLoadingCanceledHandler(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.imageLoadingCanceledHandler;
                s = (ImagePathHandler)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref imageLoadingCanceledHandler, s, o);
            }
            while ((object)i != (object)o);
        }
        /// <summary>
        /// Unlike the succeeded path, cancellation leaves Images untouched and only forwards to
        /// subscribers.
        /// </summary>
        public void OnImageLoadingCanceled(ImageViewModel e, string i)
        {
            InvokeImageHandler(imageLoadingCanceledHandler, this, e, i);
        }
        /// <summary>
        /// Same retry loop as the other Add methods, but on the ImageStartedHandler-typed progress
        /// field.
        /// </summary>
        public void AddImageLoadingProgressedHandler(ImageStartedHandler e)
        {
            ImageStartedHandler i;
            ImageStartedHandler o;
            ImageStartedHandler s;
            do
            {
                o = this.imageLoadingProgressedHandler;
                s = (ImageStartedHandler)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref imageLoadingProgressedHandler, s, o);
            }
            while ((object)i != (object)o);
        }
        public void RemoveImageLoadingProgressedHandler(ImageStartedHandler e)
        {
            ImageStartedHandler i;
            ImageStartedHandler o;
            ImageStartedHandler s;
            do
            {
                o = this.imageLoadingProgressedHandler;
                s = (ImageStartedHandler)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref imageLoadingProgressedHandler, s, o);
            }
            while ((object)i != (object)o);
        }
        /// <summary>
        /// The float progress value is forwarded as received; no range check or scaling happens
        /// here.
        /// </summary>
        public void OnImageLoadingProgressed(ImageViewModel e,float i)
        {
            InvokeProgress(imageLoadingProgressedHandler, this, e,i);
        }
        public void AddImageSavingSucceededHandler(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.imageSavingSucceededHandler;
                s = (ImagePathHandler)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref imageSavingSucceededHandler, s, o);
            }
            while ((object)i != (object)o);
        }
        public void RemoveImageSavingSucceededHandler(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.imageSavingSucceededHandler;
                s = (ImagePathHandler)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref imageSavingSucceededHandler, s, o);
            }
            while ((object)i != (object)o);
        }
        /// <summary>
        /// Saving success only notifies subscribers; Images is not modified.
        /// </summary>
        public void OnImageSavingSucceeded(ImageViewModel e, string i)
        {
            InvokeImageHandler(imageSavingSucceededHandler, this, e, i);
        }
        public void AddImageSavingCanceledHandler(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.imageSavingCanceledHandler;
                s = (ImagePathHandler)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref imageSavingCanceledHandler, s, o);
            }
            while ((object)i != (object)o);
        }
        public void RemoveImageSavingCanceledHandler(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.imageSavingCanceledHandler;
                s = (ImagePathHandler)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref imageSavingCanceledHandler, s, o);
            }
            while ((object)i != (object)o);
        }
        public void OnImageSavingCanceled(ImageViewModel e, string i)
        {
            InvokeImageHandler(imageSavingCanceledHandler, this, e, i);
        }
        /// <summary>
        /// Same compare-and-swap subscription loop applied to itemProgressHandler.
        /// </summary>
        public void AddItemProgressHandler(ImageStartedHandler e)
        {
            ImageStartedHandler i;
            ImageStartedHandler o;
            ImageStartedHandler s;
            do
            {
                o = this.itemProgressHandler;
                s = (ImageStartedHandler)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref itemProgressHandler, s, o);
            }
            while ((object)i != (object)o);
        }
    }
}
