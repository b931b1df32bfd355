/*
 * Declares the COM dual interface for a camera. It has a read-only serial number, lifecycle calls
 * (Open, Start, Stop, Close), LED control, frame retrieval and drawing, tracked-object reset, and
 * numbered options whose values travel as VARIANTs.
 */
namespace QuataDor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("ADE1E272-C86A-460D-B7B9-3051F310E4D0"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface INPCamera
    {
        [DispId(1)]
        int SerialNumber { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [DispId(50)]
        void Start();
        [DispId(51)]
        void Stop();
        [DispId(52)]
        void Open();
        [DispId(53)]
        void Close();
        [DispId(54)]
        void SetLED([In] int lLED, [In] bool fOn);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(55)]
        NPCameraFrame GetFrame([In] int lTimeout);
        /// <summary>
        /// The window handle is taken as a 32-bit int rather than IntPtr.
        /// </summary>
        [DispId(56)]
        void DrawFrame([In, MarshalAs(UnmanagedType.Interface)] NPCameraFrame pFrame, [In] int hwnd);
        [DispId(57)]
        void ResetTrackedObject();
        [DispId(58)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetOption([In] int lOption);
        [DispId(59)]
        void SetOption([In] int lOption, [In, MarshalAs(UnmanagedType.Struct)] object Val);
    }
}
