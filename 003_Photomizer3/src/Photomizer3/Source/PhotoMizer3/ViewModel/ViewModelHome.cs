using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PhotoMizer3.Utils;
using PhotoMizer3.ViewModel.IP2ViewModel;
using PhotoMizer3.Webcam;
using WebCam_Capture;
using PhotoMizer3.Properties;
using PhotoMizer3.Utils.LineDetection;
using PhotoMizer3.FaceDetection;
using PhotoMizer3.Images2PDF;
using PhotoMizer3.CustomUserControls;

namespace PhotoMizer3.ViewModel
{
    internal partial class ViewModelHome : LOMGFCFDHHOKCBIKABMFJKKHEHCEDGNMCFPF
    {
        //=====================================
        //// GENERAL EFFECT PROPERTIES

        public GGKHDBFKHNEEBGHGHPEKJNJHNCPIBNCLPFMD SelectedBlackWhiteEffect
        {
            // EFFECT BLACKWHITE
            get { return (GGKHDBFKHNEEBGHGHPEKJNJHNCPIBNCLPFMD)FGDJLNMHMHGGOHIMIGLHIPAKOCDACNGPFMLJ; }
            set
            {
                FGDJLNMHMHGGOHIMIGLHIPAKOCDACNGPFMLJ = value;
                this.ConvertJobViewModel.EffectBlackWhite = value == null ? (IP2ViewModel.IP2EFFECTSBLACKWHITE?)null : (IP2ViewModel.IP2EFFECTSBLACKWHITE)value.ID;
                OnPropertyChanged("SelectedBlackWhiteEffect");
            }
        }

        public ObservableCollection<GGKHDBFKHNEEBGHGHPEKJNJHNCPIBNCLPFMD> BlackWhiteEffects
        {
            // EFFECTS BLACKWHITE
            get { return KDBBLDODGKHHLKGBJMHMOAOCGMHDENJDFKOA; }
            set { KDBBLDODGKHHLKGBJMHMOAOCGMHDENJDFKOA = value; OnPropertyChanged("BlackWhiteEffects"); }
        }

        public GGKHDBFKHNEEBGHGHPEKJNJHNCPIBNCLPFMD SelectedArtisticEffect
        {
            // EFFECT ARTISTIC
            get { return (GGKHDBFKHNEEBGHGHPEKJNJHNCPIBNCLPFMD)PFCIJOJGFKOPNIABJHHKBCFBCMABIEOJPCOD; }
            set { PFCIJOJGFKOPNIABJHHKBCFBCMABIEOJPCOD = value; OnPropertyChanged("SelectedArtisticEffect"); }
        }

        public ObservableCollection<GGKHDBFKHNEEBGHGHPEKJNJHNCPIBNCLPFMD> ArtisticEffects
        {
            // EFFECT ARTISTIC
            get { return CLGGFOKGDFFDLKHLAHKLIGJCPNPFNCOMCLCB; }
            set { CLGGFOKGDFFDLKHLAHKLIGJCPNPFNCOMCLCB = value; OnPropertyChanged("ArtisticEffects"); }
        }

        public GGKHDBFKHNEEBGHGHPEKJNJHNCPIBNCLPFMD SelectedT3DEffect
        {
            get { return (GGKHDBFKHNEEBGHGHPEKJNJHNCPIBNCLPFMD)BMBOGKKAFJEANBLAABIOCFOPNFCINEJGLCBO; }
            set { BMBOGKKAFJEANBLAABIOCFOPNFCINEJGLCBO = value; OnPropertyChanged("SelectedT3DEffect"); }
        }

        //// GENERAL EFFECT PROPERTIES END
        //=====================================

        public ObservableCollection<GGKHDBFKHNEEBGHGHPEKJNJHNCPIBNCLPFMD> T3DEffects
        {
            get { return PEOJONLKKNGIENMHDAFCNLMGPMGJMDMFKDMJ; }
            set { PEOJONLKKNGIENMHDAFCNLMGPMGJMDMFKDMJ = value; OnPropertyChanged("T3DEffects"); }
        }

