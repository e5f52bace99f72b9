using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using LORRONIX.ImageProcessor2;
using LORRONIX.ImageProcessor2.Adjustments;
using LORRONIX.ImageProcessor2.Effects;
using LORRONIX.ImageProcessor2.Interop;

namespace SyreFen.ViewModels
{
	internal partial class MainViewModel : ViewModelBase
	{
		public object object1;

		public object object2;

		public object object3;

		public object object4;

		internal object currentOperation;

		public bool flag1;

		private object jobViewModel;

		private ObservableCollection<ImageViewModel> images;

		private double progress;

		private bool isProcessing;

		private bool isMultiProcessing;

		private bool isSingleProcessing;

		private object saveDir;

		private object inputDir;

		private float compressionRatio;

		private int saveFileFilterIndex;

		private object saveFileFilter;

		private int openFileFilterIndex;

		private object openFileFilter;

		private object openFileFilterDirectory;

		private uint thumbnailSize;

		private object object5;

		private ImageFileFormat imageFileFormat;

		private bool flag2;

		private object object6;

		private bool flag3;

		private object object7;

		private object object8;

		private object object9;

		private object object10;

		private object object11;

		private object object12;

		private object object13;

		private object object14;

		private KIEBFHHJOEALKGEPGLHCLPKMLOAKMLLNHPGE callback1;

		private DBDIBFKFLGKHCJOMDFHEKMPGCCFFLLOHCOAM callback2;

		private DBDIBFKFLGKHCJOMDFHEKMPGCCFFLLOHCOAM callback3;

		private DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD callback4;

		private EKNMFMEFJBPOJOPCGAKCGKLMNEDEHJKMKBKA callback5;

		private BJGDHIMFAMNIOEAGPKBMGCCDMPFMFPPBEGAD callback6;

		private NPLPHPLFMEDAFIOFPAFECPOOEJKCBNJLDOBL callback7;

		private MIJDIJLNDLHDCJFJGBPJCCJMDGIKKGLONIFD callback8;

		private PEGPHLMNKHFFLIOCBPNCHGKJAKENOPNFODMK callback9;

		private DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM callback10;

		private DCIMAHFGGFFGDIEOCJIJJCHMJLBDOICBONLM callback11;

		private BEGNFPIADJBLNKHCPINOLDMNKOLCCEOMCPOI callback12;

		private DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD callback13;

		private DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD callback14;

		private KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM callback15;

		private DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD callback16;

		private DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD callback17;

		private KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM callback18;

		private DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD callback19;

		private DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD callback20;

		private KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM callback21;

		private DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC callback22;

		private NGOBMMGNDNOIBGCNACJCJDKNEGNJIJMANEPM callback23;

		private DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC callback24;

		private DFHKLBBPOENOBCBKLECPHLLALPACKJKJNEDC callback25;

		private IOLNEJIMCAPPEKCNIKLKGCCDAFILABPEBMBH callback26;

		private PMEDEHADHNNJMLGCFKEAKBEGAGPIMLACALCH callback27;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		internal CancelableOperation GetCurrentOperation()
		{
			return (CancelableOperation)this.currentOperation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		internal void SetCurrentOperation(CancelableOperation e)
		{
			this.currentOperation = e;
			if (this.currentOperation == null)
			{
				this.IsSingleProcessing = false;
			}
			else
			{
				this.IsSingleProcessing = true;
			}
			this.RefreshCommands();
		}

		public JobViewModel JobViewModel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (JobViewModel)this.jobViewModel;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.jobViewModel = value;
				this.RaisePropertyChanged(this, "OOOOO巜巃巎巜巜巋巎巉巟巐巚巛巜巏巖巜巏");
			}
		}

