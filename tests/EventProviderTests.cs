/*
 * Checks how a controller's events add, remove and call handlers, each test on a fresh controller
 * named "Rules" and a shared list to which every handler appends a label. Start, Stop and Snapshot
 * are the calls that raise the events, and each assertion reads the list in the order the handlers
 * ran. The last test builds the event provider named by the interface's ComEventInterfaceAttribute
 * directly and checks that disposing it stops the handlers it holds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using CaoSQLStandIn;
using ORiN2.interop.CaoSQL;
using Xunit;

namespace CaoSQLRCW.Tests
{
    /// <summary>
    /// The rules of the event provider that a controller's events rest on.
    /// </summary>
    public class EventProviderTests
    {
        private readonly CaoSQLController controller;

        /// <summary>
        /// Cleared between the phases of a test, so each assertion sees only the calls made since
        /// the last clear.
        /// </summary>
        private readonly List<string> calls = new List<string>();

        public EventProviderTests()
        {
            StandInRegistration.Register();
            controller = new CaoSQLEngine().Controller("Rules");
        }

        [Fact]
        public void Each_added_handler_runs_until_removed_as_often_as_added()
        {
            _ICaoSQLControllerEvents_OnTriggerEventHandler first = trigger => calls.Add("first");
            _ICaoSQLControllerEvents_OnTriggerEventHandler second = trigger => calls.Add("second");
            controller.OnTrigger += first;
            controller.OnTrigger += second;
            // The same delegate added twice runs twice, so one Snapshot is expected to give first,
            // second, first.
            controller.OnTrigger += first;
            controller.Snapshot();
            Assert.Equal(new[] { "first", "second", "first" }, calls);

            calls.Clear();
            // Removing first takes away only one of its two entries, so the next Snapshot still
            // runs first once.
            controller.OnTrigger -= first;
            controller.OnTrigger -= second;
            controller.Snapshot();
            Assert.Equal(new[] { "first" }, calls);

            calls.Clear();
            controller.OnTrigger -= first;
            controller.Snapshot();
            Assert.Empty(calls);
        }

        [Fact]
        public void Removing_what_was_not_added_does_nothing()
        {
            _ICaoSQLControllerEvents_OnChangeStateEventHandler added = state => calls.Add("added");
            // Removing before anything was added must neither throw nor stop the later add from
            // working.
            controller.OnChangeState -= added;
            controller.OnChangeState += added;
            // Each lambda is a new delegate that was never added, so removing it here, or from the
            // other event, must leave added in place.
            controller.OnChangeState -= state => calls.Add("never added");
            controller.OnTrigger -= trigger => calls.Add("other kind");

            controller.Start();

            Assert.Equal(new[] { "added" }, calls);
        }

        [Fact]
        public void A_handler_added_after_the_last_was_removed_is_called_again()
        {
            _ICaoSQLControllerEvents_OnChangeStateEventHandler handler = state => calls.Add("state " + state);
            controller.OnChangeState += handler;
            controller.OnChangeState -= handler;
            controller.Start();
            Assert.Empty(calls);

            controller.OnChangeState += handler;
            controller.Stop();

            Assert.Equal(new[] { "state " + (int)enmCaoSQLCtrlState.csCtrlThreadDeactive }, calls);
        }

        [Fact]
        public void Dispose_unadvises_every_helper()
        {
            ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_ICaoSQLControllerEvents_Event), typeof(ComEventInterfaceAttribute));
            // The flags let Activator reach a non-public constructor, and the controller is passed
            // to it as the only argument.
            _ICaoSQLControllerEvents_Event provider = (_ICaoSQLControllerEvents_Event)Activator.CreateInstance(attribute.EventProvider, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { controller }, null);
            provider.OnChangeState += state => calls.Add("state");
            provider.OnTrigger += trigger => calls.Add("trigger");
            controller.Start();
            Assert.Equal(new[] { "state" }, calls);

            calls.Clear();
            ((IDisposable)provider).Dispose();
            // Both calls raised events on this provider's handlers before Dispose, and now neither
            // may add anything.
            controller.Start();
            controller.Snapshot();

            Assert.Empty(calls);
        }
    }
}
