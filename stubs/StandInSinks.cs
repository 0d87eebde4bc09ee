// A plain stand-in for the COM component's three event sinks: each keeps the message and option
// it was given, for a caller to read, and writes a line about it to the console.
using System;
using ORiN2.interop.CaoSQL;

namespace CaoSQLStandIn
{
    public abstract class StandInSink
    {
        public object Message { get; private set; }

        public int Option { get; private set; }

        protected void Keep(object message, int option)
        {
            Message = message;
            Option = option;
            Console.WriteLine("{0}.OnMessage({1}, {2})", GetType().Name, message, option);
        }
    }

    public class StandInControllerEventSink : StandInSink, ICaoControllerEventSink
    {
        public void OnMessage(object pICaoMess)
        {
            Keep(pICaoMess, 0);
        }
    }

    public class StandInCoAPEventSink : StandInSink, ICoAPEventSink
    {
        public void OnMessage(object pVal, int lOption)
        {
            Keep(pVal, lOption);
        }
    }

    public class StandInRACEventSink : StandInSink, IRACEventSink
    {
        public void OnMessage(object pVal, int lOption)
        {
            Keep(pVal, lOption);
        }
    }
}
