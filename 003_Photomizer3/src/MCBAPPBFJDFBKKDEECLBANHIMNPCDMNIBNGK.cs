using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Interop;
using IP2ViewModel;

namespace HODCEIFGCGLECNHFOBMIAKGLCGLCCMFGDGEF
{
	internal partial class MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK : DAJDMGELEPLJOCCJPGNNGDGHAACLINOBDIKA
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool TryGetOutputTarget(IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images, MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN image, ref Uri outputUri, ref ImageFileFormat outputFormat)
		{
			return KCMKGPKNAHNJKFDKFHONCLLNPDMIDBAOFPLJ != null && KCMKGPKNAHNJKFDKFHONCLLNPDMIDBAOFPLJ.Invoke(this, images, image, ref outputUri, ref outputFormat);
		}

		public event MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD BatchImageProgress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD handler = EBJMIDBBLKAPIAEAOJKJMKECACFNJJNMHPPI;
				MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD handler2;
				do
				{
					handler2 = handler;
					MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD combined = (MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD)Delegate.Combine(handler2, value);
					handler = Interlocked.CompareExchange(ref EBJMIDBBLKAPIAEAOJKJMKECACFNJJNMHPPI, combined, handler2);
				}
				while (handler != handler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD handler = EBJMIDBBLKAPIAEAOJKJMKECACFNJJNMHPPI;
				MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD handler2;
				do
				{
					handler2 = handler;
					MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD remaining = (MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD)Delegate.Remove(handler2, value);
					handler = Interlocked.CompareExchange(ref EBJMIDBBLKAPIAEAOJKJMKECACFNJJNMHPPI, remaining, handler2);
				}
				while (handler != handler2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnBatchImageProgress(IP2BatchType batchType, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images, MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN image, float progress)
		{
			MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD handler = this.EBJMIDBBLKAPIAEAOJKJMKECACFNJJNMHPPI;
			handler?.Invoke(this, batchType, images, image, progress);
		}

		public event PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK BatchProgress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK handler = ALENEBDEIJEADNIKDHHBAFKKPGOMNGAGDAAL;
				PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK handler2;
				do
				{
					handler2 = handler;
					PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK combined = (PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK)Delegate.Combine(handler2, value);
					handler = Interlocked.CompareExchange(ref ALENEBDEIJEADNIKDHHBAFKKPGOMNGAGDAAL, combined, handler2);
				}
				while (handler != handler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK handler = ALENEBDEIJEADNIKDHHBAFKKPGOMNGAGDAAL;
				PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK handler2;
				do
				{
					handler2 = handler;
					PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK remaining = (PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK)Delegate.Remove(handler2, value);
					handler = Interlocked.CompareExchange(ref ALENEBDEIJEADNIKDHHBAFKKPGOMNGAGDAAL, remaining, handler2);
				}
				while (handler != handler2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnBatchProgress(IP2BatchType batchType, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images, float progress)
		{
			PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK handler = this.ALENEBDEIJEADNIKDHHBAFKKPGOMNGAGDAAL;
			handler?.Invoke(this, batchType, images, progress);
		}

		public event DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM BatchRequested
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM handler = FMFKBENACEOONOPOOKOHOEIDGOGLEKAJHIDO;
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM handler2;
				do
				{
					handler2 = handler;
					DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM combined = (DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM)Delegate.Combine(handler2, value);
					handler = Interlocked.CompareExchange(ref FMFKBENACEOONOPOOKOHOEIDGOGLEKAJHIDO, combined, handler2);
				}
				while (handler != handler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM handler = this.FMFKBENACEOONOPOOKOHOEIDGOGLEKAJHIDO;
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM handler2;
				do
				{
					handler2 = handler;
					DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM remaining = (DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM)Delegate.Remove(handler2, value);
					handler = Interlocked.CompareExchange(ref FMFKBENACEOONOPOOKOHOEIDGOGLEKAJHIDO, remaining, handler2);
				}
				while (handler != handler2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnBatchRequested(IP2BatchType batchType, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images)
		{
			v requestState = new v();
			requestState.imagesViewModel = images;
			if (batchType == default(IP2BatchType))
			{
				w loopState = new w();
				loopState.ek = requestState;
				loopState.i = 0;
				checked
				{
					while (loopState.i < loopState.ek.imagesViewModel.Count)
					{
						if (!Images.Contains(loopState.ek.imagesViewModel[loopState.i]) && Images.Where(new Func<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN, bool>(loopState.el)).Count() == 0)
						{
							Images.Add(loopState.ek.imagesViewModel[loopState.i]);
							OnPropertyChanged(MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(19132));
						}
						loopState.i++;
					}
				}
			}
			DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM handler = this.FMFKBENACEOONOPOOKOHOEIDGOGLEKAJHIDO;
			handler?.Invoke(this, batchType, requestState.imagesViewModel);
		}

		public event DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM BatchEnded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM handler = HPBPMDCKJFMBFAEDEGPIDNNJOHGCHAPPELPM;
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM handler2;
				do
				{
					handler2 = handler;
					DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM combined = (DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM)Delegate.Combine(handler2, value);
					handler = Interlocked.CompareExchange(ref HPBPMDCKJFMBFAEDEGPIDNNJOHGCHAPPELPM, combined, handler2);
				}
				while (handler != handler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM handler = this.HPBPMDCKJFMBFAEDEGPIDNNJOHGCHAPPELPM;
				DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM handler2;
				do
				{
					handler2 = handler;
					DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM remaining = (DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM)Delegate.Remove(handler2, value);
					handler = Interlocked.CompareExchange(ref HPBPMDCKJFMBFAEDEGPIDNNJOHGCHAPPELPM, remaining, handler2);
				}
				while (handler != handler2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnBatchEnded(IP2BatchType batchType, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images)
		{
			DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM handler = this.HPBPMDCKJFMBFAEDEGPIDNNJOHGCHAPPELPM;
			handler?.Invoke(this, batchType, images);
		}

		public event BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI BatchImageConfirm
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI handler = OGJNANLCNHPCIKKLJAHLPLLIHIPOAEKBGMDO;
				BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI handler2;
				do
				{
					handler2 = handler;
					BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI combined = (BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI)Delegate.Combine(handler2, value);
					handler = Interlocked.CompareExchange(ref OGJNANLCNHPCIKKLJAHLPLLIHIPOAEKBGMDO, combined, handler2);
				}
				while (handler != handler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI handler = this.OGJNANLCNHPCIKKLJAHLPLLIHIPOAEKBGMDO;
				BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI handler2;
				do
				{
					handler2 = handler;
					BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI remaining = (BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI)Delegate.Remove(handler2, value);
					handler = Interlocked.CompareExchange(ref OGJNANLCNHPCIKKLJAHLPLLIHIPOAEKBGMDO, remaining, handler2);
				}
				while (handler != handler2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnBatchImageConfirm(IP2BatchType batchType, IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images, MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN image, DPNCENLHHGLHEAKLFBOGEGHJAGCCPHDBPGPK settings, SafeDispatcher dispatcher = null)
		{
			BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI handler = this.OGJNANLCNHPCIKKLJAHLPLLIHIPOAEKBGMDO;
			return handler == null || handler.Invoke(this, batchType, images, image, settings, dispatcher);
		}
	}
}
