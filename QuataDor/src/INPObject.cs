/*
 * Declares the dual COM interface for the objects a camera frame's Item returns, with read-only X
 * and Y coordinates and a Transform call that takes a camera.
 */
namespace QuataDor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dual interface. Transform's DispId must match the type library for late-bound callers.
    /// </summary>
    [ComImport, Guid("6E439CE4-AB0D-44B8-BF1E-644C5CC489DC"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface INPObject
    {
        /// <summary>
        /// X comes back as a boxed VARIANT, so callers unbox it to the type actually stored.
        /// </summary>
        [DispId(1)]
        object X { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        [DispId(2)]
        object Y { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] get; }
        /// <summary>
        /// A failing HRESULT surfaces as an exception because PreserveSig is not set.
        /// </summary>
        [DispId(50)]
        void Transform([In, MarshalAs(UnmanagedType.Interface)] NPCamera pCamera);
    }
}
