namespace PhotoMizer3.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "" +
        "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance;

		public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DefaultInputDir {
			get {
                return ((string)(this["DefaultInputDir"]));
            }
			set {
                this["DefaultInputDir"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DefaultOutputDir {
			get {
                return ((string)(this["DefaultOutputDir"]));
            }
			set {
                this["DefaultOutputDir"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CountProgramRuns {
			get {
                return ((int)(this["CountProgramRuns"]));
            }
			set {
                this["CountProgramRuns"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CountExecutedPhotoJobs {
			get {
                return ((int)(this["CountExecutedPhotoJobs"]));
            }
			set {
                this["CountExecutedPhotoJobs"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:00")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.TimeSpan TotalRunTime {
			get {
                return ((global::System.TimeSpan)(this["TotalRunTime"]));
            }
			set {
                this["TotalRunTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1989-01-01")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.DateTime InstallDate {
			get {
                return ((global::System.DateTime)(this["InstallDate"]));
            }
			set {
                this["InstallDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SettingsStartMaximized {
			get {
                return ((bool)(this["SettingsStartMaximized"]));
            }
			set {
                this["SettingsStartMaximized"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SettingsAutomaticUpdate {
			get {
                return ((bool)(this["SettingsAutomaticUpdate"]));
            }
			set {
                this["SettingsAutomaticUpdate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SettingsLoadThumbnails {
			get {
                return ((bool)(this["SettingsLoadThumbnails"]));
            }
			set {
                this["SettingsLoadThumbnails"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SettingsShowStatistics {
			get {
                return ((bool)(this["SettingsShowStatistics"]));
            }
			set {
                this["SettingsShowStatistics"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SettingsConvertEndSound {
			get {
                return ((bool)(this["SettingsConvertEndSound"]));
            }
			set {
                this["SettingsConvertEndSound"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SettingsKeepOutputSubdirectorys {
			get {
                return ((bool)(this["SettingsKeepOutputSubdirectorys"]));
            }
			set {
                this["SettingsKeepOutputSubdirectorys"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SettingsKeepOriginalCreatedDate {
			get {
                return ((bool)(this["SettingsKeepOriginalCreatedDate"]));
            }
			set {
                this["SettingsKeepOriginalCreatedDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int SettingsExtendFilenames {
			get {
                return ((int)(this["SettingsExtendFilenames"]));
            }
			set {
                this["SettingsExtendFilenames"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("_photomizer3")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SettingsExtendFilenameString {
			get {
                return ((string)(this["SettingsExtendFilenameString"]));
            }
			set {
                this["SettingsExtendFilenameString"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("90")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int SettingsQualityJPG {
			get {
                return ((int)(this["SettingsQualityJPG"]));
            }
			set {
                this["SettingsQualityJPG"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int SettingsOutputFormat {
			get {
                return ((int)(this["SettingsOutputFormat"]));
            }
			set {
                this["SettingsOutputFormat"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SettingsShowProfileEditor {
			get {
                return ((bool)(this["SettingsShowProfileEditor"]));
            }
			set {
                this["SettingsShowProfileEditor"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SettingsAutoExpandModules {
			get {
                return ((bool)(this["SettingsAutoExpandModules"]));
            }
			set {
                this["SettingsAutoExpandModules"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("90")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int SettingsQualityJXR {
			get {
                return ((int)(this["SettingsQualityJXR"]));
            }
			set {
                this["SettingsQualityJXR"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("true;false;false;false;false;false;false;false;false;false;false;true")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SettingsModulesExpanded {
			get {
                return ((string)(this["SettingsModulesExpanded"]));
            }
			set {
                this["SettingsModulesExpanded"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SettingsDefaultPreset {
			get {
                return ((string)(this["SettingsDefaultPreset"]));
            }
			set {
                this["SettingsDefaultPreset"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("true;false;false;false;false;false;false;false;false;false;false")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SettingsModulesEnabled {
			get {
                return ((string)(this["SettingsModulesEnabled"]));
            }
			set {
                this["SettingsModulesEnabled"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool UpgradeRequired {
			get {
                return ((bool)(this["UpgradeRequired"]));
            }
			set {
                this["UpgradeRequired"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SettingsEditMode {
			get {
                return ((bool)(this["SettingsEditMode"]));
            }
			set {
                this["SettingsEditMode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SettingsShowSplitView {
			get {
                return ((bool)(this["SettingsShowSplitView"]));
            }
			set {
                this["SettingsShowSplitView"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int SettingsSaveType {
			get {
                return ((int)(this["SettingsSaveType"]));
            }
			set {
                this["SettingsSaveType"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string LastProfile {
			get {
                return ((string)(this["LastProfile"]));
            }
			set {
                this["LastProfile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string LastSourceFolder {
			get {
                return ((string)(this["LastSourceFolder"]));
            }
			set {
                this["LastSourceFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string LastTargetFolder {
			get {
                return ((string)(this["LastTargetFolder"]));
            }
			set {
                this["LastTargetFolder"] = value;
            }
        }
        
        static Settings() {
            defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
        }
    }
}
