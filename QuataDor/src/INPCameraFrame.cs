/*
 * Declares the COM dual interface for one camera frame, treated as a collection of objects. It
 * exposes a count, an enumerator, an indexed default Item, and a Free method.
 */
namespace QuataDor
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Reflection;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), DefaultMember("Item"), Guid("73CF9A64-837A-4F05-9BF6-8A253CE16E46")]
    public interface INPCameraFrame : IEnumerable
    {
        /// <summary>
        /// Read-only count of the objects in the frame. Valid indices for Item follow whatever base
        /// the COM side uses.
        /// </summary>
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        [TypeLibFunc(TypeLibFuncFlags.FRestricted), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// Default member (DispId 0), so late-bound callers can index the frame directly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0)]
        NPObject Item([In] int a_vlIndex);
        /// <summary>
        /// Free takes no arguments; whether the frame remains usable after it is decided on the COM
        /// side.
        /// </summary>
        [DispId(50)]
        void Free();
    }
}
