using System;
using System.Linq;
using CaoSQLStandIn;
using ORiN2.interop.CaoSQL;

namespace Example
{
    /// <summary>
    /// Drives the library as a caller does. These machines have no COM, so the stand-in of the
    /// component in stubs/ is registered first.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            StandInRegistration.Register();

            CaoSQLEngine engine = new CaoSQLEngine();
            CaoSQLController controller = engine.Controller("Line1");
            // Naming the controller creates it on first use. As the engine's only controller it
            // sits at position 0, so this prints True.
            Console.WriteLine("Engine created; controller Line1 is the engine's controller 0: {0}", controller == engine.Controller(0));
            controller.AddItem(new object[] { "Temperature" });
            controller.AddItem(new object[] { "Pressure" });
            // The count comes from walking the controller's items, here 2.
            Console.WriteLine("Controller Line1 holds {0} items", controller.Cast<object>().Count());

            // From here on, each set_Element raises OnChangeItem, so the three element writes
            // below each print a change line, and all of them show Temperature's element 0 or
            // Pressure's element 0.
            _ICaoSQLControllerEvents_OnChangeItemEventHandler onChangeItem = item => Console.WriteLine("OnChangeItem: element 0 = {0}", item.get_Element(0));
            _ICaoSQLControllerEvents_OnChangeStateEventHandler onChangeState = state => Console.WriteLine("OnChangeState: {0}", (enmCaoSQLCtrlState)state);
            _ICaoSQLControllerEvents_OnTriggerEventHandler onTrigger = trigger => Console.WriteLine("OnTrigger: snapshot {0}", trigger);
            _ICaoSQLControllerEvents_OnMessageEventHandler onMessage = message => Console.WriteLine("OnMessage: {0}", message);
            controller.OnChangeItem += onChangeItem;
            controller.OnChangeState += onChangeState;
            controller.OnTrigger += onTrigger;
            controller.OnMessage += onMessage;
            Console.WriteLine("A handler added on each of the four events");

            CaoSQLItem temperature = controller.Item("Temperature");
            temperature.set_Element(0, pVal: 21.5);
            // This is key (1, 2, 3). A one-index read uses (0, 0, 0), so Temperature now holds two
            // separate elements, 21.5 and 22.0.
            temperature.set_Element(1, 2, 3, 22.0);
            controller.Item(1).set_Element(0, pVal: 101.3);
            Console.WriteLine("Temperature(0) = {0}, Temperature(1, 2, 3) = {1}, Pressure(0) = {2}", temperature.get_Element(0), temperature.get_Element(1, 2, 3), controller.Item("Pressure").get_Element(0));

            // Start raises OnChangeState with csCtrlThreadActive, the value 1 that the handler
            // prints as the enum name.
            engine.Start();
            // This first snapshot is numbered 1 and writes one row per element into table Line1:
            // two for Temperature and one for Pressure. It then raises OnTrigger with 1.
            engine.Snapshot();
            Print("Engine SELECT", engine.Execute("SELECT Item, Index1, Index2, Index3, Value, Snapshot FROM Line1"));

            CaoSQLHistory history = new CaoSQLHistory();
            // Line1 is the first table a snapshot wrote, so index 0 names it, and its record count
            // is 3.
            Console.WriteLine("History TableName(0) = {0}, MaxRecord(0) = {1}", history.get_TableName(0), history.get_MaxRecord(0));
            // Only elements with first index 0 match: Temperature 21.5 and Pressure 101.3.
            Print("History SELECT", history.Execute("SELECT Item, Value FROM Line1 WHERE Index1 = 0"));

            // The single "?" is bound to "Pressure", giving one row. The call then raises
            // OnMessage.
            Print("Controller Execute", controller.Execute("SELECT Item, Value FROM Line1 WHERE Item = ?", "Pressure"));

            new CaoControllerEventSink().OnMessage("controller message");
            new CoAPEventSink().OnMessage("CoAP message", 1);
            new RACEventSink().OnMessage("RAC message");

            controller.OnChangeItem -= onChangeItem;
            controller.OnChangeState -= onChangeState;
            controller.OnTrigger -= onTrigger;
            controller.OnMessage -= onMessage;
            Console.WriteLine("The four handlers removed");
            engine.Stop();
            Console.WriteLine("Stopped: no handler was called");
        }

        /// <summary>
        /// rows must be an array of row arrays. A statement that returns no rows gives a count
        /// instead, and the cast then throws.
        /// </summary>
        private static void Print(string title, object rows)
        {
            Console.WriteLine("{0}:", title);
            foreach (object[] row in (object[])rows)
            {
                Console.WriteLine("  " + string.Join(", ", row.Select(value => value.ToString())));
            }
        }
    }
}
