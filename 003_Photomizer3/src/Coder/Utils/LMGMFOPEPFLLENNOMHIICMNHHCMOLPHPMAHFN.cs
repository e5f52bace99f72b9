using System;
using System.Collections.Generic;

namespace HODCEIFGCGLECNHFOBMIAKGLCGLCCMFGDGEF {

    internal partial class MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK : Photomizer3.Common.NotifyPropertyChangedBase {
        public void RemoveItemProgressHandler (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler handler) {
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler current = BIFDNBHMHHFDGJKIONEJJDDNAPKEHCOJGHLA;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler original;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler updated;
            do {
                original = current;
                updated = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler)Delegate.Remove (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref BIFDNBHMHHFDGJKIONEJJDDNAPKEHCOJGHLA, updated, original);
            } while ((object)current != (object)original);
        }
        public void OnItemProgress (MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN item, float progress) { InvokeProgress (BIFDNBHMHHFDGJKIONEJJDDNAPKEHCOJGHLA, this, item, progress); }
        public void AddItemStatusHandler (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler handler) {
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler current = PENOAFCKFKIKAACAAIAECJAEBIKHBFGHCFJC;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler original;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler updated;
            do {
                original = current;
                updated = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler)Delegate.Combine (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref PENOAFCKFKIKAACAAIAECJAEBIKHBFGHCFJC, updated, original);
            } while ((object)current != (object)original);
        }
        public void RemoveItemStatusHandler (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler handler) {
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler current = PENOAFCKFKIKAACAAIAECJAEBIKHBFGHCFJC;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler original;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler updated;
            do {
                original = current;
                updated = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler)Delegate.Remove (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref PENOAFCKFKIKAACAAIAECJAEBIKHBFGHCFJC, updated, original);
            } while ((object)current != (object)original);
        }
        public void OnItemStatus (MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN item, string status) { InvokeImageHandler (PENOAFCKFKIKAACAAIAECJAEBIKHBFGHCFJC, this, item, status); }
        public void AddItemMessageHandler (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler handler) {
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler current = DGLMNKNFEOCILHGIBBJENGJBIHHGFIJBIJPP;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler original;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler updated;
            do {
                original = current;
                updated = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler)Delegate.Combine (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref DGLMNKNFEOCILHGIBBJENGJBIHHGFIJBIJPP, updated, original);
            } while ((object)current != (object)original);
        }
        public void RemoveItemMessageHandler (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler handler) {
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler current = DGLMNKNFEOCILHGIBBJENGJBIHHGFIJBIJPP;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler original;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler updated;
            do {
                original = current;
                updated = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagePathHandler)Delegate.Remove (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref DGLMNKNFEOCILHGIBBJENGJBIHHGFIJBIJPP, updated, original);
            } while ((object)current != (object)original);
        }
        public void OnItemMessage (MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN item, string message) { InvokeImageHandler (DGLMNKNFEOCILHGIBBJENGJBIHHGFIJBIJPP, this, item, message); }
        public void AddProgressHandler (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler handler) {
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler current = DPLGAJJBMJLPJAKBFFNOEAAEFIGEFEBEDECL;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler original;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler updated;
            do {
                original = current;
                updated = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler)Delegate.Combine (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref DPLGAJJBMJLPJAKBFFNOEAAEFIGEFEBEDECL, updated, original);
            } while ((object)current != (object)original);
        }
        public void RemoveProgressHandler (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler handler) {
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler current = DPLGAJJBMJLPJAKBFFNOEAAEFIGEFEBEDECL;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler original;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler updated;
            do {
                original = current;
                updated = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImageStartedHandler)Delegate.Remove (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref DPLGAJJBMJLPJAKBFFNOEAAEFIGEFEBEDECL, updated, original);
            } while ((object)current != (object)original);
        }
        public void OnProgress (MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN item, float progress) { Progress = progress; InvokeProgress (DPLGAJJBMJLPJAKBFFNOEAAEFIGEFEBEDECL, this, item, progress); }
        public void AddItemListHandler (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler handler) {
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler current = FKCBCAPMHMFGBLKDCFMMAEFGLJEEMCDAHIMH;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler original;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler updated;
            do {
                original = current;
                updated = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler)Delegate.Combine (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref FKCBCAPMHMFGBLKDCFMMAEFGLJEEMCDAHIMH, updated, original);
            } while ((object)current != (object)original);
        }
        public void RemoveItemListHandler (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler handler) {
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler current = FKCBCAPMHMFGBLKDCFMMAEFGLJEEMCDAHIMH;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler original;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler updated;
            do {
                original = current;
                updated = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler)Delegate.Remove (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref FKCBCAPMHMFGBLKDCFMMAEFGLJEEMCDAHIMH, updated, original);
            } while ((object)current != (object)original);
        }
        public void OnItemList (IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> items) { if (FKCBCAPMHMFGBLKDCFMMAEFGLJEEMCDAHIMH != null) { FKCBCAPMHMFGBLKDCFMMAEFGLJEEMCDAHIMH (this, items); } }
        public void AddItemListChangedHandler (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesProcessedHandler handler) {
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesProcessedHandler current = GIPCIGPPJAHAJPAOBFLENHJEBCDPBGLECHNC;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesProcessedHandler original;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesProcessedHandler updated;
            do {
                original = current;
                updated = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesProcessedHandler)Delegate.Combine (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref GIPCIGPPJAHAJPAOBFLENHJEBCDPBGLECHNC, updated, original);
            } while ((object)current != (object)original);
        }
        public void RemoveItemListChangedHandler (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesProcessedHandler handler) {
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesProcessedHandler current = GIPCIGPPJAHAJPAOBFLENHJEBCDPBGLECHNC;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesProcessedHandler original;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesProcessedHandler updated;
            do {
                original = current;
                updated = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesProcessedHandler)Delegate.Remove (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref GIPCIGPPJAHAJPAOBFLENHJEBCDPBGLECHNC, updated, original);
            } while ((object)current != (object)original);
        }
        public void OnItemListChanged (IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> items) { if (GIPCIGPPJAHAJPAOBFLENHJEBCDPBGLECHNC != null) { GIPCIGPPJAHAJPAOBFLENHJEBCDPBGLECHNC (this, items); } }
        public void AddSecondaryItemListHandler (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler handler) {
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler current = DAGENLLNGHAFAEBDJAMLJLLJFICHJCMECHOB;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler original;
            MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler updated;
            do {
                original = current;
                updated = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.ImagesHandler)Delegate.Combine (original, handler);
                current = System.Threading.Interlocked.CompareExchange (ref DAGENLLNGHAFAEBDJAMLJLLJFICHJCMECHOB, updated, original);
            } while ((object)current != (object)original);
        }
    }
}
