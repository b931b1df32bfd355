/*
 * Declares the COM dual interface for a camera collection. It can be enumerated with foreach,
 * indexed through its default Item member, and has an Enum method with no arguments.
 */
namespace QuataDor
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Reflection;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), DefaultMember("Item"), Guid("28E501BB-FDD9-46CF-A112-741587110F0E")]
    public interface INPCameraCollection : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard new-enum slot. The custom marshaler wraps the COM IEnumVARIANT
        /// as a .NET IEnumerator, and FRestricted hides the member from late-bound browsers.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// DispId 0 makes Item the default dispatch member, matching DefaultMember("Item") on the
        /// interface.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NPCamera Item([In] int a_vlIndex);
        [DispId(10)]
        void Enum();
    }
}