		public ObservableCollection<ImageViewModel> Images
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.images;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.images = value;
				base.OnPropertyChanged("OOOOO巜巃巎巜巜巋巎巉巟巐巚巛巜巏巖");
			}
		}

		public double Progress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.progress;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.progress = value;
				this.RaisePropertyChanged(this, "OOOOO巎巚巛巖巖巒");
			}
		}

		public bool IsProcessing
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isProcessing;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isProcessing = value;
				this.RaisePropertyChanged(this, "OOOOO巚巟巈巘巘巕巘巈巌巐巈巕巟");
				this.RefreshCommands();
			}
		}

		public bool IsMultiProcessing
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isMultiProcessing;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isMultiProcessing = value;
				this.RaisePropertyChanged(this, "OOOOO巚巟巈巘巘巕巘巈巌巐巈巕巟巗巜");
				this.RefreshCommands();
				this.IsProcessing = value;
			}
		}

		public bool IsSingleProcessing
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isSingleProcessing;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isSingleProcessing = value;
				this.Progress = 0.0;
				this.RaisePropertyChanged(this, "OOOOO迠远这追迡迢迟迚连这这迗这迕迢迡远迧迕远还这远迠远迠远迡还远还");
				this.RefreshCommands();
				this.IsProcessing = value;
			}
		}

		public string SaveDir
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)this.saveDir;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.saveDir = value;
				this.OnSaveDirChanged((string)this.saveDir);
				this.RaisePropertyChanged(this, "OOOOO迲违迲迤");
			}
		}

		public string InputDir
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)this.inputDir;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.inputDir = value;
				this.OnInputDirChanged((string)this.inputDir);
				this.RaisePropertyChanged(this, "OOOOO追退退迷迮迼迳迹迹迶ju");
			}
		}

		public float CompressionRatio
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.compressionRatio;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.compressionRatio = value;
				this.RaisePropertyChanged(this, "OOOOO巚巟巈巘巘巕巘巈巌巐巈巕巟巕巛州巌巗巄巘巜巏巗巊巕州");
			}
		}

		public int SaveFileFilterIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.saveFileFilterIndex;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.saveFileFilterIndex = value;
				this.RaisePropertyChanged(this, "OOOOO迾运迸迶迲迼迨运迶迭追运追迶运远这追迿迸迾迿远远运迶迿迸迾运迠迴述迭迸远");
			}
		}

		public string SaveFileFilter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)this.saveFileFilter;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.saveFileFilter = value;
				this.RaisePropertyChanged(this, "OOOOO运运运退退追追追追运追追运退追追运追退运退运退退退退退退退追追运迶运迾迾运追运追退追追追退追走迨迥迶运迶运往逆退迻迳退迾迴运");
			}
		}

		public int OpenFileFilterIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.openFileFilterIndex;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.openFileFilterIndex = value;
				this.RaisePropertyChanged(this, "OOOOO运运运退退追追追追运追追往追退追运追往退往追往退退退退退退退追追追退运退退往退追追追退往退运退退往退迴辶退退退退运运迳退迳退趌退退退退退退退退退退迶退迸退退迾退迸退退退退迳退迳退往逄退运退追退退运迼追述迮迹迺退运运");
			}
		}

		public string OpenFileFilter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)this.openFileFilter;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.openFileFilter = value;
				this.RaisePropertyChanged(this, "OOOOO运运运退退往迸迼往退退追运迾追迳迶运往退往往追退往退运运退退退退往追往追追退往追往迼往迲退退往退趌退往退退往退往退往述退往退迴退退退往退退退退往运迼退迳退运退运迾退迻退迸退退退往趌退迺退迳退往退退退运退运退漰退运运迳退往往退往运退趌辷逊迭退运退运退运往运退辿退退运退迼退迻退追退退退迿退迸退迴退往运退运退往退退");
			}
		}

		public string OpenFileFilterDirectory
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)this.openFileFilterDirectory;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.openFileFilterDirectory = value;
				this.RaisePropertyChanged(this, "OOOOO运运运退退往迸迼往退退追运迾追迳迶运往退往往追退往退运运退退退退往追往追追退往追往迼往迲退退往退趌退往退退往退往退往述退往退迴退退退往退退退退往运迼退迳退运退运迾退迻退迸退退退往趌退迺退迳退往退退退往追往退往退往退往退往往退往追退往往退追退追退往退追退往退往往退往退往往退往退往往退往往退往往退往往退往");
			}
		}

		public uint ThumbnailSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.thumbnailSize;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.thumbnailSize = value;
				this.RaisePropertyChanged(this, "OOOOO巖巗巙巏巎巚巘巓巒巐巟巜巏巉巗巕州");
			}
		}
	}
}
