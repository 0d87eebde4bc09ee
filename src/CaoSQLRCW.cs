/*
 * Gives .NET code typed access to a set of COM classes (controller, engine, item, history and
 * event sinks) and turns the controller's COM events into .NET delegate calls. The ComImport
 * classes have extern members, so the runtime forwards each call to the COM object. The CoClass
 * interfaces let C# `new` on an interface create the matching class. When code subscribes to a
 * controller event, the runtime builds _ICaoSQLControllerEvents_EventProvider over the
 * controller's connection point container. Each add_ call then advises a new sink helper on the
 * connection point and keeps it with its cookie, and the COM server calls that helper, which runs
 * the stored delegate.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace ORiN2.interop.CaoSQL
{
    /// <summary>
    /// The connection point calls this object when the controller raises an event.
    /// ClassInterfaceType.None stops the runtime from generating a class interface, so COM sees
    /// only the event interface it implements. Each provider add_ method creates one helper and
    /// sets only one of the four delegate fields; the other three stay null and their events are
    /// skipped.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ICaoSQLControllerEvents_SinkHelper : _ICaoSQLControllerEvents
    {
        /// <summary>
        /// The provider writes this field directly after Advise; it is compared by Equals in
        /// remove_OnChangeItem to find the helper to unadvise.
        /// </summary>
        public _ICaoSQLControllerEvents_OnChangeItemEventHandler m_OnChangeItemDelegate;

        public _ICaoSQLControllerEvents_OnChangeStateEventHandler m_OnChangeStateDelegate;

        public _ICaoSQLControllerEvents_OnTriggerEventHandler m_OnTriggerDelegate;

        public _ICaoSQLControllerEvents_OnMessageEventHandler m_OnMessageDelegate;

        /// <summary>
        /// The cookie Advise returned for this helper. Unadvise needs it in the remove_ methods and
        /// in Finalize to end this one registration and leave the others in place.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The COM server calls this method. The null check drops the event when this helper was
        /// created for a different event, or when the delegate has not been stored yet.
        /// </summary>
        public void OnChangeItem(CaoSQLItem pICSItem)
        {
            if (m_OnChangeItemDelegate != null)
            {
                m_OnChangeItemDelegate(pICSItem);
            }
        }

        /// <summary>
        /// Same pattern as OnChangeItem: the new state value is passed through unchanged to the
        /// stored delegate, if there is one.
        /// </summary>
        public void OnChangeState(int lNewVal)
        {
            if (m_OnChangeStateDelegate != null)
            {
                m_OnChangeStateDelegate(lNewVal);
            }
        }

        /// <summary>
        /// Passes the trigger id through to the delegate; helpers registered for other events
        /// ignore it.
        /// </summary>
        public void OnTrigger(int lTriggerId)
        {
            if (m_OnTriggerDelegate != null)
            {
                m_OnTriggerDelegate(lTriggerId);
            }
        }

        /// <summary>
        /// Hands the message object to the delegate as it arrives from COM; with no delegate the
        /// call does nothing.
        /// </summary>
        public void OnMessage(CaoSQLMessage pMsg)
        {
            if (m_OnMessageDelegate != null)
            {
                m_OnMessageDelegate(pMsg);
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as the provider, creates helpers.
        /// m_dwCookie stays 0 until the provider stores the real cookie that Advise returned.
        /// </summary>
        internal _ICaoSQLControllerEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnChangeItemDelegate = null;
            m_OnChangeStateDelegate = null;
            m_OnTriggerDelegate = null;
            m_OnMessageDelegate = null;
        }
    }

    internal sealed partial class _ICaoSQLControllerEvents_EventProvider : _ICaoSQLControllerEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once in the constructor and never cleared. Init reads it again each time the
        /// connection point has to be found after a release.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// One helper per successful add_ call, in the order they were added, across all four
        /// events. It is null before the first Init and again after the last remove or Finalize.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// A null value means the provider is not connected. Every add_ method tests this to decide
        /// whether Init must run first.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Asks the container for the connection point keyed by the event interface's GUID and
        /// starts a fresh helper list. The add_ methods call it only while m_ConnectionPoint is
        /// null, so a provider that was fully released can connect again.
        /// </summary>
        private void Init()
        {
            Guid riid = typeof(_ICaoSQLControllerEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref riid, out m_ConnectionPoint);
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Each call makes its own helper and Advise registration, even for a delegate that is
        /// already subscribed. Adding the same handler twice therefore produces two helpers, and
        /// the handler runs twice per event.
        /// </summary>
        public void add_OnChangeItem(_ICaoSQLControllerEvents_OnChangeItemEventHandler value)
        {
            // Locks on the provider instance itself. All add_, remove_ and Finalize calls take
            // this same lock, so the list and the connection point always change together. The
            // finally block releases the lock even if Advise throws.
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ICaoSQLControllerEvents_SinkHelper _ICaoSQLControllerEvents_SinkHelper = new _ICaoSQLControllerEvents_SinkHelper();
                int pdwCookie = 0;
                // The helper is passed as the sink object, so the server calls its methods. The
                // returned cookie is stored so that Unadvise can later remove exactly this
                // registration.
                m_ConnectionPoint.Advise(_ICaoSQLControllerEvents_SinkHelper, out pdwCookie);
                _ICaoSQLControllerEvents_SinkHelper.m_dwCookie = pdwCookie;
                // The delegate is stored after Advise. An event that arrives in between finds the
                // field still null, and the helper's null check skips it.
                _ICaoSQLControllerEvents_SinkHelper.m_OnChangeItemDelegate = value;
                // The helper is only added to the list after Advise succeeds, so every entry in
                // the list has a valid cookie.
                m_aEventSinkHelpers.Add(_ICaoSQLControllerEvents_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes only the first helper whose OnChangeItem delegate equals the value. Delegate
        /// Equals compares target and method, so a different lambda with the same body does not
        /// match.
        /// </summary>
        public void remove_OnChangeItem(_ICaoSQLControllerEvents_OnChangeItemEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means nothing was added, or everything has already been removed or
                // disposed; the call then does nothing.
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }
                // count is read before any removal and is not updated. This is correct only
                // because the loop stops right after the single RemoveAt.
                int count = m_aEventSinkHelpers.Count;
                int i = 0;
                if (i >= count)
                {
                    return;
                }
                do
                {
                    _ICaoSQLControllerEvents_SinkHelper _ICaoSQLControllerEvents_SinkHelper = (_ICaoSQLControllerEvents_SinkHelper)m_aEventSinkHelpers[i];
                    // Only this event's field is checked, so a handler subscribed to another event
                    // is never matched here, even if it is the same delegate object.
                    if (_ICaoSQLControllerEvents_SinkHelper.m_OnChangeItemDelegate != null && _ICaoSQLControllerEvents_SinkHelper.m_OnChangeItemDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(_ICaoSQLControllerEvents_SinkHelper.m_dwCookie);
                        // count still holds the size before RemoveAt, so `count <= 1` means the
                        // list has just become empty. Example: with one OnChangeItem handler and
                        // one OnTrigger handler, count is 2 and the connection point stays open.
                        // Removing the last remaining handler gives count 1 and releases it.
                        if (count <= 1)
                        {
                            // ReleaseComObject drops this wrapper's reference to the connection
                            // point. After both fields are set to null, the next add_ call runs
                            // Init again to reconnect.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        // The loop stops after the first match. If a handler was added twice, one
                        // remove leaves the second helper advised, so the handler still runs once
                        // per event.
                        break;
                    }
                    i++;
                }
                while (i < count);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same steps as add_OnChangeItem, but the handler goes into m_OnChangeStateDelegate. The
        /// helper still shares the single list and connection point with the other events.
        /// </summary>
        public void add_OnChangeState(_ICaoSQLControllerEvents_OnChangeStateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ICaoSQLControllerEvents_SinkHelper _ICaoSQLControllerEvents_SinkHelper = new _ICaoSQLControllerEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise(_ICaoSQLControllerEvents_SinkHelper, out pdwCookie);
                _ICaoSQLControllerEvents_SinkHelper.m_dwCookie = pdwCookie;
                _ICaoSQLControllerEvents_SinkHelper.m_OnChangeStateDelegate = value;
                m_aEventSinkHelpers.Add(_ICaoSQLControllerEvents_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Same matching and release rules as remove_OnChangeItem, applied to
        /// m_OnChangeStateDelegate. The `count &lt;= 1` test counts helpers of all four events.
        /// </summary>
        public void remove_OnChangeState(_ICaoSQLControllerEvents_OnChangeStateEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }
                int count = m_aEventSinkHelpers.Count;
                int i = 0;
                if (i >= count)
                {
                    return;
                }
                do
                {
                    _ICaoSQLControllerEvents_SinkHelper _ICaoSQLControllerEvents_SinkHelper = (_ICaoSQLControllerEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (_ICaoSQLControllerEvents_SinkHelper.m_OnChangeStateDelegate != null && _ICaoSQLControllerEvents_SinkHelper.m_OnChangeStateDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(_ICaoSQLControllerEvents_SinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                    i++;
                }
                while (i < count);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Connects on first use and advises a new helper carrying the trigger handler, under the
        /// provider lock.
        /// </summary>
        public void add_OnTrigger(_ICaoSQLControllerEvents_OnTriggerEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ICaoSQLControllerEvents_SinkHelper _ICaoSQLControllerEvents_SinkHelper = new _ICaoSQLControllerEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise(_ICaoSQLControllerEvents_SinkHelper, out pdwCookie);
                _ICaoSQLControllerEvents_SinkHelper.m_dwCookie = pdwCookie;
                _ICaoSQLControllerEvents_SinkHelper.m_OnTriggerDelegate = value;
                m_aEventSinkHelpers.Add(_ICaoSQLControllerEvents_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unadvises the first helper whose trigger delegate equals the value. The connection point
        /// is released only when that helper was the last one in the list.
        /// </summary>
        public void remove_OnTrigger(_ICaoSQLControllerEvents_OnTriggerEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }
                int count = m_aEventSinkHelpers.Count;
                int i = 0;
                if (i >= count)
                {
                    return;
                }
                do
                {
                    _ICaoSQLControllerEvents_SinkHelper _ICaoSQLControllerEvents_SinkHelper = (_ICaoSQLControllerEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (_ICaoSQLControllerEvents_SinkHelper.m_OnTriggerDelegate != null && _ICaoSQLControllerEvents_SinkHelper.m_OnTriggerDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(_ICaoSQLControllerEvents_SinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                    i++;
                }
                while (i < count);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds a message handler with its own helper and cookie. Duplicates create separate
        /// registrations, as for the other events.
        /// </summary>
        public void add_OnMessage(_ICaoSQLControllerEvents_OnMessageEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _ICaoSQLControllerEvents_SinkHelper _ICaoSQLControllerEvents_SinkHelper = new _ICaoSQLControllerEvents_SinkHelper();
                int pdwCookie = 0;
                m_ConnectionPoint.Advise(_ICaoSQLControllerEvents_SinkHelper, out pdwCookie);
                _ICaoSQLControllerEvents_SinkHelper.m_dwCookie = pdwCookie;
                _ICaoSQLControllerEvents_SinkHelper.m_OnMessageDelegate = value;
                m_aEventSinkHelpers.Add(_ICaoSQLControllerEvents_SinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches by m_OnMessageDelegate only. An empty or null list returns without touching the
        /// connection point.
        /// </summary>
        public void remove_OnMessage(_ICaoSQLControllerEvents_OnMessageEventHandler value)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers == null)
                {
                    return;
                }
                int count = m_aEventSinkHelpers.Count;
                int i = 0;
                if (i >= count)
                {
                    return;
                }
                do
                {
                    _ICaoSQLControllerEvents_SinkHelper _ICaoSQLControllerEvents_SinkHelper = (_ICaoSQLControllerEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if (_ICaoSQLControllerEvents_SinkHelper.m_OnMessageDelegate != null && _ICaoSQLControllerEvents_SinkHelper.m_OnMessageDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(_ICaoSQLControllerEvents_SinkHelper.m_dwCookie);
                        if (count <= 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                    i++;
                }
                while (i < count);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The runtime passes the controller's COM object here. The cast fails with an exception if
        /// that object does not implement IConnectionPointContainer. No connection is made until
        /// the first add_ call.
        /// </summary>
        public _ICaoSQLControllerEvents_EventProvider(object obj)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)obj;
        }

        /// <summary>
        /// Unadvises every helper through Finalize. Since Finalize leaves m_ConnectionPoint null, a
        /// later subscription on the same provider starts again with Init.
        /// </summary>
        public void Dispose()
        {
            Finalize();
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Explicit implementation of the event interface. The runtime subscribes through this
        /// interface, and each accessor forwards to the public add_/remove_ method, which holds the
        /// lock.
        /// </summary>
        event _ICaoSQLControllerEvents_OnChangeItemEventHandler _ICaoSQLControllerEvents_Event.OnChangeItem
        {
            add
            {
                add_OnChangeItem(value);
            }
            remove
            {
                remove_OnChangeItem(value);
            }
        }

        event _ICaoSQLControllerEvents_OnChangeStateEventHandler _ICaoSQLControllerEvents_Event.OnChangeState
        {
            add
            {
                add_OnChangeState(value);
            }
            remove
            {
                remove_OnChangeState(value);
            }
        }

        event _ICaoSQLControllerEvents_OnTriggerEventHandler _ICaoSQLControllerEvents_Event.OnTrigger
        {
            add
            {
                add_OnTrigger(value);
            }
            remove
            {
                remove_OnTrigger(value);
            }
        }

        event _ICaoSQLControllerEvents_OnMessageEventHandler _ICaoSQLControllerEvents_Event.OnMessage
        {
            add
            {
                add_OnMessage(value);
            }
            remove
            {
                remove_OnMessage(value);
            }
        }

        /// <summary>
        /// Dispose calls this by name; C# allows it only as a method, not as a destructor. Every
        /// helper still in the list is unadvised, then the connection point is released and both
        /// fields are set to null, as when the last handler is removed.
        /// </summary>
#pragma warning disable CS0465
        public void Finalize()
#pragma warning restore CS0465
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Returns at once when nothing was ever added or the last handler was already
                // removed, so calling Dispose twice does nothing the second time.
                if (m_ConnectionPoint == null)
                {
                    return;
                }
                // Unadvises in list order using each helper's stored cookie. The list is walked
                // without modifying it, and both fields are cleared afterwards.
                foreach (_ICaoSQLControllerEvents_SinkHelper _ICaoSQLControllerEvents_SinkHelper in m_aEventSinkHelpers)
                {
                    m_ConnectionPoint.Unadvise(_ICaoSQLControllerEvents_SinkHelper.m_dwCookie);
                }
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// Creating this class with `new` makes the COM object registered under the class GUID. Its
    /// extern method has no C# body and is forwarded by the runtime.
    /// </summary>
    [ComImport]
    [Guid("89A82EF1-2F3E-49D7-B75D-6682462B69A9")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [SuppressUnmanagedCodeSecurity]
    [ClassInterface(ClassInterfaceType.None)]
    public class CaoControllerEventSinkClass : ICaoControllerEventSink, CaoControllerEventSink
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime means the runtime supplies the body, which
        /// calls the COM method. The argument is marshaled as a plain IUnknown pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern void OnMessage([In][MarshalAs(UnmanagedType.IUnknown)] object pICaoMess);
    }

    /// <summary>
    /// ComSourceInterfaces names the outgoing event interface as a null-separated list ending in
    /// two nulls. The runtime reads this, together with ComEventInterface, to connect the extern
    /// events below to the event provider.
    /// </summary>
    [ComImport]
    [Guid("54A724F0-70FF-4E2D-BC81-ADEE8AD34682")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("ORiN2.interop.CaoSQL._ICaoSQLControllerEvents\u0000\u0000")]
    [SuppressUnmanagedCodeSecurity]
    public class CaoSQLControllerClass : ICaoSQLController, CaoSQLController, _ICaoSQLControllerEvents_Event, System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM enumerator id. The custom marshaler wraps the returned COM
        /// enumerator as an IEnumerator, so `foreach` over a controller walks its items.
        /// FRestricted hides the member from scripting clients.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 marks this as the default member. The index is marshaled as a VARIANT, so any
        /// value the COM side accepts as an index can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CaoSQLItem Item([In][MarshalAs(UnmanagedType.Struct)] object vntIndex);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern void Start();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        public virtual extern void Stop();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        public virtual extern void Snapshot();

        /// <summary>
        /// The item data is passed as one VARIANT argument; its expected layout is defined by the
        /// COM server.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        public virtual extern void AddItem([In][MarshalAs(UnmanagedType.Struct)] object vntDataArray);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        public virtual extern void RemoveItem([In][MarshalAs(UnmanagedType.Struct)] object vntIndex);

        /// <summary>
        /// vntParam is optional, so callers may pass only the command text, which is marshaled as a
        /// BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Execute([In][MarshalAs(UnmanagedType.BStr)] string bstrCommand, [Optional][In][MarshalAs(UnmanagedType.Struct)] object vntParam);

        /// <summary>
        /// The getter and setter share DispId 15 because they are the two halves of one property
        /// indexed by vntName.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(15)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_SettingData([In][MarshalAs(UnmanagedType.Struct)] object vntName);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(15)]
        public virtual extern void set_SettingData([In][MarshalAs(UnmanagedType.Struct)] object vntName, [In][MarshalAs(UnmanagedType.Struct)] object pvntVal);

        /// <summary>
        /// These extern events have no managed storage. Subscribing goes through the runtime to
        /// _ICaoSQLControllerEvents_EventProvider, which advises a sink helper for each handler.
        /// </summary>
        public virtual extern event _ICaoSQLControllerEvents_OnChangeItemEventHandler OnChangeItem;

        public virtual extern event _ICaoSQLControllerEvents_OnChangeStateEventHandler OnChangeState;

        public virtual extern event _ICaoSQLControllerEvents_OnTriggerEventHandler OnTrigger;

        public virtual extern event _ICaoSQLControllerEvents_OnMessageEventHandler OnMessage;
    }

    /// <summary>
    /// DefaultMember("Controller") agrees with Controller's DispId 0, so late-bound callers that
    /// use the default member reach Controller.
    /// </summary>
    [ComImport]
    [Guid("95615A16-A369-4937-A8F9-B3A909E9C5CE")]
    [DefaultMember("Controller")]
    [SuppressUnmanagedCodeSecurity]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class CaoSQLEngineClass : ICaoSQLEngine, CaoSQLEngine, System.Collections.IEnumerable
    {
        /// <summary>
        /// Same enumerator marshaling as on the controller class, so `foreach` works over an engine
        /// as well.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern System.Collections.IEnumerator GetEnumerator();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CaoSQLController Controller([In][MarshalAs(UnmanagedType.Struct)] object vntIndex);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern void Start();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        public virtual extern void Stop();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        public virtual extern void Snapshot();

        /// <summary>
        /// Unlike the controller's Execute, this one takes only the command text and no optional
        /// parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Execute([In][MarshalAs(UnmanagedType.BStr)] string bstrCmdText);
    }

    [ComImport]
    [Guid("495F2699-4037-4FD7-A444-F66A77DB6610")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [SuppressUnmanagedCodeSecurity]
    public class CaoSQLHistoryClass : ICaoSQLHistory, CaoSQLHistory
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Execute([In][MarshalAs(UnmanagedType.BStr)] string bstrCmdText);

        /// <summary>
        /// Getter of a property indexed by lIndex. The int is passed as it is, with no managed
        /// range check.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        public virtual extern int get_MaxRecord([In] int lIndex);

        /// <summary>
        /// Also indexed by lIndex. The returned BSTR is converted to a managed string by the
        /// marshaler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_TableName([In] int lIndex);
    }

    [ComImport]
    [Guid("B5A90BCB-508F-462E-B714-BAEB106A5100")]
    [SuppressUnmanagedCodeSecurity]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class CaoSQLItemClass : ICaoSQLItem, CaoSQLItem
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern void Snapshot();

        /// <summary>
        /// The second and third indices default to 0 when omitted, so get_Element(5) sends (5, 0,
        /// 0) to the COM method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(12)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_Element([In] int lIndex1, [Optional][DefaultParameterValue(0)][In] int lIndex2, [Optional][DefaultParameterValue(0)][In] int lIndex3);

        /// <summary>
        /// The value comes last, after the three indices. A caller must therefore pass all index
        /// arguments positionally or name pVal explicitly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(12)]
        public virtual extern void set_Element([In] int lIndex1, [Optional][DefaultParameterValue(0)][In] int lIndex2, [Optional][DefaultParameterValue(0)][In] int lIndex3, [In][MarshalAs(UnmanagedType.Struct)] object pVal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_SettingData([In][MarshalAs(UnmanagedType.Struct)] object vntName);

        /// <summary>
        /// Pairs with get_SettingData under DispId 16, forming one property indexed by name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        public virtual extern void set_SettingData([In][MarshalAs(UnmanagedType.Struct)] object vntName, [In][MarshalAs(UnmanagedType.Struct)] object pvntVal);
    }

    [ComImport]
    [Guid("08A9BCEA-52DC-4D2A-BC48-DF53CBD3835B")]
    [ClassInterface(ClassInterfaceType.None)]
    [SuppressUnmanagedCodeSecurity]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CoAPEventSinkClass : ICoAPEventSink, CoAPEventSink
    {
        /// <summary>
        /// lOption defaults to 0 when omitted, so a call with only pVal sends 0 as the option.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern void OnMessage([In][MarshalAs(UnmanagedType.IUnknown)] object pVal, [Optional][DefaultParameterValue(0)][In] int lOption);
    }

    /// <summary>
    /// A dual interface, so calls can go through the vtable or through IDispatch using the DispId
    /// values.
    /// </summary>
    [ComImport]
    [Guid("D146EA43-FAB7-4AB5-A8D5-7B6C24657E4A")]
    [SuppressUnmanagedCodeSecurity]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ICaoControllerEventSink
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnMessage([In][MarshalAs(UnmanagedType.IUnknown)] object pICaoMess);
    }

    /// <summary>
    /// For a ComImport interface, the order of declaration sets the vtable slots. Reordering or
    /// inserting members here would send calls to the wrong COM methods. GetEnumerator is
    /// redeclared with `new` so that the COM version, with DispId -4, is the one called.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("1C61BAA2-7E70-44E9-8160-EB349ED2C0D8")]
    [SuppressUnmanagedCodeSecurity]
    public interface ICaoSQLController : System.Collections.IEnumerable
    {
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();

        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CaoSQLItem Item([In][MarshalAs(UnmanagedType.Struct)] object vntIndex);

        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Start();

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Stop();

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Snapshot();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        void AddItem([In][MarshalAs(UnmanagedType.Struct)] object vntDataArray);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        void RemoveItem([In][MarshalAs(UnmanagedType.Struct)] object vntIndex);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Execute([In][MarshalAs(UnmanagedType.BStr)] string bstrCommand, [Optional][In][MarshalAs(UnmanagedType.Struct)] object vntParam);

        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_SettingData([In][MarshalAs(UnmanagedType.Struct)] object vntName);

        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void set_SettingData([In][MarshalAs(UnmanagedType.Struct)] object vntName, [In][MarshalAs(UnmanagedType.Struct)] object pvntVal);
    }

    /// <summary>
    /// Because of the CoClass attribute, `new CaoSQLEngine()` in C# creates a CaoSQLEngineClass
    /// instance, typed as this interface.
    /// </summary>
    [ComImport]
    [Guid("82353932-2585-4F53-9412-5858D1B9DFE0")]
    [CoClass(typeof(CaoSQLEngineClass))]
    public interface CaoSQLEngine : ICaoSQLEngine
    {
    }

    /// <summary>
    /// Combines the controller's methods with its events, so code holding this type can both call
    /// methods and subscribe with +=. It carries the same GUID as ICaoSQLController.
    /// </summary>
    [ComImport]
    [Guid("1C61BAA2-7E70-44E9-8160-EB349ED2C0D8")]
    [CoClass(typeof(CaoSQLControllerClass))]
    public interface CaoSQLController : ICaoSQLController, _ICaoSQLControllerEvents_Event
    {
    }

    /// <summary>
    /// Lets `new CaoSQLItem()` create a CaoSQLItemClass. The same type is passed to OnChangeItem
    /// handlers.
    /// </summary>
    [ComImport]
    [Guid("A49597A1-5DF3-4C09-9339-3FFF80A6B69F")]
    [CoClass(typeof(CaoSQLItemClass))]
    public interface CaoSQLItem : ICaoSQLItem
    {
    }

    /// <summary>
    /// Lets `new CaoSQLHistory()` create a CaoSQLHistoryClass.
    /// </summary>
    [ComImport]
    [Guid("48697BDE-1C16-4629-B5E3-D8B8C4000FBF")]
    [CoClass(typeof(CaoSQLHistoryClass))]
    public interface CaoSQLHistory : ICaoSQLHistory
    {
    }

    /// <summary>
    /// Carries the GUID of ICaoControllerEventSink and creates CaoControllerEventSinkClass when
    /// used with `new`.
    /// </summary>
    [ComImport]
    [Guid("D146EA43-FAB7-4AB5-A8D5-7B6C24657E4A")]
    [CoClass(typeof(CaoControllerEventSinkClass))]
    public interface CaoControllerEventSink : ICaoControllerEventSink
    {
    }

    /// <summary>
    /// CoClass interface for CoAPEventSinkClass; `new CoAPEventSink()` creates that class.
    /// </summary>
    [ComImport]
    [Guid("3E04C9E3-3BF6-470D-9BE0-7786A54A1D7B")]
    [CoClass(typeof(CoAPEventSinkClass))]
    public interface CoAPEventSink : ICoAPEventSink
    {
    }

    [ComImport]
    [Guid("1AA6DA40-2799-43B3-890D-99E21D898B97")]
    [CoClass(typeof(RACEventSinkClass))]
    public interface RACEventSink : IRACEventSink
    {
    }

    /// <summary>
    /// The message handed to OnMessage. No member of it is called here.
    /// </summary>
    public interface CaoSQLMessage
    {
    }

    /// <summary>
    /// The runtime reads ComEventInterface to hand a subscription on a controller to the event
    /// provider, which advises a sink helper on the controller's connection point.
    /// </summary>
    [ComEventInterface(typeof(_ICaoSQLControllerEvents), typeof(_ICaoSQLControllerEvents_EventProvider))]
    public interface _ICaoSQLControllerEvents_Event
    {
        /// <summary>
        /// A handler added here ends up in the provider's add_OnChangeItem and gets its own sink
        /// helper and cookie.
        /// </summary>
        event _ICaoSQLControllerEvents_OnChangeItemEventHandler OnChangeItem;

        event _ICaoSQLControllerEvents_OnChangeStateEventHandler OnChangeState;

        event _ICaoSQLControllerEvents_OnTriggerEventHandler OnTrigger;

        /// <summary>
        /// Handlers receive the CaoSQLMessage object that the COM server passed to the sink
        /// helper's OnMessage.
        /// </summary>
        event _ICaoSQLControllerEvents_OnMessageEventHandler OnMessage;
    }
}
