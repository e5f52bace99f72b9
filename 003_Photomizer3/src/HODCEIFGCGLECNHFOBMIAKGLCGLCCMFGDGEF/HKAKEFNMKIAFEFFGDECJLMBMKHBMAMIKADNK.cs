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
		private void NotifySaved()
		{
			MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK viewModel = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner;
			if (viewModel.OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA() == this)
			{
				viewModel.HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH(null);
			}
			viewModel.BBEANECHOMMEDMGJMJFCCCPGMJMBGIJNKGMB((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)item, (string)targetPath);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void NotifyProgress(float progress)
		{
			MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK viewModel = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner;
			viewModel.BJKNBKGOJILCIHPEELAFBEPNOMPFNJDPDDNB((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)item, progress);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void NotifyStopped()
		{
			MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK viewModel = (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner;
			if (viewModel.OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA() == this)
			{
				viewModel.HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH(null);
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
			((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).DIBGCBKHGEEPMFPCAJILNPNCIMJHOACOKJHG(error, dispatcher);
			if (((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA() == this)
			{
				((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)owner).HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH(null);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void EnsureRuntime()
		{
			GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF();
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
			return ((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)viewModel).OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA();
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
			((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)viewModel).HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH((CancelableOperation)operation);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InvokeSaved(object viewModel, object imageItem, object path)
		{
			((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)viewModel).BBEANECHOMMEDMGJMJFCCCPGMJMBGIJNKGMB((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)imageItem, (string)path);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InvokeProgress(object viewModel, object imageItem, float progress)
		{
			((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)viewModel).BJKNBKGOJILCIHPEELAFBEPNOMPFNJDPDDNB((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)imageItem, progress);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InvokeStopped(object viewModel, object imageItem, object path)
		{
			((MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK)viewModel).IJFFKNLBEOEBAAKPNGJLNKFCDNJFMFMBIHGJ((MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)imageItem, (string)path);
		}
	}
}
