namespace QuataDor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dual interface. DispIds 50 and up are the methods and must stay in step with the type
    /// library.
    /// </summary>
    [ComImport, Guid("ADE1E272-C86A-460D-B7B9-3051F310E4D0"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface INPCamera
    {
        [DispId(1)]
        int SerialNumber { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(50)]
        void Start();
        [DispId(0x33)]
        void Stop();
        [DispId(0x34)]
        void Open();
        [DispId(0x35)]
        void Close();
        [DispId(0x36)]
        void SetLED([In] int lLED, [In] bool fOn);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x37)]
        NPCameraFrame GetFrame([In] int lTimeout);
        [DispId(0x38)]
        void DrawFrame([In, MarshalAs(UnmanagedType.Interface)] NPCameraFrame pFrame, [In] int hwnd);
        [DispId(0x39)]
        void ResetTrackedObject();
        /// <summary>
        /// Options travel as VARIANTs. Val must be a type a VARIANT can hold, and the result comes
        /// back boxed.
        /// </summary>
        [DispId(0x3a)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetOption([In] int lOption);
        [DispId(0x3b)]
        void SetOption([In] int lOption, [In, MarshalAs(UnmanagedType.Struct)] object Val);
    }
}
