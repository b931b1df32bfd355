/*
 * Declares the managed COM interop layer for a camera library: coclasses for cameras, the camera
 * collection, frames, frame objects, smoothing and vectors, plus the event interfaces and
 * delegates those coclasses raise through. Each member is extern, so the runtime forwards every
 * call to the underlying COM object, matched by its DispId. Client code creates objects through
 * the coclass interfaces, reaches an NPCamera through NPCameraCollection.Item and asks it for an
 * NPCameraFrame with GetFrame. It then reads NPObject entries from that frame or passes camera and
 * frame together to NPVector.Update. Event subscriptions go through the _Event interfaces, whose
 * providers connect handlers to the COM source interfaces.
 */
namespace QuataDor {
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ClassInterfaceType.None exposes no class interface of its own. The ComSourceInterfaces
    /// string is a null-separated, double-null-terminated list naming _INPCameraEvents as the
    /// source interface, which is what ties FrameAvailable and SwitchChange to the COM object's
    /// outgoing calls.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("77686C4C-8402-42CE-ADF2-913B53E0A25B")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("QuataDor._INPCameraEvents\0\0")]
    [ComImport()]
    public class NPCameraClass : NPCamera, _INPCameraEvents_Event, INPCamera {
        
        // Events
        public virtual extern event _INPCameraEvents_FrameAvailableEventHandler FrameAvailable;
        /// <summary>
        /// Adding a handler to either event goes through _INPCameraEvents_EventProvider, which
        /// connects to the COM object's event source. The handler then runs whenever the object
        /// calls DispId 1 or 2 on _INPCameraEvents.
        /// </summary>
        public virtual extern event _INPCameraEvents_SwitchChangeEventHandler SwitchChange;

        // Properties
        [DispId(1)]
        public virtual extern int SerialNumber {
            // Read-only: each read is a fresh call into the COM object through DispId 1, not a
            // cached value.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        public virtual extern void Start();
        /// <summary>
        /// Start, Stop, Open and Close take no arguments and return nothing. COM failure HRESULTs
        /// surface as exceptions because these members lack PreserveSig.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        public virtual extern void Stop();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        public virtual extern void Open();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        public virtual extern void Close();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        public virtual extern void SetLED([In] int lLED, [In] bool fOn);
        /// <summary>
        /// lTimeout is passed through unchanged. The returned interface pointer is wrapped in a
        /// runtime callable wrapper typed as NPCameraFrame, so the frame's Count, Item and Free are
        /// reachable from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern NPCameraFrame GetFrame([In] int lTimeout);
        /// <summary>
        /// The window handle travels as a 32-bit int, so an IntPtr handle must be converted with
        /// ToInt32 before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(56)]
        public virtual extern void DrawFrame([MarshalAs(UnmanagedType.Interface), In] NPCameraFrame pFrame, [In] int hwnd);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(57)]
        public virtual extern void ResetTrackedObject();
        /// <summary>
        /// GetOption returns a VARIANT unboxed into object. SetOption marshals Val back into a
        /// VARIANT, so a boxed int becomes VT_I4 and a bool becomes VT_BOOL; the option meaning of
        /// lOption is decided by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(58)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetOption([In] int lOption);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(59)]
        public virtual extern void SetOption([In] int lOption, [In, MarshalAs(UnmanagedType.Struct)] object Val);
    }
    
    /// <summary>
    /// DispId -4 on GetEnumerator is the standard new-enum member. EnumeratorToEnumVariantMarshaler
    /// wraps the COM IEnumVARIANT as an IEnumerator, so foreach over the collection yields each
    /// item boxed as object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("1CA83C6F-70A6-40EB-836F-D9EEC0BD168F")]
    [ComSourceInterfaces("QuataDor._INPCameraCollectionEvents\0\0")]
    [DefaultMember("Item")]
    [ComImport()]
    public class NPCameraCollectionClass : NPCameraCollection, System.Collections.IEnumerable, _INPCameraCollectionEvents_Event, INPCameraCollection {
        
        // Events
        public virtual extern event _INPCameraCollectionEvents_DeviceArrivalEventHandler DeviceArrival;
        /// <summary>
        /// DeviceArrival and DeviceRemoval both pass the NPCamera that arrived or was removed,
        /// routed through _INPCameraCollectionEvents_EventProvider.
        /// </summary>
        public virtual extern event _INPCameraCollectionEvents_DeviceRemovalEventHandler DeviceRemoval;

        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        /// <summary>
        /// DispId 0 marks Item as the default value member, matching DefaultMember("Item"), so
        /// late-bound callers can index the collection directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern NPCamera Item([In] int a_vlIndex);
        /// <summary>
        /// Enum is a separate call whose effect on Item and the enumerator is decided by the COM
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void Enum();
    }
    
    /// <summary>
    /// Frames expose their contents both by index through Item and by enumeration through the
    /// DispId -4 enumerator, with Count as the bound. Free is the only member that acts on the
    /// frame itself.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4656500B-863B-48F6-8725-AB029769EA89")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    [DefaultMember("Item")]
    public class NPCameraFrameClass : INPCameraFrame, NPCameraFrame, System.Collections.IEnumerable {
        
