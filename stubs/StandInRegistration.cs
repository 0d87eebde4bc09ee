// A plain stand-in for the COM component's class registration: these machines have no COM, so
// `new CaoSQLEngine()` and the other coclasses are pointed at the stand-in's objects instead.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using ORiN2.interop.CaoSQL;

namespace CaoSQLStandIn
{
    public static class StandInRegistration
    {
        /// <summary>
        /// Mono creates a ComImport class through the ObjectCreationDelegate that its class factory
        /// table holds for that class, and only then through CoCreateInstance. Setting the entries
        /// again replaces them, so calling this twice does no harm.
        /// </summary>
        public static void Register()
        {
            Hashtable table = (Hashtable)typeof(ExtensibleClassFactory).GetField("hashtable", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            lock (table)
            {
                table[typeof(CaoSQLEngineClass)] = Creator(() => new StandInEngine());
                table[typeof(CaoSQLHistoryClass)] = Creator(() => new StandInHistory());
                table[typeof(CaoControllerEventSinkClass)] = Creator(() => new StandInControllerEventSink());
                table[typeof(CoAPEventSinkClass)] = Creator(() => new StandInCoAPEventSink());
                table[typeof(RACEventSinkClass)] = Creator(() => new StandInRACEventSink());
            }
        }

        private static ObjectCreationDelegate Creator(Func<object> create)
        {
            return aggregator => Marshal.GetIUnknownForObject(create());
        }
    }
}
