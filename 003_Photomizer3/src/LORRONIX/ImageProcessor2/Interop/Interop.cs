namespace LORRONIX.ImageProcessor2.Interop {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("6B808E1B-0248-42A6-A4C2-ACBDB71A1152"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IAttributeComposer {
        void SetAttribute(string Name, string Value);

        [return: MarshalAs(UnmanagedType.Interface)]
        IAttributeComposer SetSubAttributeList(string Name);

        void Commit();
    }

    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FNonExtensible), Guid("47646232-C34B-463A-A8A0-B61012E6D8CB")]
    public class HDX4ImageProcessor : IHDX4ImageProcessor2, IBackgroundThreadManager {
        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IStorageManager CreateStorageManager();

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IImageDeviceManager CreateImageDeviceManager();

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IImageSerializer CreateImageSerializer();

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IParamsContainer CreateEmptyParamsContainer();

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IParamsContainer CreateParamsContainerFromXml([MarshalAs(UnmanagedType.BStr)] string XmlParamsText);

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IImageFrame CreateImageFrame(uint Width, uint Height, PixelFormat Format);

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IImageFrame CreateImageFrameFromBuffer(UIntPtr BufferSize, IntPtr BufferData, uint Stride, uint Width, uint Height, PixelFormat Format);

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IImageFrame CreateImageFrameFromDeleter(IntPtr Storage, uint Width, uint Height, PixelFormat Format, uint Stride, IntPtr Object, IntPtr ObjectDeleter);

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IImageFrame CreateFrameInputView(IntPtr BufferData, uint Width, uint Height, PixelFormat Format, uint Stride);

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IImageFrame CreateFrameOutputView(IntPtr BufferData, uint Width, uint Height, PixelFormat Format, uint Stride);

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IImageFrame CreateThumbnail([In, MarshalAs(UnmanagedType.Interface)] IImageFrame SrcFrame, uint MaxWidthHeight, bool HighQuality, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);

        public extern void CopyFrameToClipboard(IntPtr Window, [In, MarshalAs(UnmanagedType.Interface)] IImageFrame TheFrame, [In, MarshalAs(UnmanagedType.Interface)] IImageMetadata Metadata, [In, MarshalAs(UnmanagedType.Interface)] IConstStorage EncodedFrame, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);

        public extern void CreateFrameFromClipboard(IntPtr Window, [MarshalAs(UnmanagedType.Interface)] out IImageFrame TheFrame, [MarshalAs(UnmanagedType.Interface)] out IImageMetadata Metadata, [MarshalAs(UnmanagedType.Interface)] out IConstStorage EncodedFrame, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IImageMetadata CreateEmptyImageMetadata();

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IImageMetadata CreateImageMetadataFromXml([MarshalAs(UnmanagedType.BStr)] string XmlMetadataText);

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IFrameJob CreateFrameJobFromXml([MarshalAs(UnmanagedType.BStr)] string XmlTransformList, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IJobComposer CreateJobComposer();

        [return: MarshalAs(UnmanagedType.Interface)]
        public extern IFrameJob MergeFrameJobs([In, MarshalAs(UnmanagedType.Interface)] IFrameJob FirstJob, [In, MarshalAs(UnmanagedType.Interface)] IFrameJob SecondJob);

        public extern bool MetadataAreEqual([In, MarshalAs(UnmanagedType.Interface)] IImageMetadata Metadata0, [In, MarshalAs(UnmanagedType.Interface)] IImageMetadata Metadata1);

        public extern bool FramesAreEqual([In, MarshalAs(UnmanagedType.Interface)] IImageFrame Frame0, [In, MarshalAs(UnmanagedType.Interface)] IImageFrame Frame1);

        public extern void CancelIdleThreads();

        public extern void StopAllBackgroundThreads();

        public extern void SetThreadPriorityAsBackgroundWorker();

        public extern void ResetThreadPriorityToForeground();

        [return: MarshalAs(UnmanagedType.U4)]
        public extern uint PreventFromEnteringSleep();

        public extern void ResetSleepEnteringPrevention(uint previous_state);
    }

    [Guid("17D68A6A-448B-4247-AE7C-FAA33B37BA38"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IBackgroundThreadManager {
        void CancelIdleThreads();

        void StopAllBackgroundThreads();

        void SetThreadPriorityAsBackgroundWorker();

        void ResetThreadPriorityToForeground();

        [return: MarshalAs(UnmanagedType.U4)]
        uint PreventFromEnteringSleep();

        void ResetSleepEnteringPrevention(uint previous_state);
    }

    [Guid("021BC152-1539-41C3-AF77-CB8F9F4A407A"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface ICallbackHandler {
        [return: MarshalAs(UnmanagedType.Bool)]
        bool HandleWarning([MarshalAs(UnmanagedType.BStr)] string DebugString, ResultCode WarningCode, [In, Optional, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalInfo);

        [return: MarshalAs(UnmanagedType.Bool)]
        bool HandleProgress(float PercentCompleted);

        void GetTraits(out uint MaxThreadCount, out uint CallbackInterval);
    }

    [Guid("08FB0C6D-ACE8-40FA-9216-39F613780BFF"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IConstStorage {
        [return: MarshalAs(UnmanagedType.Interface)]
        IInputStream UseStream();

        void MapInMemory(out UIntPtr Memory, out UIntPtr Size);
        void UnmapMemory();
        void DiscardMapping();
        void Close();
    }

    [Guid("2BC2AB28-D7E4-48C5-975B-F45BB525894A"), TypeLibType(TypeLibTypeFlags.FNonExtensible), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
    public interface IFrameInternals {
        void GetInternals(out IntPtr Buffer, out UIntPtr Size, out uint Stride, out PixelFormat Format, out uint Width);
        void LockExclusive();
        void UnlockExclusive();
        void LockShared();
        void UnlockShared();
        void ConvertFormatTo(PixelFormat NewFormat, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);
    }

    [ComImport, Guid("0D6BE433-B5E8-4482-9B43-2AEB40D3A112"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IFrameJob {
        [return: MarshalAs(UnmanagedType.Interface)]
        IFrameJob Clone();

        void ExecuteInplace([In, MarshalAs(UnmanagedType.Interface)] IImageFrame FrameInputOutput, [In, MarshalAs(UnmanagedType.Interface)] IImageMetadata MetadataInputOutput, [In, Optional, MarshalAs(UnmanagedType.Interface)] ICallbackHandler Handler);

        void TestExecute([In, MarshalAs(UnmanagedType.Interface)] IImageFrame FrameInput, [In, MarshalAs(UnmanagedType.Interface)] IImageMetadata MetadataInput, out uint ResultWidth, out uint ResultHeight, out PixelFormat ResultFormat);

        void ExecuteClone([In, MarshalAs(UnmanagedType.Interface)] IImageFrame FrameInput, [In, MarshalAs(UnmanagedType.Interface)] IImageMetadata MetadataInput, [In, MarshalAs(UnmanagedType.Interface)] IImageFrame FrameResult, [In, MarshalAs(UnmanagedType.Interface)] IImageMetadata MetadataResult, [In, Optional, MarshalAs(UnmanagedType.Interface)] ICallbackHandler Handler);

        void GetInfo(out bool CanMutateFrame, out bool CanMutateMetadata, out uint TransformCount);
    }

    [Guid("7BD2EC85-0832-4324-A9CA-4A59CB803CFF"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IHDX4ImageProcessor2 {
        [return: MarshalAs(UnmanagedType.Interface)]
        IStorageManager CreateStorageManager();

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageDeviceManager CreateImageDeviceManager();

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageSerializer CreateImageSerializer();

        [return: MarshalAs(UnmanagedType.Interface)]
        IParamsContainer CreateEmptyParamsContainer();

        [return: MarshalAs(UnmanagedType.Interface)]
        IParamsContainer CreateParamsContainerFromXml([MarshalAs(UnmanagedType.BStr)] string XmlParamsText);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageFrame CreateImageFrame(uint Width, uint Height, PixelFormat Format);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageFrame CreateImageFrameFromBuffer(UIntPtr BufferSize, IntPtr BufferData, uint Stride, uint Width, uint Height, PixelFormat Format);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageFrame CreateImageFrameFromDeleter(IntPtr Storage, uint Width, uint Height, PixelFormat Format, uint Stride, IntPtr Object, IntPtr ObjectDeleter);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageFrame CreateFrameInputView(IntPtr BufferData, uint Width, uint Height, PixelFormat Format, uint Stride);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageFrame CreateFrameOutputView(IntPtr BufferData, uint Width, uint Height, PixelFormat Format, uint Stride);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageFrame CreateThumbnail([In, MarshalAs(UnmanagedType.Interface)] IImageFrame SrcFrame, uint MaxWidthHeight, bool HighQuality, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);

        void CopyFrameToClipboard(IntPtr Window, [In, MarshalAs(UnmanagedType.Interface)] IImageFrame TheFrame, [In, MarshalAs(UnmanagedType.Interface)] IImageMetadata Metadata, [In, MarshalAs(UnmanagedType.Interface)] IConstStorage EncodedFrame, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);

        void CreateFrameFromClipboard(IntPtr Window, [MarshalAs(UnmanagedType.Interface)] out IImageFrame TheFrame, [MarshalAs(UnmanagedType.Interface)] out IImageMetadata Metadata, [MarshalAs(UnmanagedType.Interface)] out IConstStorage EncodedFrame, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageMetadata CreateEmptyImageMetadata();

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageMetadata CreateImageMetadataFromXml([MarshalAs(UnmanagedType.BStr)] string XmlMetadataText);

        [return: MarshalAs(UnmanagedType.Interface)]
        IFrameJob CreateFrameJobFromXml([MarshalAs(UnmanagedType.BStr)] string XmlTransformList, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);

        [return: MarshalAs(UnmanagedType.Interface)]
        IJobComposer CreateJobComposer();

        [return: MarshalAs(UnmanagedType.Interface)]
        IFrameJob MergeFrameJobs([In, MarshalAs(UnmanagedType.Interface)] IFrameJob FirstJob, [In, MarshalAs(UnmanagedType.Interface)] IFrameJob SecondJob);

        [return: MarshalAs(UnmanagedType.Bool)]
        bool MetadataAreEqual([MarshalAs(UnmanagedType.Interface), In] IImageMetadata Metadata0, [MarshalAs(UnmanagedType.Interface), In] IImageMetadata Metadata1);

        [return: MarshalAs(UnmanagedType.Bool)]
        bool FramesAreEqual([MarshalAs(UnmanagedType.Interface), In] IImageFrame Frame0, [MarshalAs(UnmanagedType.Interface), In] IImageFrame Frame1);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FNonExtensible), Guid("6C477FD4-7E01-490F-BDCE-FA90D064B844")]
    public interface IImageDeviceManager {
        IImageSourceDevice[] ListImageSourceDevices([In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageSourceDevice CreateImageSourceDevice([MarshalAs(UnmanagedType.BStr)] string DeviceID, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);

        IImageSourceDevice[] ListImageSinkDevices([In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageSourceDevice CreateImageSinkDevice([MarshalAs(UnmanagedType.BStr)] string DeviceID, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);
    }

    [Guid("7823D895-EB1F-4E84-A2BC-86A6A46BDF1E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FNonExtensible), ComImport]
    public interface IImageFrame {
        [return: MarshalAs(UnmanagedType.Interface)]
        IImageFrame Clone([In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);

        void GetMetrics(out uint Width, out uint Height, out uint BitDepth, out PixelFormat Format);

        void CopyToBuffer([In] IntPtr DstBuffer, [In] UIntPtr DstSize, [In] uint DstStride, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);

        void CopyRectToBuffer([In] uint RectX, [In] uint RectY, [In] uint RectWidth, [In] uint RectHeight, [In] IntPtr DstBuffer, [In] UIntPtr DstSize, [In] uint DstStride, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("D57F4C5B-9FEA-44DD-8BB5-DC4941B3F4B5"), TypeLibType(TypeLibTypeFlags.FNonExtensible), ComImport]
    public interface IImageMetadata {
        void GetValue(string Key, [In, MarshalAs(UnmanagedType.Interface)] IMetadataVisitor Visitor);

        void RemoveValue(string Key);

        [return: MarshalAs(UnmanagedType.Bool)]
        bool ContainsValue(string Key);

        void GetAllData([MarshalAs(UnmanagedType.Interface), In] IMetadataVisitor Visitor);

        [return: MarshalAs(UnmanagedType.Interface)]
        IMetadataVisitor SetData();

        [return: MarshalAs(UnmanagedType.U4)]
        uint CountData();

        void RemoveAll();

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageMetadata Clone();
    }

    [ComImport, Guid("3196771C-F2BA-4716-BE7A-53DB565CA7A2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IImageReceiver {
        [return: MarshalAs(UnmanagedType.Bool)]
        bool ApproveFrame(uint Index, uint Width, uint Height, PixelFormat Format, [MarshalAs(UnmanagedType.Interface), In] IImageMetadata KnownMetadata, [In, Optional, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalInfo);

        void ReceiveFrame(uint Index, [In, MarshalAs(UnmanagedType.Interface)] IImageFrame Frame);

        void ReceiveGlobalInfo([In] uint TotalFrameCount, [In, MarshalAs(UnmanagedType.Interface)] IImageMetadata GlobalMetadata);
    }

    [Guid("DEB937DD-CE7F-43E5-89CF-F130413F94D0"), ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImageSerializer {
        void LoadFromStorage([In, MarshalAs(UnmanagedType.Interface)] IConstStorage Storage, [In] ImageFileFormat Format, [In] bool LoadMetadata, [In, MarshalAs(UnmanagedType.Interface)] IImageReceiver Receiver, [In, Optional, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams, [In, Optional, MarshalAs(UnmanagedType.Interface)] ICallbackHandler Handler);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageTransmitter SaveToStorage([In, MarshalAs(UnmanagedType.Interface)] IMutableStorage Storage, [In] ImageFileFormat Format, [In, Optional, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams, [In, Optional, MarshalAs(UnmanagedType.Interface)] ICallbackHandler Handler);

        void ListKnownMetadataKeys(out uint Count, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out MetadataType[] TypeIds, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.BStr, SizeParamIndex = 0)] out string[] KnownKeys);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImageFrame ExtractThumbnailFromFile([MarshalAs(UnmanagedType.BStr), In] string FilePath, [In, MarshalAs(UnmanagedType.Interface)] IHDX4ImageProcessor2 ImageProcessor, [In, MarshalAs(UnmanagedType.Interface)] IStorageManager StorageManager, [In, MarshalAs(UnmanagedType.Interface)] IImageMetadata Metadata, [In, MarshalAs(UnmanagedType.Interface)] ICallbackHandler Handler, [In] uint MaxWidthHeight, [In] bool FastOnly, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("133FB83F-5617-45A7-9DDA-720DD62A165E")]
    public interface IImageSourceDevice {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();

        [return: MarshalAs(UnmanagedType.Interface)]
        IParamsContainer GetAcquisitionOptions();

        void AcquireImage([In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AcquisitionSetup, [MarshalAs(UnmanagedType.Interface)] out IImageFrame FrameResult, [MarshalAs(UnmanagedType.Interface)] out IImageMetadata MetadataResult, [In, Optional, MarshalAs(UnmanagedType.Interface)] ICallbackHandler Handler);

        [return: MarshalAs(UnmanagedType.Bool)]
        bool ShowAcquisitionDialog(IntPtr ParentWindow, [MarshalAs(UnmanagedType.Interface)] out IImageFrame FrameResult, [MarshalAs(UnmanagedType.Interface)] out IImageMetadata MetadataResult, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalParams = null);
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible), Guid("63816355-DB32-49CC-82E0-2685E7237F43"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImageTransmitter {
        uint AddFrame([In, MarshalAs(UnmanagedType.Interface)] IImageMetadata KnownMetadata, [In, MarshalAs(UnmanagedType.Interface)] IImageFrame Frame, [In, MarshalAs(UnmanagedType.Interface)] IParamsContainer AdditionalInfo = null);

        void Commit();
    }

    enum Constants : uint {
        AutomaticSize = 0xFFFFFFFF,
        DefaultThumbnailFrameIndex = 0xFFFFFFFF
    }
}