        // Properties
        [DispId(1)]
        public virtual extern int Count {
            // Each read calls into the COM object, so a loop bound should be read once per frame.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4)]
        public virtual extern System.Collections.IEnumerator GetEnumerator();
        /// <summary>
        /// Returns the entry as an NPObject, whose X and Y give its coordinates as VARIANTs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern NPObject Item([In] int a_vlIndex);
        /// <summary>
        /// Free is an explicit call on the COM frame, distinct from releasing the managed wrapper
        /// with Marshal.ReleaseComObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        public virtual extern void Free();
    }
    
    /// <summary>
    /// X and Y are read-only VARIANT properties. Transform takes the camera the object came from.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B696B174-5B53-4DDD-B78B-CA75C072C85A")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class NPObjectClass : NPObject, INPObject {
        
        // Properties
        [DispId(1)]
        public virtual extern object X {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
        }

        /// <summary>
        /// Same VARIANT-as-object rule as X, under DispId 2.
        /// </summary>
        [DispId(2)]
        public virtual extern object Y {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            get;
        }

        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        public virtual extern void Transform([MarshalAs(UnmanagedType.Interface), In] NPCamera pCamera);
    }
    
    /// <summary>
    /// Amount's getter and setter share DispId 1, the usual pairing of a property get and put under
    /// one dispatch id.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B4CA710D-9B17-42C3-846B-FC16876B6D5E")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class NPSmoothingClass : NPSmoothing, INPSmoothing {
        