        public ObservableCollection<string> Profiles 
        {
            get 
            {
                ObservableCollection<string> retval = new ObservableCollection<string>(ProfileLoader.Instance.GetProfiles());

                if (Settings.Default.SettingsDefaultPreset != null && Settings.Default.SettingsDefaultPreset.Length > 0 && ProfileLoader.Instance.ProfileExists(Settings.Default.SettingsDefaultPreset))
                {
                    SelectedProfile = retval.Where(q => q == Settings.Default.SettingsDefaultPreset).FirstOrDefault();
                }
                else if (retval != null && retval.Count > 0 && String.IsNullOrWhiteSpace(SelectedProfile))
                {
                    SelectedProfile = retval.First();
                }

                return retval; 
            }
            set { OnPropertyChanged("Profiles"); }
        }

        public string SelectedProfile
        {
            set
            {
                if ((string)FHPFGEHFMLHCMMFCEAINEEKOHJPMCPJFKHOG == value)
                    return;

                FHPFGEHFMLHCMMFCEAINEEKOHJPMCPJFKHOG = value;
                ModulesViewModel.IsLoadingProfile = true;

                if (!String.IsNullOrEmpty((string)FHPFGEHFMLHCMMFCEAINEEKOHJPMCPJFKHOG))
                {
                    ProfileLoader.PROFILE_ELEMENT_CONTAINER profileElem = (ProfileLoader.PROFILE_ELEMENT_CONTAINER)ProfileEditorViewModel.Load(ProfileLoader.Instance.GetProfilePath(value));

                    if (profileElem != null)
                    {
                        for (int i = 0; i < profileElem.Elements.Length; i++)
                        {
                            // MAIN CONFIG (OFF/On)
                            // ====================                                     
                            if (profileElem.Elements[i].GetType() == typeof(ProfileLoader.OPTIMIZE))
                            {
                                // OPTIMIZE
                                ProfileLoader.OPTIMIZE _val = (ProfileLoader.OPTIMIZE)profileElem.Elements[i];
                                ModulesViewModel.Optimize = _val.isEnabled;
                                ConvertJobViewModel.OptimizeBrightness = (int)_val.brightness;
                                ConvertJobViewModel.OptimizeContrast = (int)_val.contrast;
                                ConvertJobViewModel.OptimizeColors = _val.colors;
                                ConvertJobViewModel.OptimizeSharpness = _val.sharpness;
                                ConvertJobViewModel.OptimizeLevels = _val.levels;
                            }
                            else if (profileElem.Elements[i].GetType() == typeof(ProfileLoader.RED_EYES))
                            {
                                // RED_EYES
                                ProfileLoader.RED_EYES _val = (ProfileLoader.RED_EYES)profileElem.Elements[i];
                                ModulesViewModel.RedEyes = _val.isEnabled;
                                ConvertJobViewModel.RedEyesThreshold = Convert.ToInt32(_val.val);
                            }
                            else if (profileElem.Elements[i].GetType() == typeof(ProfileLoader.ROTATE))
                            {
                                // ROTATE
                                ProfileLoader.ROTATE _val = (ProfileLoader.ROTATE)profileElem.Elements[i];
                                ModulesViewModel.AutoRotate = _val.isEnabled;
                                ConvertJobViewModel.AutoRotateAngle = Convert.ToInt32(_val.val);
                            }
                            else if (profileElem.Elements[i].GetType() == typeof(ProfileLoader.REPAIR))
                            {
                                // REPAIR
                                ProfileLoader.REPAIR _val = (ProfileLoader.REPAIR)profileElem.Elements[i];
                                ModulesViewModel.Repair = _val.isEnabled;
                                ConvertJobViewModel.RepairThreshold = Convert.ToInt32(_val.val);
                                ConvertJobViewModel.RepairRadius = (int)_val.radius;
                            }
                            else if (profileElem.Elements[i].GetType() == typeof(ProfileLoader.RESIZE))
                            {
                                // RESIZE
                                ProfileLoader.RESIZE _val = (ProfileLoader.RESIZE)profileElem.Elements[i];
                                ModulesViewModel.Resize = _val.isEnabled;
                                IsResizeWithEnabled = _val.isResizeWithEnabled;
                                SelectedResizeType = _val.resizeIndex;
                                ResizeWidthString = _val.customResizeWidth.ToString();
                                ResizeHeightString = _val.customResizeHeight.ToString();
                                ConvertJobViewModel.IP2Interpolation = (IP2INTERPOLATIONS)_val.interpolationIndex; 
                                InterpolationIsEnabled = _val.interpolationIsEnabled;
                            }
                            else if (profileElem.Elements[i].GetType() == typeof(ProfileLoader.NEGATIVE))
                            {
                                //NEGATIVE
                                ProfileLoader.NEGATIVE _val = (ProfileLoader.NEGATIVE)profileElem.Elements[i];
                                ModulesViewModel.Negative = _val.isEnabled;
                            }
                            else if (profileElem.Elements[i].GetType() == typeof(ProfileLoader.TILT_SHIFT))
                            {
                                //TILT_SHIFT
                                ProfileLoader.TILT_SHIFT _val = (ProfileLoader.TILT_SHIFT)profileElem.Elements[i];
                                ModulesViewModel.TiltShift = _val.isEnabled;
                                ConvertJobViewModel.TiltShiftFocusArea = Convert.ToDouble(_val.val);
                                ConvertJobViewModel.TiltShiftBlur = _val.blur;
                            }
                            else if (profileElem.Elements[i].GetType() == typeof(ProfileLoader.EFFECT_BLACKWHITE))
                            {
                                // EFFECT_BLACKWHITE
                                ProfileLoader.EFFECT_BLACKWHITE _val = (ProfileLoader.EFFECT_BLACKWHITE)profileElem.Elements[i];
                                ModulesViewModel.EffectBlackWhite = _val.isEnabled;
                                SelectedBlackWhiteEffect = _val.val != null && _val.val > 0 ? BlackWhiteEffects.Where(q => q.ID == _val.val).First() : SelectedBlackWhiteEffect;
                            }
                            else if (profileElem.Elements[i].GetType() == typeof(ProfileLoader.EFFECT_ANALOG))
                            {
                                // EFFECT_ANALOG
                                ProfileLoader.EFFECT_ANALOG _val = (ProfileLoader.EFFECT_ANALOG)profileElem.Elements[i];
                                ModulesViewModel.EffectAnalog = _val.isEnabled;
                                SelectedAnalogEffect = _val.val != null && _val.val > 0 ? AnalogEffects.Where(q => q.ID == _val.val).First() : SelectedAnalogEffect;
                            }
                            else if (profileElem.Elements[i].GetType() == typeof(ProfileLoader.DISTORTION))
                            {
                                // DISTORTION
                                ProfileLoader.DISTORTION _val = (ProfileLoader.DISTORTION)profileElem.Elements[i];
                                ModulesViewModel.Distortion = _val.isEnabled;
                                SelectedDistortionEffect = _val.val != null && _val.val > 0 ? DistortionEffects.Where(q => q.ID == _val.val).First() : SelectedDistortionEffect;
                                ConvertJobViewModel.DistortionStrength = _val.strength;
                            }
                            else if (profileElem.Elements[i].GetType() == typeof(ProfileLoader.BORDER))
                            {
                                // BORDER 
                                ProfileLoader.BORDER _val = (ProfileLoader.BORDER)profileElem.Elements[i];
                                ModulesViewModel.Border = _val.isEnabled;
                                SelectedBorderEffect = _val.val != null && _val.val > 0 ? BorderEffects.Where(q => q.ID == _val.val).First() : SelectedBorderEffect;
                            }
                            else if (profileElem.Elements[i].GetType() == typeof(ProfileLoader.OUTPUT_FORMAT))
                            {
                                // OUTPUT FORMAT                        
                                ProfileLoader.OUTPUT_FORMAT _val = (ProfileLoader.OUTPUT_FORMAT)profileElem.Elements[i];
                                SettingsViewModel.OutputFormatDropDownIndex = (int)_val.val;
                                if ((int)_val.val == 0 || (int)_val.val == 5)
                                {
                                    SettingsViewModel.OutputQuality = (int)_val.quality;
                                }
                            } 
                            // ====================
                        }
                    }
                }

                ProfileEditorViewModel.CurrentProfile = (string)FHPFGEHFMLHCMMFCEAINEEKOHJPMCPJFKHOG;
                ModulesViewModel.IsLoadingProfile = false;
                OnPropertyChanged("SelectedProfile");
            }

            get { return (string)FHPFGEHFMLHCMMFCEAINEEKOHJPMCPJFKHOG; }
        }
    }
}
