/*
 * Maps .NET event subscription for the camera collection's DeviceArrival and DeviceRemoval events
 * onto the COM connection-point protocol. The first subscription looks up the connection point on
 * the wrapped container. Each added handler then gets its own sink helper, which is advised and
 * kept in a list along with the cookie returned by Advise. Removing a handler finds the first sink
 * whose delegate equals it, unadvises that sink, and releases the connection point once the list
 * is empty, so a later subscription starts again from Init. Both events share one connection point
 * and one list, and every add and remove runs under a lock on this provider.
 */
namespace QuataDor
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Threading;

    internal sealed class _INPCameraCollectionEvents_EventProvider : _INPCameraCollectionEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and kept for the provider's lifetime. Init queries it again
        /// each time the connection point has been released.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per added handler across both events. It is null before the first
        /// add and again after the last remove.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Non-null exactly while at least one handler is subscribed. The add accessors test this
        /// field to decide whether Init must run.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Init runs lazily from an add accessor and leaves both the connection point and a fresh
        /// empty sink list set.
        /// </summary>
        private void Init()
        {
            UCOMIConnectionPoint connectionPoint;
            // The bytes form the Guid of the outgoing event interface that the connection point is
            // looked up by.
            Guid eventGuid = new Guid(new byte[]
            {
                0xda, 0x9d, 0x6f, 7, 0x22, 20, 0x4d, 0x4b, 0x92, 0x6a, 
                150, 0x1d, 0xf5, 0x72, 0x5b, 90
            });
            // FindConnectionPoint is expected to fail with an exception if the container has no
            // point for this Guid, so in that case nothing is assigned.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventGuid, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public event _INPCameraCollectionEvents_DeviceArrivalEventHandler DeviceArrival
        {
            add
            {
                // Locks on the provider itself, so adds and removes for both events are serialised
                // against each other.
                Monitor.Enter(this);
                try
                {
                    // Checking the connection point rather than the list works because the two
                    // fields are always set and cleared together.
                    if (null == this.m_ConnectionPoint)
                    {
                        this.Init();
                    }
                    // A new sink is created for every add, so adding the same handler twice
                    // advises twice, and removing it once detaches only one of those sinks.
                    _INPCameraCollectionEvents_SinkHelper sinkHelper = new _INPCameraCollectionEvents_SinkHelper();
                    int cookie = 0;
                    // Advise hands the sink to the COM object and returns the cookie that Unadvise
                    // will need later.
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // Only the arrival delegate is set on this sink. Its removal delegate stays
                    // null, so the sink ignores removal callbacks.
                    sinkHelper.m_DeviceArrivalDelegate = value;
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
                    // Removing with nothing subscribed does nothing.
                    if (null == this.m_aEventSinkHelpers)
                        return;
                    // The count is read before any removal. The loop breaks right after it removes
                    // an item, so the stale count is never used to index the shrunken list.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        _INPCameraCollectionEvents_SinkHelper sinkHelper = (_INPCameraCollectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        // Matches on delegate equality and skips sinks that were created for the
                        // other event. If no sink matches, the loop ends with nothing changed.
                        if ((null != sinkHelper.m_DeviceArrivalDelegate) && sinkHelper.m_DeviceArrivalDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Unadvise uses the cookie saved at add time, so COM stops calling
                            // this particular sink.
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // For example, with two sinks registered, count is 2 and the
                            // connection point is kept. With one sink, count is 1, the list is now
                            // empty, and the point is released and both fields are nulled.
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
        /// Mirrors DeviceArrival but stores the handler in the sink's removal slot. It shares the
        /// same list and connection point.
        /// </summary>
        public event _INPCameraCollectionEvents_DeviceRemovalEventHandler DeviceRemoval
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
                    _INPCameraCollectionEvents_SinkHelper sinkHelper = new _INPCameraCollectionEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_DeviceRemovalDelegate = value;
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
                        _INPCameraCollectionEvents_SinkHelper sinkHelper = (_INPCameraCollectionEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                        if ((null != sinkHelper.m_DeviceRemovalDelegate) && sinkHelper.m_DeviceRemovalDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // The release happens only when the shared list empties, so a
                            // remaining DeviceArrival handler keeps the point alive.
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
        /// The cast throws InvalidCastException if the container object does not support the
        /// connection-point container interface.
        /// </summary>
        public _INPCameraCollectionEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer) container;
        }

        /// <summary>
        /// Only suppresses finalization. Sinks are unadvised and the point is released solely
        /// through the remove accessors.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
