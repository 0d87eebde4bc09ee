using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CaoSQLStandIn;
using ORiN2.interop.CaoSQL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CaoSQLRCW.Tests
{
    /// <summary>
    /// One test a job of the library, driven as a caller does, with the stand-in registered. The
    /// stand-in's database is one for the process, so each test uses controllers of its own name.
    /// </summary>
    public class JobTests
    {
        public JobTests()
        {
            StandInRegistration.Register();
        }

        /// <summary>
        /// Throws InvalidCastException if the result is not an object array or any entry is not
        /// itself an object array.
        /// </summary>
        private static object[][] Rows(object result)
        {
            return ((object[])result).Cast<object[]>().ToArray();
        }

        [Fact]
        public void Engine_finds_controllers_and_runs_them()
        {
            CaoSQLEngine engine = new CaoSQLEngine();
            CaoSQLController first = engine.Controller("EngineA");
            CaoSQLController second = engine.Controller("EngineB");
            Assert.Same(first, engine.Controller("EngineA"));
            // Controllers are expected to be indexed by position from 0, so index 1 is the second
            // one created.
            Assert.Same(second, engine.Controller(1));
            first.AddItem(new object[] { "Speed" });
            first.Item("Speed").set_Element(0, pVal: 7);
            List<int> states = new List<int>();
            List<int> triggers = new List<int>();
            first.OnChangeState += states.Add;
            second.OnTrigger += triggers.Add;

            engine.Start();
            engine.Snapshot();
            engine.Stop();

            // Engine-wide Start and Stop reach each controller's handlers, and one Snapshot gives
            // the trigger value 1.
            Assert.Equal(new[] { (int)enmCaoSQLCtrlState.csCtrlThreadActive, (int)enmCaoSQLCtrlState.csCtrlThreadDeactive }, states);
            Assert.Equal(new[] { 1 }, triggers);
            object[][] rows = Rows(engine.Execute("SELECT Item, Index1, Value, Snapshot FROM EngineA"));
            // Index1 0 and Value 7 come from set_Element above, and Snapshot 1 marks the first
            // snapshot.
            Assert.Equal(new object[] { "Speed", 0L, 7L, 1L }, Assert.Single(rows));
        }

        [Fact]
        public void Controller_keeps_items_and_settings_and_executes()
        {
            CaoSQLController controller = new CaoSQLEngine().Controller("Items");
            controller.AddItem(new object[] { "A" });
            controller.AddItem(new object[] { "B", 1 });
            controller.AddItem(new object[] { "C" });
            Assert.Same(controller.Item("B"), controller.Item(1));
            // Once A is gone, B is at index 0 and C at index 1, so RemoveItem(1) removes C and
            // leaves only B.
            controller.RemoveItem("A");
            controller.RemoveItem(1);
            Assert.Equal(new[] { controller.Item("B") }, controller.Cast<CaoSQLItem>());
            controller.set_SettingData("Interval", 100);
            Assert.Equal(100, controller.get_SettingData("Interval"));

            // The 21 is bound to the placeholder, and the product 42 is read back as long.
            object[][] rows = Rows(controller.Execute("SELECT ? * 2", 21));

            Assert.Equal(42L, rows[0][0]);
        }

        [Fact]
        public void Item_keeps_elements_and_settings_and_snapshots()
        {
            CaoSQLEngine engine = new CaoSQLEngine();
            CaoSQLController controller = engine.Controller("Elements");
            controller.AddItem(new object[] { "Axis" });
            CaoSQLItem item = controller.Item("Axis");
            item.set_Element(1, pVal: "one");
            item.set_Element(1, 2, pVal: "two");
            item.set_Element(1, 2, 3, "three");
            // Indices left out of a set_Element call are expected to read as 0, so (1) and (1, 0,
            // 0) name the same element.
            Assert.Equal("one", item.get_Element(1, 0, 0));
            Assert.Equal("two", item.get_Element(1, 2));
            Assert.Equal("three", item.get_Element(1, 2, 3));
            // An element that was never set reads back as null.
            Assert.Null(item.get_Element(2));
            item.set_SettingData("Unit", "mm");
            Assert.Equal("mm", item.get_SettingData("Unit"));

            item.Snapshot();

            // The three rows have indices (1,0,0), (1,2,0) and (1,2,3), so sorting by Index2 then
            // Index3 gives one, two, three.
            object[][] rows = Rows(engine.Execute("SELECT Value FROM Elements ORDER BY Index2, Index3"));
            Assert.Equal(new[] { "one", "two", "three" }, rows.Select(row => row[0]));
        }

        [Fact]
        public void History_reads_the_tables_that_snapshots_wrote()
        {
            CaoSQLController controller = new CaoSQLEngine().Controller("History");
            controller.AddItem(new object[] { "Level" });
            controller.Item(0).set_Element(0, pVal: 1);
            controller.Item(0).set_Element(1, pVal: 2);
            controller.Snapshot();
            CaoSQLHistory history = new CaoSQLHistory();

            int index = 0;
            // Steps through table indices until it reaches the table named after the controller.
            while (history.get_TableName(index) != "History")
            {
                index++;
            }

            // Two elements and one Snapshot are expected to leave two records, and 1 + 2 sums to
            // 3L.
            Assert.Equal(2, history.get_MaxRecord(index));
            Assert.Equal(new object[] { 3L }, Rows(history.Execute("SELECT SUM(Value) FROM History"))[0]);
        }

        [Fact]
        public void Handlers_receive_their_events_only()
        {
            CaoSQLController controller = new CaoSQLEngine().Controller("Events");
            controller.AddItem(new object[] { "Flag" });
            List<object> received = new List<object>();
            controller.OnChangeItem += item => received.Add(item);
            controller.OnChangeState += state => received.Add(state);
            controller.OnTrigger += trigger => received.Add("trigger " + trigger);
            controller.OnMessage += message => received.Add(message);

            controller.Item("Flag").set_Element(0, pVal: true);
            controller.Start();
            controller.Snapshot();
            controller.Execute("SELECT 1");

            // One event from each call: set_Element changes the item, Start changes the state,
            // Snapshot triggers and Execute sends a message.
            Assert.Equal(4, received.Count);
            Assert.Same(controller.Item("Flag"), received[0]);
            Assert.Equal((int)enmCaoSQLCtrlState.csCtrlThreadActive, received[1]);
            Assert.Equal("trigger 1", received[2]);
            // The message's text is expected to be the SQL that was executed.
            Assert.Equal("SELECT 1", Assert.IsAssignableFrom<CaoSQLMessage>(received[3]).ToString());
        }

        [Fact]
        public void Sinks_receive_messages_with_their_option()
        {
            RACEventSink rac = new RACEventSink();
            CoAPEventSink coap = new CoAPEventSink();
            CaoControllerEventSink controller = new CaoControllerEventSink();

            rac.OnMessage("rac", 3);
            coap.OnMessage("coap");
            controller.OnMessage("controller");

            StandInSink behind(object sink) => (StandInSink)Marshal.GetObjectForIUnknown(Marshal.GetIUnknownForObject(sink));
            Assert.Equal(("rac", 3), (behind(rac).Message, behind(rac).Option));
            // The one-argument call is expected to reach the sink with option 0.
            Assert.Equal(("coap", 0), (behind(coap).Message, behind(coap).Option));
            Assert.Equal("controller", behind(controller).Message);
        }
    }
}
