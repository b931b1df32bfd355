/*
 * Maps .NET event subscription for a camera's SwitchChange and FrameAvailable events onto the COM
 * connection-point protocol. Subscribing finds the connection point on first use, then advises one
 * new sink helper per handler and records it in a list along with its Advise cookie. Unsubscribing
 * unadvises the first sink whose delegate equals the handler and, when that empties the list,
 * releases the connection point and resets state so that the next add runs Init again. The two
 * events share the list and the point, and all accessors hold a lock on the provider.
 */
namespace QuataDor
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Threading;

    internal sealed class _INPCameraEvents_EventProvider : _INPCameraEvents_Event, IDisposable
    {
        /// <summary>
        /// Assigned in the constructor. It is reused whenever Init must look up the connection
        /// point again.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One entry per subscribed handler of either event. It is null whenever no handler is
        /// attached.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means nothing is subscribed and Init has not run, or has been undone by the last
        /// remove.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only from add accessors while the lock is held. It creates the list together with
        /// the connection point so that both become non-null at the same time.
        /// </summary>
        private void Init()
        {
            UCOMIConnectionPoint connectionPoint;
            // The Guid built from these bytes selects the camera's outgoing event interface on the
            // container.
            Guid eventGuid = new Guid(new byte[]
            {
                0xc5, 0x57, 0xb, 0xa5, 0x72, 0x74, 0x16, 0x4f, 0xbc, 0x14, 
                0x23, 0x45, 0xb8, 0xd2, 0x4b, 0xfd
            });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventGuid, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public event _INPCameraEvents_SwitchChangeEventHandler SwitchChange
        {
            add
            {
                // Takes the same lock as every other accessor, so a concurrent add cannot race the
                // release done by a remove.
                Monitor.Enter(this);
                try
                {
                    if (null == this.m_ConnectionPoint)
                    {
                        this.Init();
                    }
                    // One sink per handler. Duplicate handlers get separate sinks and cookies.
                    _INPCameraEvents_SinkHelper sinkHelper = new _INPCameraEvents_SinkHelper();
                    int cookie = 0;
                    // The cookie returned here is the only way to detach this sink later.
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // The frame delegate is left null on this sink, so FrameAvailable callbacks
                    // arriving here are ignored.
                    sinkHelper.m_SwitchChangeDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    // Returns quietly when nothing has been subscribed.
                    if (null == this.m_aEventSinkHelpers)
                        return;
                    // Captured before the removal. This is safe because the loop stops as soon as
                    // it removes an entry.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        _INPCameraEvents_SinkHelper sinkHelper = (_INPCameraEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        // Only the first equal delegate is detached. An unknown handler leaves
                        // everything unchanged.
                        if ((null != sinkHelper.m_SwitchChangeDelegate) && sinkHelper.m_SwitchChangeDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // The count was taken before RemoveAt, so 1 means the last sink was
                            // just removed. For example, one SwitchChange handler plus one
                            // FrameAvailable handler gives a count of 2 here, and the point stays.
                            if (1 >= count)
                            {
                                // Releasing the runtime wrapper and nulling the fields returns the
                                // provider to its state before Init.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Same scheme as SwitchChange, storing the handler in the sink's frame slot over the
        /// shared connection point.
        /// </summary>
        public event _INPCameraEvents_FrameAvailableEventHandler FrameAvailable
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (null == this.m_ConnectionPoint)
                    {
                        this.Init();
                    }
                    _INPCameraEvents_SinkHelper sinkHelper = new _INPCameraEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_FrameAvailableDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (null == this.m_aEventSinkHelpers)
                        return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        _INPCameraEvents_SinkHelper sinkHelper = (_INPCameraEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((null != sinkHelper.m_FrameAvailableDelegate) && sinkHelper.m_FrameAvailableDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // The point is released only after every handler of both events is
                            // gone, since they share one list.
                            if (1 >= count)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Keeps the container cast to the connection-point container interface. The cast throws if
        /// the object does not implement it.
        /// </summary>
        public _INPCameraEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer) container;
        }

        /// <summary>
        /// Suppresses finalization only. Detaching is done by the remove accessors.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
