using System;
using System.Collections.Generic;

namespace HODCEIFGCGLECNHFOBMIAKGLCGLCCMFGDGEF
{
    class MultiImageInfoExtractor : LORRONIX.ImageProcessor2.AsyncMetaThumbnailExtractor
    {
        IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> items;
        object owner;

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
                    ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).EFKOFNKFLNCENONHNKAJINEHKFJIGEFCEGKG(items[index], progress);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnExtractionCompleted(object sender)
        {
            if (((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA() == (object)this)
            {
                ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH(null);
            }
            ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).IOPPHLOMNBFLFLNDGNFKOIMPJJKEJNJELNFF(items);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnExtractionStarted(object sender)
        {
            ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).EBOEGLPKMJCKHNFNAPDDPIIALNPEJDFLBNMI(items);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnExtractionCanceled(object sender)
        {
            if (((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA() == (object)this)
            {
                ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH(null);
            }
            ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).BMEPIOINLGNFHPPILMNGJEMCMLAMNOCCECCG(items);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override bool HandleExtractionError(object sender, uint index, Uri file, Exception exception)
        {
            DPNCENLHHGLHEAKLFBOGEGHJAGCCPHDBPGPK error = new DPNCENLHHGLHEAKLFBOGEGHJAGCCPHDBPGPK();
            error.HDHIPFBGOPFFFKJPLNGLHFDJEBACIBHEDBAL = LORRONIX.ImageProcessor2.Interop.ResultCode.ErrorUnclassified;
            error.JOOAIALNNLBIOFMHMOFBNFLCCJKGHLKCCPHK = IP2ViewModel.IP2Error.LOADING_IMAGE;
            error.JNJHCNOLOOFGNNFPMPNHAEHALLAJNCKBKHOA = exception;
            error.MBNFJBFJFPPLDPJEEHOMOFGAJLDBDFHNJGIN = null;
            ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).DIBGCBKHGEEPMFPCAJILNPNCIMJHOACOKJHG(error, dispatcher);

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
            ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).EFKOFNKFLNCENONHNKAJINEHKFJIGEFCEGKG((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)item, progress);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCurrentOperation(object owner)
        {
            return ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCurrentOperation(object owner, object operation)
        {
            ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH((LORRONIX.ImageProcessor2.CancelableOperation)operation);
        }
    }
}
