/*
 * Declares the COM dual interface for a smoothing object. It has a read-write integer Amount, an
 * Update that takes X and Y values as VARIANTs, and a Reset.
 */
namespace QuataDor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("0EDD3505-855C-4D91-A9C1-DCBEC1B816FA")]
    public interface INPSmoothing
    {
        [DispId(1)]
        int Amount { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] set; }
        /// <summary>
        /// Both values are marshalled as VARIANTs, so any numeric type accepted by the COM side can
        /// be passed boxed.
        /// </summary>
        [DispId(50)]
        void Update([In, MarshalAs(UnmanagedType.Struct)] object ValX, [MarshalAs(UnmanagedType.Struct)] object ValY);
        [DispId(51)]
        void Reset();
    }
}
