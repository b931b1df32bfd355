/*
 * Receives callbacks from the COM connection point for the camera collection events. Each callback
 * is forwarded to whichever of its two delegates was set, and the cookie from Advise is stored
 * with it for later detaching.
 */
namespace QuataDor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ClassInterfaceType.None, COM sees this object only through the event interface it
    /// implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _INPCameraCollectionEvents_SinkHelper : _INPCameraCollectionEvents
    {
        public _INPCameraCollectionEvents_DeviceArrivalEventHandler m_DeviceArrivalDelegate = null;
        public _INPCameraCollectionEvents_DeviceRemovalEventHandler m_DeviceRemovalDelegate = null;
        /// <summary>
        /// Written by the event provider after Advise and read back when the sink is unadvised.
        /// </summary>
        public int m_dwCookie = 0;

        internal _INPCameraCollectionEvents_SinkHelper()
        {
        }

        public void DeviceArrival(NPCamera pCamera)
        {
            // A sink made for the other event has this delegate null, so the callback is dropped
            // instead of throwing.
            if (null != this.m_DeviceArrivalDelegate)
            {
                this.m_DeviceArrivalDelegate(pCamera);
            }
        }

        public void DeviceRemoval(NPCamera pCamera)
        {
            if (null != this.m_DeviceRemovalDelegate)
            {
                this.m_DeviceRemovalDelegate(pCamera);
            }
        }
    }
}
