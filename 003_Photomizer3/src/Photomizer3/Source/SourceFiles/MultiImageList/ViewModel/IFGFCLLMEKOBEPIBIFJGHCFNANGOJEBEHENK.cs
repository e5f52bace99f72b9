using System;
using System.Collections.Generic;

namespace HODCEIFGCGLECNHFOBMIAKGLCGLCCMFGDGEF
{
    class MultiImageInfoExtractor : LORRONIX.ImageProcessor2.AsyncMetaThumbnailExtractor
    {
        IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> items;
        object owner;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MultiImageInfoExtractor(MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK owner, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> items, bool loadThumbnails)
            : base(new LORRONIX.ImageProcessor2.SafeDispatcher(System.Windows.Application.Current.Dispatcher), (LORRONIX.ImageProcessor2.Interop.IHDX4ImageProcessor2)owner.EDONEJDCPLIPGIAMILEJJAALIOJNNJPHAFCA, owner.ThumbnailSize)
        {
            this.owner = owner;
            this.items = items;
            ThumbnailExtracted += OnThumbnailExtracted;
            MetadataExtracted += OnMetadataExtracted;
            ExtractionStarted += OnExtractionStarted;
            ExtractionCompleted += OnExtractionCompleted;
            ExtractionCanceled += OnExtractionCanceled;
            List<Uri> files = new List<Uri>();
            for (int index = 0; index < items.Count; index++)
                files.Add(items[index].File);
            StartExtraction(owner.GetCurrentOperation(), files);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnThumbnailExtracted(object sender, Uri file, System.Windows.Media.Imaging.WriteableBitmap thumbnail)
        {
            for (int index = 0; index < items.Count; index++)
            {
                if (items[index].File == file)
                {
                    items[index].Thumbnail = thumbnail;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnMetadataExtracted(object sender, Uri file, LORRONIX.ImageProcessor2.Interop.IImageMetadata metadata)
        {
            for (int index = 0; index < items.Count; index++)
            {
                if (items[index].File == file)
                {
                    items[index].MetaData = metadata;
                    float progress = 100f / items.Count * (index + 1);
                    ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).AddImageToGallery(items[index], progress);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnExtractionCompleted(object sender)
        {
            if (((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).GetCurrentOperation() == (object)this)
            {
                ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).SetCurrentOperation(null);
            }
            ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).OnItemListChanged(items);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnExtractionStarted(object sender)
        {
            ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).OnItemList(items);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnExtractionCanceled(object sender)
        {
            if (((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).GetCurrentOperation() == (object)this)
            {
                ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).SetCurrentOperation(null);
            }
            ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).OnImagesCollectionChanged(items);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override bool HandleExtractionError(object sender, uint index, Uri file, Exception exception)
        {
            DPNCENLHHGLHEAKLFBOGEGHJAGCCPHDBPGPK error = new DPNCENLHHGLHEAKLFBOGEGHJAGCCPHDBPGPK();
            error.HDHIPFBGOPFFFKJPLNGLHFDJEBACIBHEDBAL = LORRONIX.ImageProcessor2.Interop.ResultCode.ErrorUnclassified;
            error.JOOAIALNNLBIOFMHMOFBNFLCCJKGHLKCCPHK = IP2ViewModel.IP2Error.LOADING_IMAGE;
            error.JNJHCNOLOOFGNNFPMPNHAEHALLAJNCKBKHOA = exception;
            error.MBNFJBFJFPPLDPJEEHOMOFGAJLDBDFHNJGIN = null;
            ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).OnImageProcessed(error, dispatcher);

            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFile(object item)
        {
            return ((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)item).File;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool UrisEqual(object first, object second)
        {
            return (Uri)first == (Uri)second;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetThumbnail(object item, object thumbnail)
        {
            ((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)item).Thumbnail = (System.Windows.Media.Imaging.WriteableBitmap)thumbnail;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetCount(object list)
        {
            return ((ICollection<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN>)list).Count;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMetaData(object item, object metadata)
        {
            ((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)item).MetaData = (LORRONIX.ImageProcessor2.Interop.IImageMetadata)metadata;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ReportProgress(object owner, object item, float progress)
        {
            ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).AddImageToGallery((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)item, progress);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrentOperation(object owner)
        {
            return ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).GetCurrentOperation();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCurrentOperation(object owner, object operation)
        {
            ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).SetCurrentOperation((LORRONIX.ImageProcessor2.CancelableOperation)operation);
        }
    }
}
