/*
 * Declares the creatable COM class behind the recording interface. Constructing it with new
 * creates the COM object identified by the class Guid, and each extern method forwards to the
 * matching dispatch member on that object.
 */
namespace QuataDor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None means no extra class interface is exposed, so callers reach the
    /// object only through the interfaces it lists. FCanCreate marks it as creatable.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("FE7D5FB3-0560-49ED-BF49-CE9996C62A6B")]
    public class NPAviClass : INPAvi, NPAvi
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall), DispId(52)]
        public virtual extern void AddFrame([In, MarshalAs(UnmanagedType.Interface)] NPCamera pCamera, [In, MarshalAs(UnmanagedType.Interface)] NPCameraFrame pFrame);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(50)]
        public virtual extern void Start();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(51)]
        public virtual extern void Stop();
    }
}
