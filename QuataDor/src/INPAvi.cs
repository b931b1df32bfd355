/*
 * Declares a COM dual interface with three late-bound methods: Start, Stop, and AddFrame. AddFrame
 * takes a camera and one of its frames, and each DispId fixes the dispatch number used for the
 * call.
 */
namespace QuataDor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("9124CA00-9296-4E89-973D-4F3C502E36CA"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface INPAvi
    {
        [DispId(50)]
        void Start();
        [DispId(51)]
        void Stop();
        [DispId(52)]
        void AddFrame([In, MarshalAs(UnmanagedType.Interface)] NPCamera pCamera, [In, MarshalAs(UnmanagedType.Interface)] NPCameraFrame pFrame);
    }
}
