using LORRONIX;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using System;
using System.Collections.Generic;
using System.Windows;
namespace HODCEIFGCGLECNHFOBMIAKGLCGLCCMFGDGEF
{
    internal partial class MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK : Photomizer3.Common.NotifyPropertyChangedBase
    {
        public delegate void ImageStartedHandler(object sender, MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN imageViewModel, float progress);
        public delegate MessageBoxResult ShowMessageHandler(object sender, string messageBoxText, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options);
        public delegate void ImageProgressHandler(object sender, MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN imageViewModel, float progress);
        public delegate void BatchImageProgressHandler(object sender, IP2ViewModel.IP2BatchType batchType, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> imagesViewModel, MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN imageViewModel, float progress);
        public delegate void ImagesProcessedHandler(object sender, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> imagesViewModel);
        public delegate bool RequestDestinationHandler(object sender, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> imagesViewModel, MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN imageViewModel, ref Uri DestinationPath, ref ImageFileFormat DestinationImageFormat);
        public delegate void BatchProgressHandler(object sender, IP2ViewModel.IP2BatchType batchType, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> imagesViewModel, float progress);
        public delegate void ErrorHandler(object sender, DPNCENLHHGLHEAKLFBOGEGHJAGCCPHDBPGPK error, SafeDispatcher dispatcher = null);
    }
}
