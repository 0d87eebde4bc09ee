// A plain stand-in for the COM component's controllers, items and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using ORiN2.interop.CaoSQL;

namespace CaoSQLStandIn
{
    public class StandInController : CaoSQLController, IConnectionPointContainer
    {
        private readonly List<StandInItem> items = new List<StandInItem>();

        private readonly Dictionary<object, object> settings = new Dictionary<object, object>();

        private readonly SortedDictionary<int, _ICaoSQLControllerEvents> sinks = new SortedDictionary<int, _ICaoSQLControllerEvents>();

        private int cookies;

        private int snapshots;

        private _ICaoSQLControllerEvents_Event events;

        public StandInController(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// The event provider that ComEventInterface names, made with this controller the way the
        /// .NET Framework runtime makes it for a COM object whose events are subscribed.
        /// </summary>
        private _ICaoSQLControllerEvents_Event Events
        {
            get
            {
                if (events == null)
                {
                    ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_ICaoSQLControllerEvents_Event), typeof(ComEventInterfaceAttribute));
                    events = (_ICaoSQLControllerEvents_Event)Activator.CreateInstance(attribute.EventProvider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this }, null);
                }
                return events;
            }
        }

        public event _ICaoSQLControllerEvents_OnChangeItemEventHandler OnChangeItem
        {
            add { Events.OnChangeItem += value; }
            remove { Events.OnChangeItem -= value; }
        }

        public event _ICaoSQLControllerEvents_OnChangeStateEventHandler OnChangeState
        {
            add { Events.OnChangeState += value; }
            remove { Events.OnChangeState -= value; }
        }

        public event _ICaoSQLControllerEvents_OnTriggerEventHandler OnTrigger
        {
            add { Events.OnTrigger += value; }
            remove { Events.OnTrigger -= value; }
        }

        public event _ICaoSQLControllerEvents_OnMessageEventHandler OnMessage
        {
            add { Events.OnMessage += value; }
            remove { Events.OnMessage -= value; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public CaoSQLItem Item(object vntIndex)
        {
            return items[IndexOf(vntIndex)];
        }

        private int IndexOf(object vntIndex)
        {
            return vntIndex is int position ? position : items.FindIndex(i => i.Name == (string)vntIndex);
        }

        public void Start()
        {
            Raise(sink => sink.OnChangeState((int)enmCaoSQLCtrlState.csCtrlThreadActive));
        }

        public void Stop()
        {
            Raise(sink => sink.OnChangeState((int)enmCaoSQLCtrlState.csCtrlThreadDeactive));
        }

        public void Snapshot()
        {
            int snapshot = NextSnapshot();
            items.ForEach(i => i.Write(snapshot));
            Raise(sink => sink.OnTrigger(snapshot));
        }

        internal int NextSnapshot()
        {
            return ++snapshots;
        }

        public void AddItem(object vntDataArray)
        {
            items.Add(new StandInItem(this, (string)((Array)vntDataArray).GetValue(0)));
        }

        public void RemoveItem(object vntIndex)
        {
            items.RemoveAt(IndexOf(vntIndex));
        }

        /// <summary>
        /// vntParam is one value or an array of values, bound in order to the command's parameters.
        /// </summary>
        public object Execute(string bstrCommand, object vntParam)
        {
            object[] values = vntParam is Array array ? array.Cast<object>().ToArray() : vntParam == null || vntParam is Missing ? new object[0] : new[] { vntParam };
            object result = StandInDatabase.Execute(bstrCommand, values);
            StandInMessage message = new StandInMessage(bstrCommand);
            Raise(sink => sink.OnMessage(message));
            return result;
        }

        public object get_SettingData(object vntName)
        {
            settings.TryGetValue(vntName, out object value);
            return value;
        }

        public void set_SettingData(object vntName, object pvntVal)
        {
            settings[vntName] = pvntVal;
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_ICaoSQLControllerEvents).GUID)
            {
                throw new COMException("No connection point for this interface.", StandInConnectionPoint.CONNECT_E_NOCONNECTION);
            }
            ppCP = StandInConnectionPoint.Create(this);
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            // This stub throws NotImplementedException, whereas the COM IConnectionPointContainer
            // contract has EnumConnectionPoints return an enumerator over the container's
            // connection points.
            throw new NotImplementedException();
        }

        internal int Advise(_ICaoSQLControllerEvents sink)
        {
            lock (sinks)
            {
                sinks.Add(++cookies, sink);
                return cookies;
            }
        }

        internal bool Unadvise(int cookie)
        {
            lock (sinks)
            {
                return sinks.Remove(cookie);
            }
        }

        /// <summary>
        /// An event is raised by calling it on every advised sink.
        /// </summary>
        internal void Raise(Action<_ICaoSQLControllerEvents> call)
        {
            List<_ICaoSQLControllerEvents> advised;
            lock (sinks)
            {
                advised = new List<_ICaoSQLControllerEvents>(sinks.Values);
            }
            advised.ForEach(call);
        }
    }

    public class StandInItem : CaoSQLItem
    {
        private readonly StandInController controller;

        private readonly SortedDictionary<(int, int, int), object> elements = new SortedDictionary<(int, int, int), object>();

        private readonly Dictionary<object, object> settings = new Dictionary<object, object>();

        public StandInItem(StandInController controller, string name)
        {
            this.controller = controller;
            Name = name;
        }

        public string Name { get; }

        public void Snapshot()
        {
            Write(controller.NextSnapshot());
        }

        internal void Write(int snapshot)
        {
            StandInDatabase.WriteSnapshot(controller.Name, Name, elements, snapshot);
        }

        public object get_SettingData(object vntName)
        {
            settings.TryGetValue(vntName, out object value);
            return value;
        }

        public void set_SettingData(object vntName, object pvntVal)
        {
            settings[vntName] = pvntVal;
        }

        public object get_Element(int lIndex1, int lIndex2, int lIndex3)
        {
            elements.TryGetValue((lIndex1, lIndex2, lIndex3), out object value);
            return value;
        }

        public void set_Element(int lIndex1, int lIndex2, int lIndex3, object pVal)
        {
            elements[(lIndex1, lIndex2, lIndex3)] = pVal;
            controller.Raise(sink => sink.OnChangeItem(this));
        }
    }

    public class StandInMessage : CaoSQLMessage
    {
        public StandInMessage(string command)
        {
            Command = command;
        }

        public string Command { get; }

        public override string ToString()
        {
            return Command;
        }
    }
}
