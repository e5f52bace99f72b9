/*
 * Holds one opened image as a bindable view model: its file location and names, its file and pixel
 * format, its metadata objects, the values taken from them, and the frames and bitmaps made from
 * it. Every property setter stores the value in its backing field and then raises one or more
 * change notifications through the base class. The notification names are fetched by numeric id
 * through GetString. The MetaData setter is the only member with real logic: it walks the assigned
 * metadata with a visitor, reads the file size from disk, and pushes selected entries into the
 * individual Meta properties, so File has to be set first. The read-only string properties are
 * recomputed on every read and return null rather than throw when a value is missing or cannot be
 * converted.
 */
namespace PhotoMizer3.Images {
    using System;
    using System.Windows.Media.Imaging;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;
    using System.IO;
    using System.Linq;
    using System.Drawing;
    
    
    /// <summary>
    /// Diese Klasse beinhaltet die Dateiinformationen und die Bilder der geöffneten Datei.
    /// </summary>
    internal class ImageViewModel : Photomizer3.Common.NotifyPropertyChangedBase {
        
        /// <summary>
        /// Determines whether the current file should be included in the task pool
        /// </summary>
        private bool isChecked;
        
        /// <summary>
        /// Uri to the current file
        /// </summary>
        private System.Uri file;
        
        /// <summary>
        /// File name of currently opened file
        /// </summary>
        private string fileName;
        
        /// <summary>
        /// This file should be saved to a subdir in the target folder
        /// </summary>
        public bool KeepOutputSubdirectorys;
        
        /// <summary>
        /// Backing field for RelativeFolderPath; nothing in this class derives or checks it, so it
        /// stays null until a caller assigns it.
        /// </summary>
        private string relativeFolderPath;
        
        /// <summary>
        /// Backing field for FileNameWithoutExtension; it is stored separately from fileName and is
        /// not derived from it here, so callers have to assign both.
        /// </summary>
        private string fileNameWithoutExtension;
        
        /// <summary>
        /// File format of currently opended file
        /// </summary>
        private LORRONIX.ImageProcessor2.Interop.ImageFileFormat fileFormat;
        
        /// <summary>
        /// Pixel format of the current file
        /// </summary>
        private LORRONIX.ImageProcessor2.Interop.PixelFormat pixelFormat;
        
        /// <summary>
        /// All metadata available from the IPT as IImageMetadata
        /// </summary>
        private LORRONIX.ImageProcessor2.Interop.IImageMetadata previewMetaData;
        
        /// <summary>
        /// All global Metadata available from the IPT as IImageMetadata
        /// </summary>
        private LORRONIX.ImageProcessor2.Interop.IImageMetadata globalMetaData;
        
        /// <summary>
        /// All metadata of the current file
        /// </summary>
        private LORRONIX.ImageProcessor2.Interop.IImageMetadata metaData;
        
        /// <summary>
        /// Width of the current image
        /// </summary>
        private object metaWidth;
        
        /// <summary>
        /// Height of the current image
        /// </summary>
        private object metaHeight;
        
        /// <summary>
        /// Bit depth of the current image
        /// </summary>
        private object metaBitDepth;
        
        /// <summary>
        /// File size of the file associated
        /// </summary>
        private object metaSize;
        
        /// <summary>
        /// Capture date of the current image
        /// </summary>
        private object metaCaptured;
        
        /// <summary>
        /// The complete camera name used to capture the image.
        /// </summary>
        private object metaCamera;
        
        /// <summary>
        /// Backing field for MetaGeoLatitude, filled by the MetaData setter only when the collected
        /// metadata contains its key; it is kept as an untyped object, with no conversion or range
        /// check in this class.
        /// </summary>
        private object metaGeoLatitude;
        
        /// <summary>
        /// Backing field for MetaGeoLongitude, filled the same way as the latitude and kept just as
        /// untyped.
        /// </summary>
        private object metaGeoLongitude;
        
        /// <summary>
        /// Backing field for Frame.
        /// </summary>
        private LORRONIX.ImageProcessor2.Interop.IImageFrame frame;
        
        /// <summary>
        /// Backing field for TmpPreviewFrame.
        /// </summary>
        private LORRONIX.ImageProcessor2.Interop.IImageFrame tmpPreviewFrame;
        
        /// <summary>
        /// Backing field for PreviewFrame.
        /// </summary>
        private LORRONIX.ImageProcessor2.Interop.IImageFrame previewFrame;
        
        /// <summary>
        /// Backing field for Bitmap.
        /// </summary>
        private System.Windows.Media.Imaging.WriteableBitmap bitmap;
        
        /// <summary>
        /// Backing field for PreviewBitmap.
        /// </summary>
        private System.Windows.Media.Imaging.WriteableBitmap previewBitmap;
        
