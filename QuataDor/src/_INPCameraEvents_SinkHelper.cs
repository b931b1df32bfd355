/*
 * Receives camera event callbacks from COM. SwitchChange and FrameAvailable are forwarded to the
 * matching delegate when one is set, and the Advise cookie is kept so the provider can unadvise
 * this sink.
 */
namespace QuataDor
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// No class interface is exposed, so COM calls reach this object only through the camera event
    /// interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _INPCameraEvents_SinkHelper : _INPCameraEvents
    {
        public _INPCameraEvents_SwitchChangeEventHandler m_SwitchChangeDelegate = null;
        public _INPCameraEvents_FrameAvailableEventHandler m_FrameAvailableDelegate = null;
        /// <summary>
        /// Stored by the provider right after Advise and passed to Unadvise on removal.
        /// </summary>
        public int m_dwCookie = 0;

        internal _INPCameraEvents_SinkHelper()
        {
        }

        public void SwitchChange(NPCamera pCamera, int lNewSwitchState)
        {
            // Each sink carries only one delegate, so the null check drops callbacks for the event
            // it was not created for.
            if (null != this.m_SwitchChangeDelegate)
            {
                this.m_SwitchChangeDelegate(pCamera, lNewSwitchState);
            }
        }

        public void FrameAvailable(NPCamera pCamera)
        {
            // The camera is passed through unchanged to the subscribed handler.
            if (null != this.m_FrameAvailableDelegate)
            {
                this.m_FrameAvailableDelegate(pCamera);
            }
        }
    }
}
