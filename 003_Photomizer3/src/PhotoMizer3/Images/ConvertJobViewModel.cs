/*
 * Holds one image job's editing settings as bindable properties and turns them into the transform
 * text the renderer consumes. Each notifying setter raises PropertyChanged, which the constructor
 * routes to OnSettingsPropertyChanged. That handler stores a freshly built profile on the owning
 * ImagesViewModel and starts a preview. UpdatePreview renders with every enabled step and
 * registers OnResultImageReverted; when ImagesViewModel invokes it, it starts a full render that
 * keeps only the cut, resize and rotate steps. BuildTransformsXml appends one fragment per enabled
 * step in a fixed order, and the rotate commands move RotateValue in quarter turns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
namespace PhotoMizer3.Images
{
	/// <summary>
	/// An instance registers itself as JobViewModel on the ImagesViewModel passed to its
	/// constructor. It keeps that reference for storing the profile and for every render call.
	/// </summary>
	internal class ConvertJobViewModel:Photomizer3.Common.NotifyPropertyChangedBase
	{
		private ImagesViewModel imagesViewModel;

		private bool negativeIsEnabled;

		private bool invertNegativeIsEnabled;

		private bool tiltShiftIsEnabled;

		private bool tiltShiftIsTechnicalEnabled;

		private bool tiltShiftUndoIsEnabled;

		private double tiltShiftBlurRadius;

		private double tiltShiftBorderSize;

		/// <summary>
		/// The tilt-shift geometry fields are public. Writing them directly skips the property
		/// setters, so no notification is raised and neither the profile nor the preview is
		/// rebuilt.
		/// </summary>
		public int tiltShiftWidth;

		public int tiltShiftHeight;

		public int tiltShiftX;

		public int tiltShiftY;

		private bool repairIsEnabled;

		private bool autoRepairIsEnabled;

		private bool autoRepairIsVisible;

		private bool artefactsIsEnabled;

		private bool noiseIsEnabled;

		/// <summary>
		/// The noise maximum has no initializer and starts at 0, unlike the artefacts, optimize and
		/// color maxima, which start at 100.
		/// </summary>
		private int noiseValue;

		private int noiseMaxValue;

		private int noiseMinValue;

		private int artefactsValue;

		private int artefactsMaxValue = 100;

		private int artefactsMinValue;

		private int artefactsBlendingIntensity;

		private int artefactsMinBlendingIntensity;

		private int artefactsMaxBlendingIntensity = 100;

		private bool repairOptimizeIsEnabled;

		private bool optimizeIsEnabled;

		private bool autoOptimizeIsEnabled;

		private bool autoColorIsEnabled;

		private bool hdrIsEnabled;

		private int optimizeValue;

		private int optimizeMaxValue = 100;

		private int optimizeMinValue;

		private int colorValue;

		private int colorMaxValue = 100;

		private int colorMinValue;

		private bool isResizeEnabled;

		private bool resizeTechnicalIsEnabled;

		private double resizeScaleWidth;

		private double resizeScaleHeight;

		/// <summary>
		/// BuildTransformsXml compares this with PIXEL to decide whether ResizeScaleWidth and
		/// ResizeScaleHeight are pixel counts or percentages.
		/// </summary>
		private IP2ViewModel.IP2RESIZEPARAMS resizeParams;

		private IP2ViewModel.IP2INTERPOLATIONS resizeInterpolation;

		private double redEyesIntensity;

		private bool redEyesUndoIsEnabled;

		private int redEyesBorderWidth;

		private bool redEyesIsEnabled;

		/// <summary>
		/// The constructor starts this as an empty list, and each entry becomes one eye element in
		/// the red-eye fragment.
		/// </summary>
		private IList<RedEyeValue> redEyesValues;

		private bool cutIsEnabled;

		private int cutX;

		private int cutY;

		private int cutWidth;

		private int cutHeight;

		private bool rotateIsEnabled;

		/// <summary>
		/// Holds degrees. The rotate commands keep it within 0, 90, 180 and 270 when it starts at
		/// one of those values.
		/// </summary>
		private int rotateValue;

		private bool isAnalogEffectEnabled;

		private ObservableCollection<Photomizer3.ViewModels.EffectViewModel> analogEffects;

		private Photomizer3.ViewModels.EffectViewModel selectedAnalogEffect;

		private bool isBlackWhiteEffectEnabled;

		private ObservableCollection<Photomizer3.ViewModels.EffectViewModel> blackWhiteEffects;

		private Photomizer3.ViewModels.EffectViewModel selectedBlackWhiteEffect;

		private bool isDistortionEffectEnabled;

		private ObservableCollection<Photomizer3.ViewModels.EffectViewModel> distortionEffects;

		private Photomizer3.ViewModels.EffectViewModel selectedDistortionEffect;

		private double distortionEffectIntensity;

		private bool bordersIsEnabled;

		private ObservableCollection<Photomizer3.ViewModels.EffectViewModel> borders;

		private Photomizer3.ViewModels.EffectViewModel selectedBorder;

		private ICommand firstCommand;

		private ICommand secondCommand;

		private ICommand thirdCommand;

		private ICommand rotateLeftCommand;

		private ICommand rotateRightCommand;

		/// <summary>
		/// The field assignments here go to backing fields and come before the PropertyChanged
		/// subscription, so construction triggers no rebuild or preview.
		/// </summary>
		public ConvertJobViewModel(ImagesViewModel imagesViewModel)
		{
			this.imagesViewModel=imagesViewModel;
			// This back-reference lets ImagesViewModel reach the job settings it is editing.
			imagesViewModel.JobViewModel=this;
			redEyesValues=new List<RedEyeValue>();
			// Each list covers one contiguous range of IP2EFFECTS, from its first member through
			// its last member, inclusive.
			blackWhiteEffects=CreateEffects(IP2ViewModel.IP2EFFECTS.KODAK_PLUS_X125, IP2ViewModel.IP2EFFECTS.PRINT_100);
			analogEffects=CreateEffects(IP2ViewModel.IP2EFFECTS.AGFA_OPTIMA, IP2ViewModel.IP2EFFECTS.SEPIA);
			distortionEffects=CreateEffects(IP2ViewModel.IP2EFFECTS.DISTORTION_GRAIN_REGULAR, IP2ViewModel.IP2EFFECTS.DISTORTION_GRAIN_FRACTAL);
			borders=CreateEffects(IP2ViewModel.IP2EFFECTS.BORDERS_FILM_0001, IP2ViewModel.IP2EFFECTS.BORDERS_WOODFRAME_0005);
			// Subscribing to its own event makes every later notifying property change rebuild the
			// profile and restart the preview.
			PropertyChanged+=OnSettingsPropertyChanged;
		}

		/// <summary>
		/// Builds one EffectViewModel per enum value from first to last, with this instance as
		/// owner. Because the loop increments the enum value, it includes every underlying integer
		/// in the range, whether or not a named member exists for it.
		/// </summary>
		private ObservableCollection<Photomizer3.ViewModels.EffectViewModel> CreateEffects(IP2ViewModel.IP2EFFECTS first, IP2ViewModel.IP2EFFECTS last)
		{
			ObservableCollection<Photomizer3.ViewModels.EffectViewModel> effects=new ObservableCollection<Photomizer3.ViewModels.EffectViewModel>();
			for (IP2ViewModel.IP2EFFECTS effect=first; effect<=last; effect++)
			{
				effects.Add(new Photomizer3.ViewModels.EffectViewModel(this) { Effect=effect });
			}
			return effects;
		}

		/// <summary>
		/// These three flags are plain auto-properties. They raise no notification and are not read
		/// by BuildTransformsXml.
		/// </summary>
		public bool Sharpening { get; set; }

		public bool OutputSharpening { get; set; }

		public bool ColorProfile { get; set; }

		/// <summary>
		/// Forwards to RotateIsEnabled, so setting it raises the same notification and enables or
		/// disables the rotate commands.
		/// </summary>
		public bool Rotation
		{
			get
			{
				return RotateIsEnabled;
			}
			set
			{
				RotateIsEnabled=value;
			}
		}

		/// <summary>
		/// Forwards to RedEyesIsEnabled, so it gates the red-eye fragment in exactly the same way.
		/// </summary>
		public bool RedEyes
		{
			get
			{
				return RedEyesIsEnabled;
			}
			set
			{
				RedEyesIsEnabled=value;
			}
		}

		/// <summary>
		/// Starts a full render of the current image with skipEffects set. Only the cut, resize and
		/// rotate fragments reach the renderer.
		/// </summary>
		public void Reverse()
		{
			imagesViewModel.StartFullRender(imagesViewModel.CurrentImage,BuildTransformsXml(true));
		}

		// The licence's limits (ApplyImageRestrictions, ApplySizeRestrictions, ApplyFormatRestrictions): the code holds no limit of the job settings to apply.
		public void ApplyImageRestrictions(bool restrict)
		{
		}

		public void ApplySizeRestrictions(bool restrict)
		{
		}

		public void ApplyFormatRestrictions(bool restrict)
		{
		}

		/// <summary>
		/// The property name is ignored, so any notification rebuilds and re-previews. That
		/// includes changes to min/max values and swaps of whole effect lists.
		/// </summary>
		private void OnSettingsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
		{
			// The stored profile always includes the effect fragments, while the follow-up full
			// render uses the reduced transform text.
			imagesViewModel.CurrentXmlProfile=BuildTransformsXml(false);
			UpdatePreview();
		}

		/// <summary>
		/// Like every notifying setter in this class, it stores the value without comparing it to
		/// the old one. It then raises PropertyChanged with a name taken from the string table, so
		/// assigning an unchanged value still causes a rebuild and a preview.
		/// </summary>
		public bool NegativeIsEnabled
		{
			get
			{
				return negativeIsEnabled;
			}
			set
			{
				negativeIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23276));
			}
		}

		public bool InvertNegativeIsEnabled
		{
			get
			{
				return invertNegativeIsEnabled;
			}
			set
			{
				invertNegativeIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23314));
			}
		}

		/// <summary>
		/// BuildTransformsXml does not read this flag; only TiltShiftIsTechnicalEnabled decides
		/// whether the tilt-shift fragment is emitted.
		/// </summary>
		public bool TiltShiftIsEnabled
		{
			get
			{
				return tiltShiftIsEnabled;
			}
			set
			{
				tiltShiftIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23364));
			}
		}

		public bool TiltShiftIsTechnicalEnabled
		{
			get
			{
				return tiltShiftIsTechnicalEnabled;
			}
			set
			{
				tiltShiftIsTechnicalEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23404));
			}
		}

		public bool TiltShiftUndoIsEnabled
		{
			get
			{
				return tiltShiftUndoIsEnabled;
			}
			set
			{
				tiltShiftUndoIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23462));
			}
		}

		/// <summary>
		/// Emitted unscaled, formatted with the culture named by string entry 21624.
		/// </summary>
		public double TiltShiftBlurRadius
		{
			get
			{
				return tiltShiftBlurRadius;
			}
			set
			{
				tiltShiftBlurRadius=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23510));
			}
		}

		/// <summary>
		/// Divided by 100 before it is emitted. For example, 25 becomes 0.25.
		/// </summary>
		public double TiltShiftBorderSize
		{
			get
			{
				return tiltShiftBorderSize;
			}
			set
			{
				tiltShiftBorderSize=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23552));
			}
		}

		public int TiltShiftWidth
		{
			get
			{
				return tiltShiftWidth;
			}
			set
			{
				tiltShiftWidth=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23594));
			}
		}

		public int TiltShiftHeight
		{
			get
			{
				return tiltShiftHeight;
			}
			set
			{
				tiltShiftHeight=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23626));
			}
		}

		public int TiltShiftX
		{
			get
			{
				return tiltShiftX;
			}
			set
			{
				tiltShiftX=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23660));
			}
		}

		public int TiltShiftY
		{
			get
			{
				return tiltShiftY;
			}
			set
			{
				tiltShiftY=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23684));
			}
		}

		public bool RepairIsEnabled
		{
			get
			{
				return repairIsEnabled;
			}
			set
			{
				repairIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23708));
			}
		}

		public bool AutoRepairIsEnabled
		{
			get
			{
				return autoRepairIsEnabled;
			}
			set
			{
				autoRepairIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23742));
			}
		}

		public bool AutoRepairIsVisible
		{
			get
			{
				return autoRepairIsVisible;
			}
			set
			{
				autoRepairIsVisible=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23784));
			}
		}

		/// <summary>
		/// Both RepairIsEnabled and this flag must be on for the repair fragment to be produced.
		/// </summary>
		public bool ArtefactsIsEnabled
		{
			get
			{
				return artefactsIsEnabled;
			}
			set
			{
				artefactsIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23826));
			}
		}

		public bool NoiseIsEnabled
		{
			get
			{
				return noiseIsEnabled;
			}
			set
			{
				noiseIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23866));
			}
		}

		public int NoiseValue
		{
			get
			{
				return noiseValue;
			}
			set
			{
				noiseValue=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23898));
			}
		}

		public int NoiseMaxValue
		{
			get
			{
				return noiseMaxValue;
			}
			set
			{
				noiseMaxValue=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23922));
			}
		}

		public int NoiseMinValue
		{
			get
			{
				return noiseMinValue;
			}
			set
			{
				noiseMinValue=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23952));
			}
		}

		/// <summary>
		/// Halved and capped at 50 to give the repair strength. For example, 60 gives 30, 100 gives
		/// 50 and 0 gives no repair fragment.
		/// </summary>
		public int ArtefactsValue
		{
			get
			{
				return artefactsValue;
			}
			set
			{
				artefactsValue=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(23982));
			}
		}

		public int ArtefactsMaxValue
		{
			get
			{
				return artefactsMaxValue;
			}
			set
			{
				artefactsMaxValue=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24014));
			}
		}

		public int ArtefactsMinValue
		{
			get
			{
				return artefactsMinValue;
			}
			set
			{
				artefactsMinValue=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24052));
			}
		}

		/// <summary>
		/// Divided by 100 to give the repair blending. For example, 80 gives 0.8, which also
		/// matches the default used when artefacts are off.
		/// </summary>
		public int ArtefactsBlendingIntensity
		{
			get
			{
				return artefactsBlendingIntensity;
			}
			set
			{
				artefactsBlendingIntensity=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24090));
			}
		}

		public int ArtefactsMinBlendingIntensity
		{
			get
			{
				return artefactsMinBlendingIntensity;
			}
			set
			{
				artefactsMinBlendingIntensity=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24146));
			}
		}

		public int ArtefactsMaxBlendingIntensity
		{
			get
			{
				return artefactsMaxBlendingIntensity;
			}
			set
			{
				artefactsMaxBlendingIntensity=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24208));
			}
		}

		public bool RepairOptimizeIsEnabled
		{
			get
			{
				return repairOptimizeIsEnabled;
			}
			set
			{
				repairOptimizeIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24270));
			}
		}

		public bool OptimizeIsEnabled
		{
			get
			{
				return optimizeIsEnabled;
			}
			set
			{
				optimizeIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24320));
			}
		}

		public bool AutoOptimizeIsEnabled
		{
			get
			{
				return autoOptimizeIsEnabled;
			}
			set
			{
				autoOptimizeIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24358));
			}
		}

		public bool AutoColorIsEnabled
		{
			get
			{
				return autoColorIsEnabled;
			}
			set
			{
				autoColorIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24404));
			}
		}

		/// <summary>
		/// When this is on, the optimize-and-color fragment is appended a second time, identical to
		/// the first.
		/// </summary>
		public bool HDRIsEnabled
		{
			get
			{
				return hdrIsEnabled;
			}
			set
			{
				hdrIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24444));
			}
		}

		/// <summary>
		/// Used only when auto-optimize is off, where it is divided by 100. For example, 40 gives
		/// 0.4.
		/// </summary>
		public int OptimizeValue
		{
			get
			{
				return optimizeValue;
			}
			set
			{
				optimizeValue=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24472));
			}
		}

		public int OptimizeMaxValue
		{
			get
			{
				return optimizeMaxValue;
			}
			set
			{
				optimizeMaxValue=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24502));
			}
		}

		public int OptimizeMinValue
		{
			get
			{
				return optimizeMinValue;
			}
			set
			{
				optimizeMinValue=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24538));
			}
		}

		/// <summary>
		/// Used only when auto-color is off, where it is multiplied by 0.01. For example, 35 gives
		/// 0.35.
		/// </summary>
		public int ColorValue
		{
			get
			{
				return colorValue;
			}
			set
			{
				colorValue=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24574));
			}
		}

		public int ColorMaxValue
		{
			get
			{
				return colorMaxValue;
			}
			set
			{
				colorMaxValue=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24598));
			}
		}

		public int ColorMinValue
		{
			get
			{
				return colorMinValue;
			}
			set
			{
				colorMinValue=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24628));
			}
		}

		public bool IsResizeEnabled
		{
			get
			{
				return isResizeEnabled;
			}
			set
			{
				isResizeEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(12758));
			}
		}

		public bool ResizeTechnicalIsEnabled
		{
			get
			{
				return resizeTechnicalIsEnabled;
			}
			set
			{
				resizeTechnicalIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24658));
			}
		}

		/// <summary>
		/// In percentage mode this is divided by 100 (for example, 50 gives 0.5). In PIXEL mode it
		/// is truncated to an int.
		/// </summary>
		public double ResizeScaleWidth
		{
			get
			{
				return resizeScaleWidth;
			}
			set
			{
				resizeScaleWidth=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24710));
			}
		}

		public double ResizeScaleHeight
		{
			get
			{
				return resizeScaleHeight;
			}
			set
			{
				resizeScaleHeight=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24746));
			}
		}

		public IP2ViewModel.IP2RESIZEPARAMS ResizeParams
		{
			get
			{
				return resizeParams;
			}
			set
			{
				resizeParams=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24784));
			}
		}

		public IP2ViewModel.IP2INTERPOLATIONS ResizeInterpolation
		{
			get
			{
				return resizeInterpolation;
			}
			set
			{
				resizeInterpolation=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24812));
			}
		}

		/// <summary>
		/// Divided by 100 before it is emitted. For example, 70 gives 0.7.
		/// </summary>
		public double RedEyesIntensity
		{
			get
			{
				return redEyesIntensity;
			}
			set
			{
				redEyesIntensity=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24854));
			}
		}

		public bool RedEyesUndoIsEnabled
		{
			get
			{
				return redEyesUndoIsEnabled;
			}
			set
			{
				redEyesUndoIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24890));
			}
		}

		public int RedEyesBorderWidth
		{
			get
			{
				return redEyesBorderWidth;
			}
			set
			{
				redEyesBorderWidth=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24934));
			}
		}

		public bool RedEyesIsEnabled
		{
			get
			{
				return redEyesIsEnabled;
			}
			set
			{
				redEyesIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(24974));
			}
		}

		/// <summary>
		/// Only assigning a new list raises a notification here. Adding or removing entries in the
		/// current list triggers no rebuild until some other property changes.
		/// </summary>
		public IList<RedEyeValue> RedEyesValues
		{
			get
			{
				return redEyesValues;
			}
			set
			{
				redEyesValues=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25010));
			}
		}

		/// <summary>
		/// Turning cut off also resets the rectangle. That happens through the notifying setters,
		/// so one assignment raises five notifications and five previews.
		/// </summary>
		public bool CutIsEnabled
		{
			get
			{
				return cutIsEnabled;
			}
			set
			{
				cutIsEnabled=value;
				// Zeroing the rectangle means a later enable without SetCut emits a cut of zero
				// size.
				if (!cutIsEnabled)
				{
					CutX=0;
					CutY=0;
					CutWidth=0;
					CutHeight=0;
				}
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25040));
			}
		}

		public int CutX
		{
			get
			{
				return cutX;
			}
			set
			{
				cutX=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25068));
			}
		}

		public int CutY
		{
			get
			{
				return cutY;
			}
			set
			{
				cutY=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25080));
			}
		}

		public int CutWidth
		{
			get
			{
				return cutWidth;
			}
			set
			{
				cutWidth=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25092));
			}
		}

		public int CutHeight
		{
			get
			{
				return cutHeight;
			}
			set
			{
				cutHeight=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25112));
			}
		}

		public bool RotateIsEnabled
		{
			get
			{
				return rotateIsEnabled;
			}
			set
			{
				rotateIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25134));
			}
		}

		public int RotateValue
		{
			get
			{
				return rotateValue;
			}
			set
			{
				rotateValue=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25168));
			}
		}

		public bool IsAnalogEffectEnabled
		{
			get
			{
				return isAnalogEffectEnabled;
			}
			set
			{
				isAnalogEffectEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25194));
			}
		}

		/// <summary>
		/// Holds the choices built by CreateEffects. Only the selected item's EffectCommand reaches
		/// the transform text.
		/// </summary>
		public ObservableCollection<Photomizer3.ViewModels.EffectViewModel> AnalogEffects
		{
			get
			{
				return analogEffects;
			}
			set
			{
				analogEffects=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(6346));
			}
		}

		/// <summary>
		/// Its EffectCommand is appended only when IsAnalogEffectEnabled is on and this is not
		/// null.
		/// </summary>
		public Photomizer3.ViewModels.EffectViewModel SelectedAnalogEffect
		{
			get
			{
				return selectedAnalogEffect;
			}
			set
			{
				selectedAnalogEffect=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(6302));
			}
		}

		public bool IsBlackWhiteEffectEnabled
		{
			get
			{
				return isBlackWhiteEffectEnabled;
			}
			set
			{
				isBlackWhiteEffectEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25240));
			}
		}

		public ObservableCollection<Photomizer3.ViewModels.EffectViewModel> BlackWhiteEffects
		{
			get
			{
				return blackWhiteEffects;
			}
			set
			{
				blackWhiteEffects=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(6428));
			}
		}

		public Photomizer3.ViewModels.EffectViewModel SelectedBlackWhiteEffect
		{
			get
			{
				return selectedBlackWhiteEffect;
			}
			set
			{
				selectedBlackWhiteEffect=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(6376));
			}
		}

		public bool IsDistortionEffectEnabled
		{
			get
			{
				return isDistortionEffectEnabled;
			}
			set
			{
				isDistortionEffectEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25294));
			}
		}

		public ObservableCollection<Photomizer3.ViewModels.EffectViewModel> DistortionEffects
		{
			get
			{
				return distortionEffects;
			}
			set
			{
				distortionEffects=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(6016));
			}
		}

		public Photomizer3.ViewModels.EffectViewModel SelectedDistortionEffect
		{
			get
			{
				return selectedDistortionEffect;
			}
			set
			{
				selectedDistortionEffect=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(5964));
			}
		}

		public double DistortionEffectIntensity
		{
			get
			{
				return distortionEffectIntensity;
			}
			set
			{
				distortionEffectIntensity=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25348));
			}
		}

		public bool BordersIsEnabled
		{
			get
			{
				return bordersIsEnabled;
			}
			set
			{
				bordersIsEnabled=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25402));
			}
		}

		public ObservableCollection<Photomizer3.ViewModels.EffectViewModel> Borders
		{
			get
			{
				return borders;
			}
			set
			{
				borders=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25438));
			}
		}

		/// <summary>
		/// It contributes only when BordersIsEnabled is on and it is not null. Border fragments
		/// come last in the transform text.
		/// </summary>
		public Photomizer3.ViewModels.EffectViewModel SelectedBorder
		{
			get
			{
				return selectedBorder;
			}
			set
			{
				selectedBorder=value;
				OnPropertyChanged(Photomizer3.Resources.StringTable.Get(25456));
			}
		}

		public ICommand GetFirstCommand()
		{
			if (firstCommand==null)
			{
				firstCommand=new Photomizer3.Common.StandardCommand(ExecuteFirstCommand,CanExecuteFirstCommand);
			}
			return firstCommand;
		}

		private void ExecuteFirstCommand(object parameter)
		{
		}

		private bool CanExecuteFirstCommand(object parameter)
		{
			return true;
		}

		public ICommand GetSecondCommand()
		{
			if (secondCommand==null)
			{
				secondCommand=new Photomizer3.Common.StandardCommand(ExecuteSecondCommand,CanExecuteSecondCommand);
			}
			return secondCommand;
		}

		private void ExecuteSecondCommand(object parameter)
		{
		}

		private bool CanExecuteSecondCommand(object parameter)
		{
			return true;
		}

		public ICommand GetThirdCommand()
		{
			if (thirdCommand==null)
			{
				thirdCommand=new Photomizer3.Common.StandardCommand(ExecuteThirdCommand,CanExecuteThirdCommand);
			}
			return thirdCommand;
		}

		private void ExecuteThirdCommand(object parameter)
		{
		}

		private bool CanExecuteThirdCommand(object parameter)
		{
			return true;
		}

		/// <summary>
		/// The command is created on first access and cached. Like the right-rotate command, it can
		/// execute only while RotateIsEnabled is on.
		/// </summary>
		public ICommand RotateLeftCommand
		{
			get
			{
				if (rotateLeftCommand==null)
				{
					rotateLeftCommand=new Photomizer3.Common.StandardCommand(RotateLeft,CanRotateLeft);
				}
				return rotateLeftCommand;
			}
		}

		/// <summary>
		/// Adds a quarter turn and wraps at 360. For example, 270 gives 360, which wraps to 0. The
		/// result is assigned through RotateValue, so it triggers a rebuild and preview.
		/// </summary>
		private void RotateLeft(object parameter)
		{
			int rotation=checked(RotateValue+90);
			// Any sum of 360 or more wraps to 0, not to the remainder. A value of 300 would
			// therefore go to 0 rather than 30.
			if (rotation>=360)
			{
				rotation=0;
			}
			RotateValue=rotation;
		}

		private bool CanRotateLeft(object parameter)
		{
			return RotateIsEnabled;
		}

		public ICommand RotateRightCommand
		{
			get
			{
				if (rotateRightCommand==null)
				{
					rotateRightCommand=new Photomizer3.Common.StandardCommand(RotateRight,CanRotateRight);
				}
				return rotateRightCommand;
			}
		}

		/// <summary>
		/// Subtracts a quarter turn and wraps below zero. For example, 0 gives -90, which becomes
		/// 270, and 90 gives 0.
		/// </summary>
		private void RotateRight(object parameter)
		{
			int rotation=checked(RotateValue-90);
			if (rotation<0)
			{
				rotation=checked(rotation+360);
			}
			RotateValue=rotation;
		}

		private bool CanRotateRight(object parameter)
		{
			return RotateIsEnabled;
		}

		/// <summary>
		/// Produces only the rotate and cut fragments. Unlike BuildTransformsXml, it emits the
		/// rotate fragment even when RotateValue is 0.
		/// </summary>
		public string BuildRotateAndCutXml()
		{
			string text = "";
			if (RotateIsEnabled)
			{
				text=text + Photomizer3.Resources.StringTable.Get(25488) + RotateValue + Photomizer3.Resources.StringTable.Get(21638);
			}
			if (CutIsEnabled)
			{
				text=text + Photomizer3.Resources.StringTable.Get(25522) + CutX + Photomizer3.Resources.StringTable.Get(25570) + CutY + Photomizer3.Resources.StringTable.Get(25584) + CutWidth + Photomizer3.Resources.StringTable.Get(25606) + CutHeight + Photomizer3.Resources.StringTable.Get(25630);
			}
			return text;
		}

		/// <summary>
		/// Concatenates fragments in this order: repair, optimize (plus an HDR repeat), red eyes,
		/// tilt shift, negative inversion, cut, resize, rotate, black-and-white, analog, distortion
		/// and borders. With skipEffects set, only cut, resize and rotate remain, because those
		/// blocks do not test the flag. Returns an empty string when nothing is enabled.
		/// </summary>
		public string BuildTransformsXml(bool skipEffects=false)
		{
			string text = "";
			if (RepairIsEnabled&&!skipEffects)
			{
				double strength = 0.0;
				// The kernel size starts at 7 and never takes a user value. The clamps and the odd
				// check below leave it at 7.
				double kernelSize = 7.0;
				double blending = 0.8;
				if (ArtefactsIsEnabled)
				{
					// For example, ArtefactsValue 120 gives 60, which is capped to 50, and
					// blending intensity 50 gives 0.5.
					strength=ArtefactsValue * 0.5;
					blending=ArtefactsBlendingIntensity / 100.0;
					if (strength > 50.0)
					{
						strength=50.0;
					}
					if (kernelSize > 51.0)
					{
						kernelSize=51.0;
					}
				}
				// Kernel size is held between 3 and 51 and forced odd. With 7, the check 7 % 2
				// gives 1, so nothing is added; an even size such as 8 would become 9.
				if (kernelSize < 3.0)
				{
					kernelSize=3.0;
				}
				kernelSize=(kernelSize < 1.0) ? 1.0 : kernelSize;
				kernelSize=(kernelSize % 2.0 != 0.0) ? kernelSize : kernelSize + 1.0;
				// A strength of zero or less, from ArtefactsValue 0 or below, leaves the repair
				// fragment out even when repair is enabled.
				if (strength > 0.0&&ArtefactsIsEnabled)
				{
					// ToString uses the current culture here. Each occurrence of string entry 4534
					// in the number text is replaced with entry 4540 before embedding, and the
					// same is done for the kernel size and blending texts.
					string strengthText = strength.ToString();
					if (strengthText != null&&strengthText.Contains(Photomizer3.Resources.StringTable.Get(4534)))
					{
						strengthText=strengthText.Replace(Photomizer3.Resources.StringTable.Get(4534), Photomizer3.Resources.StringTable.Get(4540));
					}
					string kernelSizeText = kernelSize.ToString();
					if (kernelSizeText != null&&kernelSizeText.Contains(Photomizer3.Resources.StringTable.Get(4534)))
					{
						kernelSizeText=kernelSizeText.Replace(Photomizer3.Resources.StringTable.Get(4534), Photomizer3.Resources.StringTable.Get(4540));
					}
					string blendingText = blending.ToString();
					if (blendingText != null&&blendingText.Contains(Photomizer3.Resources.StringTable.Get(4534)))
					{
						blendingText=blendingText.Replace(Photomizer3.Resources.StringTable.Get(4534), Photomizer3.Resources.StringTable.Get(4540));
					}
					// The inner text carries strength, blending and kernel size in that order and
					// is then wrapped in the outer repair element texts.
					string repairText = Photomizer3.Resources.StringTable.Get(25654) + strengthText + Photomizer3.Resources.StringTable.Get(25694) + blendingText + Photomizer3.Resources.StringTable.Get(25736) + kernelSizeText + Photomizer3.Resources.StringTable.Get(25766);
					text=text + Photomizer3.Resources.StringTable.Get(25806) + repairText + Photomizer3.Resources.StringTable.Get(25838);
				}
			}
			if (OptimizeIsEnabled&&!skipEffects)
			{
				double optimizeLevel = 0.0;
				double colorLevel = 0.0;
				string colorText;
				// Auto-color uses a fixed string-table fragment and ignores ColorValue.
				if (AutoColorIsEnabled)
				{
					colorText=Photomizer3.Resources.StringTable.Get(26108);
				}
				else
				{
					colorLevel=ColorValue * 0.01;
					string colorLevelText = colorLevel.ToString();
					if (colorLevelText != null&&colorLevelText.Contains(Photomizer3.Resources.StringTable.Get(4534)))
					{
						colorLevelText=colorLevelText.Replace(Photomizer3.Resources.StringTable.Get(4534), Photomizer3.Resources.StringTable.Get(4540));
					}
					colorText=Photomizer3.Resources.StringTable.Get(26060) + colorLevelText + Photomizer3.Resources.StringTable.Get(26102);
				}
				// Auto-optimize fixes the level at 1.0 whatever OptimizeValue holds.
				if (AutoOptimizeIsEnabled)
				{
					optimizeLevel=1.0;
				}
				else
				{
					optimizeLevel=OptimizeValue / 100.0;
				}
				// Two levels are derived: limitedLevel is capped at 1.0 and optimizeLevel is
				// raised to at least 1.0. For example, OptimizeValue 40 gives 0.4 and 1.0,
				// OptimizeValue 150 gives 1.0 and 1.5, and auto-optimize gives 1.0 and 1.0.
				double limitedLevel = Math.Min(optimizeLevel, 1.0);
				string limitedLevelText = limitedLevel.ToString();
				if (limitedLevelText != null&&limitedLevelText.Contains(Photomizer3.Resources.StringTable.Get(4534)))
				{
					limitedLevelText=limitedLevelText.Replace(Photomizer3.Resources.StringTable.Get(4534), Photomizer3.Resources.StringTable.Get(4540));
				}
				optimizeLevel=Math.Max(optimizeLevel, 1.0);
				string optimizeLevelText = optimizeLevel.ToString();
				if (optimizeLevelText != null&&optimizeLevelText.Contains(Photomizer3.Resources.StringTable.Get(4534)))
				{
					optimizeLevelText=optimizeLevelText.Replace(Photomizer3.Resources.StringTable.Get(4534), Photomizer3.Resources.StringTable.Get(4540));
				}
				string optimizeText = Photomizer3.Resources.StringTable.Get(26158) + optimizeLevelText + Photomizer3.Resources.StringTable.Get(26184) + limitedLevelText + Photomizer3.Resources.StringTable.Get(26102);
				// The optimize text and the color text are placed together inside one wrapper.
				text=text + Photomizer3.Resources.StringTable.Get(26230) + optimizeText + Photomizer3.Resources.StringTable.Get(14534) + colorText + Photomizer3.Resources.StringTable.Get(25838);
				if (HDRIsEnabled)
				{
					text=text + Photomizer3.Resources.StringTable.Get(26230) + optimizeText + Photomizer3.Resources.StringTable.Get(14534) + colorText + Photomizer3.Resources.StringTable.Get(25838);
				}
			}
			// Emits a header with intensity and border width, then one element per RedEyeValue,
			// then a closing text. An empty list still yields the header and closing text.
			if (RedEyesIsEnabled&&!skipEffects)
			{
				// From this point on, fractional values are formatted with the culture named by
				// string entry 21624 rather than the current culture.
				text=text + Photomizer3.Resources.StringTable.Get(26268) + (RedEyesIntensity / 100.0).ToString(CultureInfo.GetCultureInfo(Photomizer3.Resources.StringTable.Get(21624)).NumberFormat) + Photomizer3.Resources.StringTable.Get(26328) + RedEyesBorderWidth + Photomizer3.Resources.StringTable.Get(26364);
				for (int index = 0; index < RedEyesValues.Count; index++)
				{
					// Coordinates and radii are cast to int, which truncates toward zero. For
					// example, 12.7 becomes 12 and -3.9 becomes -3.
					text=text + Photomizer3.Resources.StringTable.Get(26372) + (int)RedEyesValues[index].X + Photomizer3.Resources.StringTable.Get(25570) + (int)RedEyesValues[index].Y + Photomizer3.Resources.StringTable.Get(26400) + (int)RedEyesValues[index].RadiusX + Photomizer3.Resources.StringTable.Get(26426) + (int)RedEyesValues[index].RadiusY + Photomizer3.Resources.StringTable.Get(21638);
				}
				text=text + Photomizer3.Resources.StringTable.Get(26452);
			}
			// Blur radius, scaled border size and the X, Y, width and height rectangle are emitted
			// in that order.
			if (TiltShiftIsTechnicalEnabled&&!skipEffects)
			{
				text=text + Photomizer3.Resources.StringTable.Get(26492) + TiltShiftBlurRadius.ToString(CultureInfo.GetCultureInfo(Photomizer3.Resources.StringTable.Get(21624)).NumberFormat) + Photomizer3.Resources.StringTable.Get(26546) + (TiltShiftBorderSize / 100.0).ToString(CultureInfo.GetCultureInfo(Photomizer3.Resources.StringTable.Get(21624)).NumberFormat) + Photomizer3.Resources.StringTable.Get(26598) + TiltShiftX + Photomizer3.Resources.StringTable.Get(25570) + TiltShiftY + Photomizer3.Resources.StringTable.Get(25584) + TiltShiftWidth + Photomizer3.Resources.StringTable.Get(25606) + TiltShiftHeight + Photomizer3.Resources.StringTable.Get(26640);
			}
			// The inversion fragment needs both the negative flag and the invert flag.
			if (NegativeIsEnabled&&InvertNegativeIsEnabled&&!skipEffects)
			{
				text=text + Photomizer3.Resources.StringTable.Get(26676);
			}
			if (CutIsEnabled)
			{
				text=text + Photomizer3.Resources.StringTable.Get(25522) + CutX + Photomizer3.Resources.StringTable.Get(25570) + CutY + Photomizer3.Resources.StringTable.Get(25584) + CutWidth + Photomizer3.Resources.StringTable.Get(25606) + CutHeight + Photomizer3.Resources.StringTable.Get(25630);
			}
			// Both resize flags must be on. The interpolation text comes from
			// InterpolationCommands for the chosen mode.
			if (IsResizeEnabled&&ResizeTechnicalIsEnabled)
			{
				string interpolation = Photomizer3.ViewModels.InterpolationCommands.GetCommand(ResizeInterpolation);
				// In any mode other than PIXEL, the values are treated as percentages and height
				// is written before width.
				if (ResizeParams != IP2ViewModel.IP2RESIZEPARAMS.PIXEL)
				{
					double scaleHeight = ResizeScaleHeight / 100.0;
					double scaleWidth = ResizeScaleWidth / 100.0;
					text=text + Photomizer3.Resources.StringTable.Get(26820) + scaleHeight.ToString(CultureInfo.GetCultureInfo(Photomizer3.Resources.StringTable.Get(21624)).NumberFormat) + Photomizer3.Resources.StringTable.Get(26856) + scaleWidth.ToString(CultureInfo.GetCultureInfo(Photomizer3.Resources.StringTable.Get(21624)).NumberFormat) + Photomizer3.Resources.StringTable.Get(26796) + interpolation + Photomizer3.Resources.StringTable.Get(21638);
				}
				else
				{
					// In pixel mode, the values are truncated to whole numbers and height is still
					// written before width.
					text=text + Photomizer3.Resources.StringTable.Get(26760) + (int)ResizeScaleHeight + Photomizer3.Resources.StringTable.Get(25584) + (int)ResizeScaleWidth + Photomizer3.Resources.StringTable.Get(26796) + interpolation + Photomizer3.Resources.StringTable.Get(21638);
				}
			}
			// A zero angle adds nothing here, so an enabled rotation of 0 leaves the output
			// unchanged.
			if (RotateIsEnabled&&RotateValue != 0)
			{
				text=text + Photomizer3.Resources.StringTable.Get(25488) + RotateValue + Photomizer3.Resources.StringTable.Get(21638);
			}
			// Selected effects are appended as their EffectCommand text, with no wrapper added
			// here.
			if (IsBlackWhiteEffectEnabled&&SelectedBlackWhiteEffect != null&&!skipEffects)
			{
				text=text + SelectedBlackWhiteEffect.EffectCommand;
			}
			if (IsAnalogEffectEnabled&&SelectedAnalogEffect != null&&!skipEffects)
			{
				text=text + SelectedAnalogEffect.EffectCommand;
			}
			if (IsDistortionEffectEnabled&&SelectedDistortionEffect != null&&!skipEffects)
			{
				text=text + SelectedDistortionEffect.EffectCommand;
			}
			if (BordersIsEnabled&&SelectedBorder != null&&!skipEffects)
			{
				text=text + SelectedBorder.EffectCommand;
			}
			return text;
		}

		/// <summary>
		/// Writes the rectangle straight into the fields, so only the final CutIsEnabled assignment
		/// raises a notification. The profile and preview are rebuilt once, with all four values
		/// already in place.
		/// </summary>
		public void SetCut(int x, int y, int width, int height)
		{
			cutX=x;
			cutY=y;
			cutWidth=width;
			cutHeight=height;
			// Because the rectangle fields are already set, the reset branch in CutIsEnabled does
			// not run, since the flag is true.
			CutIsEnabled=true;
		}

		/// <summary>
		/// Renders a preview with every enabled step, then relies on OnResultImageReverted for the
		/// follow-up full render.
		/// </summary>
		public void UpdatePreview()
		{
			string text = BuildTransformsXml(false);
			// The handler is added before the preview render starts, so it is already registered
			// when ImagesViewModel reports status for that render.
			imagesViewModel.AddItemStatusHandler(new ImagesViewModel.ImagePathHandler(OnResultImageReverted));
			imagesViewModel.StartPreviewRender(imagesViewModel.CurrentImage,text);
		}

		/// <summary>
		/// Called through the item-status handler. It builds the geometry-only transform text and
		/// starts a full render of the current image with it.
		/// </summary>
		private void OnResultImageReverted(object sender, ImageViewModel image, string arguments)
		{
			string text = BuildTransformsXml(true);
			// The handler is removed before StartFullRender is called, and only the next
			// UpdatePreview adds it again.
			imagesViewModel.RemoveItemStatusHandler(new ImagesViewModel.ImagePathHandler(OnResultImageReverted));
			imagesViewModel.StartFullRender(imagesViewModel.CurrentImage,text);
		}

		/// <summary>
		/// Describes one eye area by its centre and radii. BuildTransformsXml truncates each of
		/// these values to an int.
		/// </summary>
		public struct RedEyeValue
		{
			public double X;

			public double Y;

			public double RadiusX;

			public double RadiusY;
		}
	}
}