        // Properties
        [DispId(1)]
        public virtual extern int Amount {
            // Each read goes through DispId 1 to the COM object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            get;
            // Each write goes through DispId 1 as a property put.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            set;
        }

        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        public virtual extern void Update([In, MarshalAs(UnmanagedType.Struct)] object ValX, [MarshalAs(UnmanagedType.Struct)] object ValY);
        /// <summary>
        /// Reset takes no arguments; the values Update has received stay inside the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        public virtual extern void Reset();
    }
    
    /// <summary>
    /// The public Update, Reset and GetPoint serve INPVector2 and NPVector. The INPVector members
    /// further down are explicit implementations, reachable only through an INPVector reference.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("FE7D5FB0-0560-49ED-BF49-CE9996C62A6B")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class NPVectorClass : NPVector, INPVector2, INPVector {
        
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        public virtual extern void Update([MarshalAs(UnmanagedType.Interface), In] NPCamera pCamera, [MarshalAs(UnmanagedType.Interface), In] NPCameraFrame pFrame);
        /// <summary>
        /// Public Reset, bound under DispId 51.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        public virtual extern void Reset();
        /// <summary>
        /// nPoint is passed unchanged. The result is typed as the memberless NPPoint interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern NPPoint GetPoint([In] int nPoint);
        
        /// <summary>
        /// Yaw, Pitch, Roll, X, Y and Z exist only as explicit INPVector members. A caller holding
        /// NPVector or NPVectorClass must cast to INPVector to read them, and each returns a
        /// VARIANT as object.
        /// </summary>
        extern object QuataDor.INPVector.Yaw {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern object QuataDor.INPVector.Pitch {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern object QuataDor.INPVector.Roll {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern object QuataDor.INPVector.X {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern object QuataDor.INPVector.Y {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        extern object QuataDor.INPVector.Z {
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
        
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void QuataDor.INPVector.Update([MarshalAs(UnmanagedType.Interface), In] NPCamera pCamera, [MarshalAs(UnmanagedType.Interface), In] NPCameraFrame pFrame);
        /// <summary>
        /// The explicit INPVector.Update and Reset are separate members from the public ones above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void QuataDor.INPVector.Reset();
    }
    
    /// <summary>
    /// IDispatch-only source interface: the COM object calls these methods to raise DeviceRemoval
    /// (DispId 1) and DeviceArrival (DispId 2).
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("076F9DDA-1422-4B4D-926A-961DF5725B5A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport()]
    public interface _INPCameraCollectionEvents {
        
        // Methods
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void DeviceRemoval([MarshalAs(UnmanagedType.Interface)] NPCamera pCamera);
        /// <summary>
        /// PreserveSig keeps the call's raw signature, so no HRESULT-to-exception translation is
        /// applied on this event call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void DeviceArrival([MarshalAs(UnmanagedType.Interface)] NPCamera pCamera);
    }
    
    /// <summary>
    /// ComVisible(false) keeps these handler delegates out of COM type export; they are used only
    /// on the managed side of the event wiring.
    /// </summary>
    [ComVisible(false)]
    public delegate void _INPCameraCollectionEvents_DeviceArrivalEventHandler([MarshalAs(UnmanagedType.Interface)] NPCamera pCamera);
    
    [ComVisible(false)]
    public delegate void _INPCameraCollectionEvents_DeviceRemovalEventHandler([MarshalAs(UnmanagedType.Interface)] NPCamera pCamera);
    
    /// <summary>
    /// Source interface for camera events, with FrameAvailable at DispId 1 and SwitchChange at
    /// DispId 2.
    /// </summary>
    [Guid("A50B57C5-7472-4F16-BC14-2345B8D24BFD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface _INPCameraEvents {
        
        // Methods
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        void FrameAvailable([MarshalAs(UnmanagedType.Interface)] NPCamera pCamera);
        /// <summary>
        /// lNewSwitchState arrives as a plain int whose values are defined by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        void SwitchChange([MarshalAs(UnmanagedType.Interface)] NPCamera pCamera, int lNewSwitchState);
    }
    
    /// <summary>
    /// Handler for FrameAvailable; it receives the camera that raised the event, so one handler can
    /// serve several cameras.
    /// </summary>
    [ComVisible(false)]
    public delegate void _INPCameraEvents_FrameAvailableEventHandler([MarshalAs(UnmanagedType.Interface)] NPCamera pCamera);
    
    /// <summary>
    /// Handler for SwitchChange, carrying the camera and its new switch state.
    /// </summary>
    [ComVisible(false)]
    public delegate void _INPCameraEvents_SwitchChangeEventHandler([MarshalAs(UnmanagedType.Interface)] NPCamera pCamera, int lNewSwitchState);

    /// <summary>
    /// Coclass interfaces: each carries the GUID of its default interface, and CoClass names the
    /// class that new creates.
    /// </summary>
    [ComImport()]
    [Guid("ADE1E272-C86A-460D-B7B9-3051F310E4D0")]
    [CoClass(typeof(NPCameraClass))]
    public interface NPCamera : INPCamera, _INPCameraEvents_Event {
    }

    /// <summary>
    /// new NPCameraCollection() creates an NPCameraCollectionClass through the CoClass attribute
    /// and exposes its events via _INPCameraCollectionEvents_Event.
    /// </summary>
    [ComImport()]
    [Guid("28E501BB-FDD9-46CF-A112-741587110F0E")]
    [CoClass(typeof(NPCameraCollectionClass))]
    public interface NPCameraCollection : INPCameraCollection, _INPCameraCollectionEvents_Event {
    }

    /// <summary>
    /// new NPCameraFrame() creates an NPCameraFrameClass.
    /// </summary>
    [ComImport()]
    [Guid("73CF9A64-837A-4F05-9BF6-8A253CE16E46")]
    [CoClass(typeof(NPCameraFrameClass))]
    public interface NPCameraFrame : INPCameraFrame {
    }

    /// <summary>
    /// new NPObject() creates an NPObjectClass.
    /// </summary>
    [ComImport()]
    [Guid("6E439CE4-AB0D-44B8-BF1E-644C5CC489DC")]
    [CoClass(typeof(NPObjectClass))]
    public interface NPObject : INPObject {
    }

    /// <summary>
    /// new NPSmoothing() creates an NPSmoothingClass.
    /// </summary>
    [ComImport()]
    [Guid("0EDD3505-855C-4D91-A9C1-DCBEC1B816FA")]
    [CoClass(typeof(NPSmoothingClass))]
    public interface NPSmoothing : INPSmoothing {
    }

    /// <summary>
    /// NPVector inherits only INPVector2, so the INPVector members of NPVectorClass are reached by
    /// casting the reference to INPVector.
    /// </summary>
    [ComImport()]
    [Guid("9124C9A9-9296-4E89-973D-4F3C502E36CA")]
    [CoClass(typeof(NPVectorClass))]
    public interface NPVector : INPVector2 {
    }

    /// <summary>
    /// new NPAvi() creates an NPAviClass.
    /// </summary>
    [ComImport()]
    [Guid("9124CA00-9296-4E89-973D-4F3C502E36CA")]
    [CoClass(typeof(NPAviClass))]
    public interface NPAvi : INPAvi {
    }

    /// <summary>
    /// A point that GetPoint returns; the type library gives it no members that this code calls.
    /// </summary>
    public interface NPPoint {
    }

    /// <summary>
    /// Event interfaces: the runtime routes their events through the matching EventProvider.
    /// </summary>
    [ComVisible(false)]
    [ComEventInterface(typeof(_INPCameraEvents), typeof(_INPCameraEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _INPCameraEvents_Event {
        /// <summary>
        /// Subscribing here is forwarded by _INPCameraEvents_EventProvider to the COM connection
        /// for _INPCameraEvents.
        /// </summary>
        event _INPCameraEvents_FrameAvailableEventHandler FrameAvailable;
        /// <summary>
        /// Declared in the same interface as FrameAvailable, so both events share one provider.
        /// </summary>
        event _INPCameraEvents_SwitchChangeEventHandler SwitchChange;
    }

    [ComVisible(false)]
    [ComEventInterface(typeof(_INPCameraCollectionEvents), typeof(_INPCameraCollectionEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _INPCameraCollectionEvents_Event {
        /// <summary>
        /// Routed through _INPCameraCollectionEvents_EventProvider to the DispId 1 source method.
        /// </summary>
        event _INPCameraCollectionEvents_DeviceRemovalEventHandler DeviceRemoval;
        /// <summary>
        /// Routed through the same provider to the DispId 2 source method.
        /// </summary>
        event _INPCameraCollectionEvents_DeviceArrivalEventHandler DeviceArrival;
    }
}
