/*
 * Lets subscribers attach and detach callbacks on several delegate fields of the view model, and
 * raises those callbacks with the view model itself as sender. Every Add and Remove method uses
 * the same lock-free pattern. It reads the field, builds a new combined or reduced delegate, and
 * publishes it with Interlocked.CompareExchange only if no other thread changed the field in the
 * meantime. If another thread did change it, the method retries. The On methods read the matching
 * field and either pass it to InvokeProgress or InvokeImageHandler or call it directly after a
 * null check.
 */
using System;
using System.Collections.Generic;

namespace PhotoMizer3.Images {

    internal partial class ImagesViewModel : Photomizer3.Common.NotifyPropertyChangedBase {
        /// <summary>
        /// Delegate.Remove drops the last occurrence of handler from the invocation list and
        /// returns the original unchanged when handler is not in it. For example, a field holding
        /// A+B with handler B gives A, and removing the only subscriber gives null.
        /// </summary>
        public void RemoveItemProgressHandler (ImagesViewModel.ImageStartedHandler handler) {
            ImagesViewModel.ImageStartedHandler current = itemProgressHandler;
            ImagesViewModel.ImageStartedHandler original;
            ImagesViewModel.ImageStartedHandler updated;
            do {
                original = current;
                updated = (ImagesViewModel.ImageStartedHandler)Delegate.Remove (original, handler);
                // CompareExchange writes updated only if the field still holds original, and it
                // always returns the value it found. When that value is original, the swap
                // succeeded and the loop ends. Otherwise current holds the newer delegate, and the
                // next pass rebuilds from it, so a concurrent add or remove is never lost.
                current = System.Threading.Interlocked.CompareExchange (ref itemProgressHandler, updated, original);
            } while ((object)current != (object)original);
        }
        /// <summary>
        /// Passes the field's current value and this as sender to InvokeProgress, with the item and
        /// its progress value.
        /// </summary>
        public void OnItemProgress (ImageViewModel item, float progress) { InvokeProgress (itemProgressHandler, this, item, progress); }
        public void AddItemStatusHandler (ImagesViewModel.ImagePathHandler handler) {
            ImagesViewModel.ImagePathHandler current = itemStatusHandler;
            ImagesViewModel.ImagePathHandler original;
            ImagesViewModel.ImagePathHandler updated;
            do {
                original = current;
                // Combine returns handler itself when the field is null. Adding the same handler
                // twice puts it in the list twice, so it is then called twice and needs two
                // removals.
                updated = (ImagesViewModel.ImagePathHandler)Delegate.Combine (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref itemStatusHandler, updated, original);
            } while ((object)current != (object)original);
        }
        public void RemoveItemStatusHandler (ImagesViewModel.ImagePathHandler handler) {
            ImagesViewModel.ImagePathHandler current = itemStatusHandler;
            ImagesViewModel.ImagePathHandler original;
            ImagesViewModel.ImagePathHandler updated;
            do {
                original = current;
                updated = (ImagesViewModel.ImagePathHandler)Delegate.Remove (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref itemStatusHandler, updated, original);
            } while ((object)current != (object)original);
        }
        /// <summary>
        /// Routes the status text for one item through InvokeImageHandler, using the status handler
        /// list.
        /// </summary>
        public void OnItemStatus (ImageViewModel item, string status) { InvokeImageHandler (itemStatusHandler, this, item, status); }
        public void AddItemMessageHandler (ImagesViewModel.ImagePathHandler handler) {
            ImagesViewModel.ImagePathHandler current = itemMessageHandler;
            ImagesViewModel.ImagePathHandler original;
            ImagesViewModel.ImagePathHandler updated;
            do {
                original = current;
                updated = (ImagesViewModel.ImagePathHandler)Delegate.Combine (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref itemMessageHandler, updated, original);
            } while ((object)current != (object)original);
        }
        public void RemoveItemMessageHandler (ImagesViewModel.ImagePathHandler handler) {
            ImagesViewModel.ImagePathHandler current = itemMessageHandler;
            ImagesViewModel.ImagePathHandler original;
            ImagesViewModel.ImagePathHandler updated;
            do {
                original = current;
                updated = (ImagesViewModel.ImagePathHandler)Delegate.Remove (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref itemMessageHandler, updated, original);
            } while ((object)current != (object)original);
        }
        /// <summary>
        /// Same path as OnItemStatus, but it uses the message handler list, so status and message
        /// subscribers are kept separate.
        /// </summary>
        public void OnItemMessage (ImageViewModel item, string message) { InvokeImageHandler (itemMessageHandler, this, item, message); }
        public void AddProgressHandler (ImagesViewModel.ImageStartedHandler handler) {
            ImagesViewModel.ImageStartedHandler current = progressHandler;
            ImagesViewModel.ImageStartedHandler original;
            ImagesViewModel.ImageStartedHandler updated;
            do {
                original = current;
                updated = (ImagesViewModel.ImageStartedHandler)Delegate.Combine (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref progressHandler, updated, original);
            } while ((object)current != (object)original);
        }
        public void RemoveProgressHandler (ImagesViewModel.ImageStartedHandler handler) {
            ImagesViewModel.ImageStartedHandler current = progressHandler;
            ImagesViewModel.ImageStartedHandler original;
            ImagesViewModel.ImageStartedHandler updated;
            do {
                original = current;
                updated = (ImagesViewModel.ImageStartedHandler)Delegate.Remove (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref progressHandler, updated, original);
            } while ((object)current != (object)original);
        }
        /// <summary>
        /// Stores the value in Progress before raising the handlers, so any handler reading
        /// Progress sees the new value.
        /// </summary>
        public void OnProgress (ImageViewModel item, float progress) { Progress = progress; InvokeProgress (progressHandler, this, item, progress); }
        public void AddItemListHandler (ImagesViewModel.ImagesHandler handler) {
            ImagesViewModel.ImagesHandler current = itemListHandler;
            ImagesViewModel.ImagesHandler original;
            ImagesViewModel.ImagesHandler updated;
            do {
                original = current;
                updated = (ImagesViewModel.ImagesHandler)Delegate.Combine (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref itemListHandler, updated, original);
            } while ((object)current != (object)original);
        }
        public void RemoveItemListHandler (ImagesViewModel.ImagesHandler handler) {
            ImagesViewModel.ImagesHandler current = itemListHandler;
            ImagesViewModel.ImagesHandler original;
            ImagesViewModel.ImagesHandler updated;
            do {
                original = current;
                updated = (ImagesViewModel.ImagesHandler)Delegate.Remove (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref itemListHandler, updated, original);
            } while ((object)current != (object)original);
        }
        /// <summary>
        /// The subscribers run synchronously on the caller's thread, in the order they were added,
        /// and all receive the same list instance. Nothing happens when no handler is attached.
        /// </summary>
        public void OnItemList (IList<ImageViewModel> items) { if (itemListHandler != null) { itemListHandler (this, items); } }
        public void AddItemListChangedHandler (ImagesViewModel.ImagesProcessedHandler handler) {
            ImagesViewModel.ImagesProcessedHandler current = itemListChangedHandler;
            ImagesViewModel.ImagesProcessedHandler original;
            ImagesViewModel.ImagesProcessedHandler updated;
            do {
                original = current;
                updated = (ImagesViewModel.ImagesProcessedHandler)Delegate.Combine (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref itemListChangedHandler, updated, original);
            } while ((object)current != (object)original);
        }
        public void RemoveItemListChangedHandler (ImagesViewModel.ImagesProcessedHandler handler) {
            ImagesViewModel.ImagesProcessedHandler current = itemListChangedHandler;
            ImagesViewModel.ImagesProcessedHandler original;
            ImagesViewModel.ImagesProcessedHandler updated;
            do {
                original = current;
                updated = (ImagesViewModel.ImagesProcessedHandler)Delegate.Remove (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref itemListChangedHandler, updated, original);
            } while ((object)current != (object)original);
        }
        /// <summary>
        /// Works like OnItemList but raises itemListChangedHandler, whose delegate type is
        /// ImagesProcessedHandler rather than ImagesHandler.
        /// </summary>
        public void OnItemListChanged (IList<ImageViewModel> items) { if (itemListChangedHandler != null) { itemListChangedHandler (this, items); } }
        /// <summary>
        /// Despite the name, this adds to imagesAddedHandler, not itemListHandler, so handlers
        /// registered here are not called by OnItemList.
        /// </summary>
        public void AddSecondaryItemListHandler (ImagesViewModel.ImagesHandler handler) {
            ImagesViewModel.ImagesHandler current = imagesAddedHandler;
            ImagesViewModel.ImagesHandler original;
            ImagesViewModel.ImagesHandler updated;
            do {
                original = current;
                updated = (ImagesViewModel.ImagesHandler)Delegate.Combine (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref imagesAddedHandler, updated, original);
            } while ((object)current != (object)original);
        }
    }
}
