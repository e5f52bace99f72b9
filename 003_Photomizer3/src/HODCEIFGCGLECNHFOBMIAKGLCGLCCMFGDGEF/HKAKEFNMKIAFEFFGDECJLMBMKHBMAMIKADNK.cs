using System;
using LORRONIX;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;

namespace HODCEIFGCGLECNHFOBMIAKGLCGLCCMFGDGEF
{
	internal class ImageItemSaver : AsyncImageSaver
	{
		private object owner;

		private object item;

		private object targetPath;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ImageItemSaver(MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK owner, MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN item, string path)
			: base(new SafeDispatcher((System.Windows.Threading.Dispatcher)GetDispatcher(System.Windows.Application.Current)), (IHDX4ImageProcessor2)owner.EDONEJDCPLIPGIAMILEJJAALIOJNNJPHAFCA, GetCompressionRatio(owner), new Uri(path), 200, (IImageMetadata)GetPreviewMetaData(item))
		{
			this.owner = owner;
			this.item = item;
			this.targetPath = path;
			SavingSucceeded += NotifySaved;
			SavingProgressed += NotifyProgress;
			SavingCanceled += NotifyStopped;
			StartSaving((CancelableOperation)GetCurrentOperation(owner));
			SendFrame((IImageFrame)GetPreviewFrame(item), (IImageMetadata)GetPreviewMetaData(item), GetMagenta());
			Finish();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void NotifySaved()
		{
			MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK viewModel = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner;
			if (viewModel.GetCurrentOperation() == this)
			{
				viewModel.SetCurrentOperation(null);
			}
			viewModel.BBEANECHOMMEDMGJMJFCCCPGMJMBGIJNKGMB((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)item, (string)targetPath);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void NotifyProgress(float progress)
		{
			MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK viewModel = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner;
			viewModel.OnItemProgress((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)item, progress);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void NotifyStopped()
		{
			MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK viewModel = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner;
			if (viewModel.GetCurrentOperation() == this)
			{
				viewModel.SetCurrentOperation(null);
			}
			viewModel.IJFFKNLBEOEBAAKPNGJLNKFCDNJFMFMBIHGJ((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)item, (string)targetPath);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override bool HandleWarning(string message, ResultCode code)
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void HandleError(System.Exception ex)
		{
			DPNCENLHHGLHEAKLFBOGEGHJAGCCPHDBPGPK error = default(DPNCENLHHGLHEAKLFBOGEGHJAGCCPHDBPGPK);
			error.JOOAIALNNLBIOFMHMOFBNFLCCJKGHLKCCPHK = IP2ViewModel.IP2Error.SAVING_IMAGE;
			error.HDHIPFBGOPFFFKJPLNGLHFDJEBACIBHEDBAL = ResultCode.ErrorUnclassified;
			error.JNJHCNOLOOFGNNFPMPNHAEHALLAJNCKBKHOA = ex;
			error.MBNFJBFJFPPLDPJEEHOMOFGAJLDBDFHNJGIN = (MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)item;
			((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).OnImageProcessed(error, dispatcher);
			if (((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).GetCurrentOperation() == this)
			{
				((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).SetCurrentOperation(null);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void EnsureRuntime()
		{
			
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetDispatcher(object target)
		{
			return ((System.Windows.Threading.DispatcherObject)target).Dispatcher;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static float GetCompressionRatio(object viewModel)
		{
			return ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)viewModel).CompressionRatio;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetCurrentOperation(object viewModel)
		{
			return ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)viewModel).GetCurrentOperation();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetPreviewFrame(object imageItem)
		{
			return ((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)imageItem).PreviewFrame;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetPreviewMetaData(object imageItem)
		{
			return ((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)imageItem).PreviewMetaData;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Windows.Media.Color GetMagenta()
		{
			return System.Windows.Media.Colors.Magenta;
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
		internal static void SetCurrentOperation(object viewModel, object operation)
		{
			((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)viewModel).SetCurrentOperation((CancelableOperation)operation);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InvokeSaved(object viewModel, object imageItem, object path)
		{
			((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)viewModel).BBEANECHOMMEDMGJMJFCCCPGMJMBGIJNKGMB((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)imageItem, (string)path);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InvokeProgress(object viewModel, object imageItem, float progress)
		{
			((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)viewModel).OnItemProgress((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)imageItem, progress);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InvokeStopped(object viewModel, object imageItem, object path)
		{
			((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)viewModel).IJFFKNLBEOEBAAKPNGJLNKFCDNJFMFMBIHGJ((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)imageItem, (string)path);
		}
	}
}
