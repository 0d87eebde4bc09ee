// A plain stand-in for the COM component's engine and history objects.
using System;
using System.Collections;
using System.Collections.Generic;
using ORiN2.interop.CaoSQL;

namespace CaoSQLStandIn
{
    public class StandInEngine : ICaoSQLEngine
    {
        private readonly List<StandInController> controllers = new List<StandInController>();

        public IEnumerator GetEnumerator()
        {
            return controllers.GetEnumerator();
        }

        /// <summary>
        /// An int index gives the controller at that position; a name gives the controller of
        /// that name, made on first use.
        /// </summary>
        public CaoSQLController Controller(object vntIndex)
        {
            if (vntIndex is int position)
            {
                return controllers[position];
            }
            string name = (string)vntIndex;
            StandInController controller = controllers.Find(c => c.Name == name);
            if (controller == null)
            {
                controller = new StandInController(name);
                controllers.Add(controller);
            }
            return controller;
        }

        public void Start()
        {
            controllers.ForEach(c => c.Start());
        }

        public void Stop()
        {
            controllers.ForEach(c => c.Stop());
        }

        public void Snapshot()
        {
            controllers.ForEach(c => c.Snapshot());
        }

        public object Execute(string bstrCmdText)
        {
            return StandInDatabase.Execute(bstrCmdText);
        }
    }

    public class StandInHistory : ICaoSQLHistory
    {
        public object Execute(string bstrCmdText)
        {
            return StandInDatabase.Execute(bstrCmdText);
        }

        public string get_TableName(int lIndex)
        {
            return StandInDatabase.SnapshotTables[lIndex];
        }

        public int get_MaxRecord(int lIndex)
        {
            object[] rows = (object[])StandInDatabase.Execute("SELECT COUNT(*) FROM " + StandInDatabase.Quote(get_TableName(lIndex)));
            return Convert.ToInt32(((object[])rows[0])[0]);
        }
    }
}
