// A plain stand-in for the COM component's connection point of controller events: a COM object
// built from a table of delegates, since Mono can't call through an RCW over its own wrapper of
// IConnectionPoint. Each FindConnectionPoint gets a new one, as a released RCW can't be used again.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using ORiN2.interop.CaoSQL;

namespace CaoSQLStandIn
{
    internal sealed class StandInConnectionPoint
    {
        private const int S_OK = 0;
        private const int E_NOTIMPL = unchecked((int)0x80004001);
        private const int E_NOINTERFACE = unchecked((int)0x80004002);
        internal const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

        private static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");

        /// <summary>
        /// Keeps each connection point, and so the delegates of its table, alive until its last
        /// reference is released; then its block is freed.
        /// </summary>
        private static readonly HashSet<StandInConnectionPoint> alive = new HashSet<StandInConnectionPoint>();

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int QueryInterfaceMethod(IntPtr self, ref Guid riid, out IntPtr ppv);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int CountMethod(IntPtr self);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int PointerMethod(IntPtr self, IntPtr pointer);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int AdviseMethod(IntPtr self, IntPtr pUnkSink, out int pdwCookie);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int UnadviseMethod(IntPtr self, int dwCookie);

        private readonly StandInController controller;

        private readonly Delegate[] methods;

        private readonly IntPtr instance;

        /// <summary>
        /// Starts at 1, the reference of Create, which hands it to Marshal and then releases it.
        /// </summary>
        private int references = 1;

        private StandInConnectionPoint(StandInController controller)
        {
            this.controller = controller;
            PointerMethod notImplemented = (self, pointer) => E_NOTIMPL;
            // IUnknown's three methods, then IConnectionPoint's GetConnectionInterface,
            // GetConnectionPointContainer, Advise, Unadvise and EnumConnections.
            methods = new Delegate[]
            {
                new QueryInterfaceMethod(QueryInterface),
                new CountMethod(self => ++references),
                new CountMethod(Release),
                notImplemented,
                notImplemented,
                new AdviseMethod(Advise),
                new UnadviseMethod((self, cookie) => controller.Unadvise(cookie) ? S_OK : CONNECT_E_NOCONNECTION),
                notImplemented
            };
            instance = Marshal.AllocHGlobal(IntPtr.Size * (methods.Length + 1));
            for (int i = 0; i < methods.Length; i++)
            {
                Marshal.WriteIntPtr(instance, IntPtr.Size * (i + 1), Marshal.GetFunctionPointerForDelegate(methods[i]));
            }
            Marshal.WriteIntPtr(instance, instance + IntPtr.Size);
        }

        internal static IConnectionPoint Create(StandInController controller)
        {
            StandInConnectionPoint point = new StandInConnectionPoint(controller);
            lock (alive)
            {
                alive.Add(point);
            }
            IConnectionPoint connectionPoint = (IConnectionPoint)Marshal.GetObjectForIUnknown(point.instance);
            Marshal.Release(point.instance);
            return connectionPoint;
        }

        private int QueryInterface(IntPtr self, ref Guid riid, out IntPtr ppv)
        {
            if (riid != IID_IUnknown && riid != typeof(IConnectionPoint).GUID)
            {
                ppv = IntPtr.Zero;
                return E_NOINTERFACE;
            }
            ppv = self;
            references++;
            return S_OK;
        }

        private int Release(IntPtr self)
        {
            if (--references == 0)
            {
                lock (alive)
                {
                    alive.Remove(this);
                }
                Marshal.FreeHGlobal(instance);
            }
            return references;
        }

        /// <summary>
        /// The sink comes as an IUnknown pointer to Mono's wrapper of the provider's sink helper,
        /// which Marshal turns back into the helper.
        /// </summary>
        private int Advise(IntPtr self, IntPtr pUnkSink, out int pdwCookie)
        {
            pdwCookie = controller.Advise((_ICaoSQLControllerEvents)Marshal.GetObjectForIUnknown(pUnkSink));
            return S_OK;
        }
    }
}
