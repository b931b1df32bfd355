/*
 * Declares the COM dual interface for a point-based result. It is updated from a camera and frame
 * like the six-value interface, and its individual points are read back by index through GetPoint.
 */
namespace QuataDor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("9124C9A9-9296-4E89-973D-4F3C502E36CA"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface INPVector2
    {
        [DispId(50)]
        void Update([In, MarshalAs(UnmanagedType.Interface)] NPCamera pCamera, [In, MarshalAs(UnmanagedType.Interface)] NPCameraFrame pFrame);
        [DispId(51)]
        void Reset();
        /// <summary>
        /// The point index is a plain int, and each point is returned as a COM interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(52)]
        NPPoint GetPoint([In] int nPoint);
    }
}