        /// <summary>
        /// Backing field for Thumbnail.
        /// </summary>
        private System.Windows.Media.Imaging.WriteableBitmap thumbnail;
        
        /// <summary>
        /// Determines whether the current file should be included in the task pool
        /// </summary>
        public bool IsChecked {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.isChecked;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // No comparison with the old value is made, so assigning the same value again
                // still raises the notification; the same holds for every setter in this class.
                this.isChecked = value;
                this.OnPropertyChanged(GetString(16420));
            }
        }
        
        /// <summary>
        /// Uri to the current file
        /// </summary>
        public System.Uri File {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.file;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The MetaData setter reads File.LocalPath, so File must hold a URI before
                // non-null metadata is assigned; LocalPath on a relative URI throws
                // InvalidOperationException.
                this.file = value;
                this.OnPropertyChanged(GetString(16442));
            }
        }
        
        /// <summary>
        /// File name of currently opened file
        /// </summary>
        public string FileName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.fileName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.fileName = value;
                this.OnPropertyChanged(GetString(16454));
            }
        }
        
        /// <summary>
        /// Target, relative folder of the opened file.
        /// </summary>
        public string RelativeFolderPath {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.relativeFolderPath;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.relativeFolderPath = value;
                this.OnPropertyChanged(GetString(16474));
            }
        }
        
        /// <summary>
        /// File name without extension of currently opened file
        /// </summary>
        public string FileNameWithoutExtension {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.fileNameWithoutExtension;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.fileNameWithoutExtension = value;
                this.OnPropertyChanged(GetString(16514));
            }
        }
        
        /// <summary>
        /// File format of currently opended file
        /// </summary>
        public LORRONIX.ImageProcessor2.Interop.ImageFileFormat FileFormat {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.fileFormat;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Three notifications follow because FileFormatString and
                // FileFormatLowerCaseString have no setter or notification of their own; a binding
                // to them can only refresh when a notification is raised from outside them.
                this.fileFormat = value;
                this.OnPropertyChanged(GetString(16566));
                this.OnPropertyChanged(GetString(16590));
                this.OnPropertyChanged(GetString(16626));
            }
        }
        
        /// <summary>
        /// File format of currently opened file as string
        /// </summary>
        public string FileFormatString {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Enum ToString gives the member name, or the plain number when the value is not a
                // defined member, and this is recomputed on each read.
                return this.FileFormat.ToString();
            }
        }
        
        public string FileFormatLowerCaseString {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // The name is lower-cased with the current culture, because ToLower without
                // arguments uses it, and then every occurrence of one string-table string is
                // replaced by another; nothing is cached.
                return this.FileFormat.ToString().ToLower().Replace(GetString(6980), GetString(14534));
            }
        }
        
        /// <summary>
        /// Pixel format of the current file
        /// </summary>
        public LORRONIX.ImageProcessor2.Interop.PixelFormat PixelFormat {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.pixelFormat;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.pixelFormat = value;
                this.OnPropertyChanged(GetString(16680));
            }
        }
        
        /// <summary>
        /// All metadata available from the IPT as IImageMetadata
        /// </summary>
        public LORRONIX.ImageProcessor2.Interop.IImageMetadata PreviewMetaData {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.previewMetaData;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Unlike MetaData, assigning this only stores and notifies; no values are
                // extracted from it.
                this.previewMetaData = value;
                this.OnPropertyChanged(GetString(16706));
            }
        }
        
        /// <summary>
        /// All global Metadata available from the IPT as IImageMetadata
        /// </summary>
        public LORRONIX.ImageProcessor2.Interop.IImageMetadata GlobalMetaData {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.globalMetaData;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Also only stored and notified; the Meta properties are filled from MetaData
                // alone, never from the global metadata.
                this.globalMetaData = value;
                this.OnPropertyChanged(GetString(16740));
            }
        }
        
        /// <summary>
        /// All metadata of the current file
        /// </summary>
        public LORRONIX.ImageProcessor2.Interop.IImageMetadata MetaData {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.metaData;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The field is assigned before extraction, so it keeps the new object even if the
                // steps below throw partway through.
                this.metaData = value;
                // Assigning null skips all extraction and leaves every Meta property with its
                // earlier value; only the final notification is raised.
                if ((this.metaData != null)) {
                    // The collector is handed to GetAllData as the visitor, and its Metadata
                    // collection is read only after that call returns.
                    MetadataCollector InfoVisitor = new MetadataCollector();
                    this.metaData.GetAllData(((LORRONIX.ImageProcessor2.Interop.IMetadataVisitor)(InfoVisitor)));
                    // FileInfo.Length throws FileNotFoundException when the file does not exist;
                    // that exception leaves the setter before any Meta property or the final
                    // notification is updated.
                    FileInfo FileInfo = new FileInfo(this.File.LocalPath);
                    // Length is a long boxed into object, so MetaSize holds the raw byte count,
                    // for example 2457600 for a file of that many bytes, with no unit conversion.
                    this.MetaSize = ((object)(FileInfo.Length));
                    // Each key is tested with ContainsKey before the indexer is used; a missing
                    // key leaves the property's earlier value untouched. Assigning through the
                    // property makes each found value raise its own notifications before the final
                    // one.
                    if (InfoVisitor.Metadata.ContainsKey(GetString(16772))) {
                        this.MetaCaptured = InfoVisitor.Metadata[GetString(16772)];
                    }
                    if (InfoVisitor.Metadata.ContainsKey(GetString(16820))) {
                        this.MetaCamera = InfoVisitor.Metadata[GetString(16820)];
                    }
                    if (InfoVisitor.Metadata.ContainsKey(GetString(16872))) {
                        this.MetaGeoLatitude = InfoVisitor.Metadata[GetString(16872)];
                    }
                    if (InfoVisitor.Metadata.ContainsKey(GetString(16914))) {
                        this.MetaGeoLongitude = InfoVisitor.Metadata[GetString(16914)];
                    }
                    // Width and height are assigned last, and each of them also raises the
                    // notification it shares with the other dimension.
                    if (InfoVisitor.Metadata.ContainsKey(GetString(16958))) {
                        this.MetaWidth = InfoVisitor.Metadata[GetString(16958)];
                    }
                    if (InfoVisitor.Metadata.ContainsKey(GetString(17016))) {
                        this.MetaHeight = InfoVisitor.Metadata[GetString(17016)];
                    }
                }
                // This notification is raised after all the per-value notifications, and it is
                // raised whether or not the metadata was null.
                this.OnPropertyChanged(GetString(17070));
            }
        }
        
        /// <summary>
        /// Width of the current image
        /// </summary>
        public object MetaWidth {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.metaWidth;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.metaWidth = value;
                // The second id, 17112, is also raised by MetaHeight, so a change to either
                // dimension gives the same extra notification.
                this.OnPropertyChanged(GetString(17090));
                this.OnPropertyChanged(GetString(17112));
            }
        }
        
        /// <summary>
        /// Height of the current image
        /// </summary>
        public object MetaHeight {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.metaHeight;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.metaHeight = value;
                // The first id is this property's own notification, and the second is the one
                // shared with MetaWidth.
                this.OnPropertyChanged(GetString(17156));
                this.OnPropertyChanged(GetString(17112));
            }
        }
        
        /// <summary>
        /// Resolution Info of the current image
        /// </summary>
        public string MetaResolutionString {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Both dimensions must be present. With width 4000 and height 3000 the result is
                // "4000", then the string-table separator, then "3000". If either one is null the
                // result is null.
                if (((this.MetaWidth != null) 
                            && (this.MetaHeight != null))) {
                    try {
                        // Any exception from an element's ToString is swallowed, and the getter
                        // falls through to return null.
                        return string.Concat(this.MetaWidth.ToString(), GetString(4302), this.MetaHeight.ToString());
                    }
                    catch {
                    }
                }
                return null;
            }
        }
        
        /// <summary>
        /// Bit depth of the current image
        /// </summary>
        public object MetaBitDepth {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.metaBitDepth;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The MetaData setter never fills this value; it changes only when a caller
                // assigns it.
                this.metaBitDepth = value;
                this.OnPropertyChanged(GetString(17180));
            }
        }
        
        /// <summary>
        /// File size of the file associated
        /// </summary>
        public object MetaSize {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.metaSize;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The MetaData setter assigns this on every non-null metadata assignment, from the
                // file length on disk, not from the metadata itself.
                this.metaSize = value;
                this.OnPropertyChanged(GetString(17208));
            }
        }
        
        /// <summary>
        /// Capture date of the current image
        /// </summary>
        public object MetaCaptured {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.metaCaptured;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // A second id is raised together with the capture date's own notification, because
                // MetaCapturedString is computed from this value and cannot notify on its own.
                this.metaCaptured = value;
                this.OnPropertyChanged(GetString(17228));
                this.OnPropertyChanged(GetString(17256));
            }
        }
        
        public string MetaCapturedString {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // The conversion is done in two layers: the outer try turns any failure into null,
                // and the inner try only replaces the culture-based formatting.
                if ((this.MetaCaptured != null)) {
                    try {
                        // This is an unboxing cast, so the stored object must be a boxed DateTime;
                        // any other type, for example a string, throws InvalidCastException, which
                        // the outer catch turns into null.
                        System.DateTime MyTime = ((System.DateTime)(this.MetaCaptured));
                        try {
                            // The culture is built from the current language tag of the
                            // translation manager, and ToString with a culture uses that culture's
                            // general date and time pattern. An unknown tag or a null along that
                            // chain falls to the inner catch.
                            return MyTime.ToString(new System.Globalization.CultureInfo(Ralbevel.Localization.TranslationManager.Instance.CurrentLanguage.IetfLanguageTag));
                        }
                        catch (System.Exception ) {
                            // The fallback uses a fixed format string from the table with the
                            // current thread culture; a FormatException thrown here is caught by
                            // the outer catch, which yields null.
                            return MyTime.ToString(GetString(4328));
                        }
                    }
                    catch {
                    }
                }
                return null;
            }
        }
        
        /// <summary>
        /// The complete camera name used to capture the image.
        /// </summary>
        public object MetaCamera {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.metaCamera;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The second notification lets MetaCameraString refresh, since that property has
                // no setter.
                this.metaCamera = value;
                this.OnPropertyChanged(GetString(17296));
                this.OnPropertyChanged(GetString(17320));
            }
        }
        
        public string MetaCameraString {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                if ((this.MetaCamera != null)) {
                    try {
                        // The camera value is stored untyped, so its ToString is shown as it is; a
                        // value whose ToString throws yields null rather than an exception in the
                        // binding.
                        return this.MetaCamera.ToString();
                    }
                    catch {
                    }
                }
                return null;
            }
        }
        
        public object MetaGeoLatitude {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.metaGeoLatitude;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The latitude has no string form in this class; bindings get the raw object as
                // the MetaData setter stored it.
                this.metaGeoLatitude = value;
                this.OnPropertyChanged(GetString(17356));
            }
        }
        
        public object MetaGeoLongitude {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.metaGeoLongitude;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The longitude is handled the same way as the latitude: stored untyped, notified
                // once, with no formatting here.
                this.metaGeoLongitude = value;
                this.OnPropertyChanged(GetString(17390));
            }
        }
        
        /// <summary>
        /// Frame which is beeing processed
        /// </summary>
        public LORRONIX.ImageProcessor2.Interop.IImageFrame Frame {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.frame;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Frame is only stored and notified; nothing here creates, copies or releases the
                // frame object.
                this.frame = value;
                this.OnPropertyChanged(GetString(17426));
            }
        }
        
        /// <summary>
        /// Provides access to a smaller version of the frame to quickly update workspace
        /// </summary>
        public LORRONIX.ImageProcessor2.Interop.IImageFrame TmpPreviewFrame {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.tmpPreviewFrame;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The temporary preview frame is kept independently of PreviewFrame, and neither
                // setter updates the other.
                this.tmpPreviewFrame = value;
                this.OnPropertyChanged(GetString(17440));
            }
        }
        
        /// <summary>
        /// Main preview frame from IPT
        /// </summary>
        public LORRONIX.ImageProcessor2.Interop.IImageFrame PreviewFrame {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.previewFrame;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Assigning a preview frame does not rebuild PreviewBitmap; the two are set
                // separately.
                this.previewFrame = value;
                this.OnPropertyChanged(GetString(17474));
            }
        }
        
        /// <summary>
        /// It only stores and notifies, like the other bitmap properties; the bitmap is a WPF
        /// DispatcherObject, so code touching its pixels must run on the thread that owns it unless
        /// it is frozen.
        /// </summary>
        public System.Windows.Media.Imaging.WriteableBitmap Bitmap {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.bitmap;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                this.bitmap = value;
                this.OnPropertyChanged(GetString(17502));
            }
        }
        
        /// <summary>
        /// Main preview bitmap for the workspace bitmap
        /// </summary>
        public System.Windows.Media.Imaging.WriteableBitmap PreviewBitmap {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.previewBitmap;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The preview bitmap is separate from Bitmap and Thumbnail, and setting one never
                // changes the others.
                this.previewBitmap = value;
                this.OnPropertyChanged(GetString(17518));
            }
        }
        
        /// <summary>
        /// Thumbnail
        /// </summary>
        public System.Windows.Media.Imaging.WriteableBitmap Thumbnail {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return this.thumbnail;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The thumbnail is stored and notified like the other bitmaps, with no size check
                // here.
                this.thumbnail = value;
                this.OnPropertyChanged(GetString(17548));
            }
        }
        
        /// <summary>
        /// Every notification name, separator and fallback format in this class comes through this
        /// helper, so each id used must be present in the string table.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetString(int id) {
            // The result of the table lookup is cast to string; a null result passes through as
            // null, while a non-string object throws InvalidCastException.
            return ((string)(Photomizer3.Resources.StringTable.Get(id)));
        }
    }
}
