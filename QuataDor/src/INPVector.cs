/*
 * Declares the COM dual interface for a six-value result: yaw, pitch, roll and X, Y, Z. Update
 * refreshes it from a camera and frame, and Reset clears it, with every value read back as a
 * VARIANT.
 */
namespace QuataDor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("9124C9A8-9296-4E89-973D-4F3C502E36CA")]
    public interface INPVector
    {
        /// <summary>
        /// Each of the six getters returns a boxed VARIANT rather than a typed number, so callers
        /// must convert the object to the numeric type they need.
        /// </summary>
        [DispId(1)]
        object Yaw { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(2)]
        object Pitch { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(3)]
        object Roll { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(4)]
        object X { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(5)]
        object Y { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(6)]
        object Z { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// Takes the camera and the frame together, the same pair of arguments used by AddFrame on
        /// the recording interface.
        /// </summary>
        [DispId(50)]
        void Update([In, MarshalAs(UnmanagedType.Interface)] NPCamera pCamera, [In, MarshalAs(UnmanagedType.Interface)] NPCameraFrame pFrame);
        [DispId(51)]
        void Reset();
    }
}
