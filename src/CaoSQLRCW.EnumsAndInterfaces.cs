/*
 * Declares the managed view of a COM type library. It has plain enums for scan time, controller
 * thread state, item access, item result and variable class. It has dispatch interfaces for the
 * engine, items and history, plus event interfaces and delegates that match them. Every member is
 * an extern InternalCall with no managed body, so the runtime forwards each call to the COM object
 * by its DispId. Values cross as VARIANTs (object marshaled as Struct) and BSTRs, and the four
 * delegate types mirror the event interface's methods one for one.
 */
namespace ORiN2.interop.CaoSQL
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Security;

    /// <summary>
    /// No member sets a value, so each enum here counts up from zero in declaration order; for
    /// example csCtrlScantimeMax is 2, and a raw integer from COM maps to a member by that
    /// position.
    /// </summary>
    public enum enmCaoSQLCtrlScantime
    {
        csCtrlScantimeLast,
        csCtrlScantimeMin,
        csCtrlScantimeMax
    }

    /// <summary>
    /// Eight states numbered 0 through 7; casting a raw int to this type checks nothing, so a value
    /// outside that range stays a bare number.
    /// </summary>
    public enum enmCaoSQLCtrlState
    {
        csCtrlThreadUninit,
        csCtrlThreadActive,
        csCtrlThreadDeactive,
        csCtrlThreadError,
        csCtrlThreadTerminated,
        csCtrlThreadConnectTimeoutWaiting,
        csCtrlThreadSamplingThreadWaiting,
        csCtrlThreadAborted
    }

    public enum enmCaoSQLItemAttribute
    {
        csItemReadWrite,
        csItemReadOnly,
        csItemWriteOnly
    }

    public enum enmCaoSQLItemState
    {
        csItemSucceeded,
        csItemFailed,
        csItemUndefined
    }

    public enum enmCaoVariableClass
    {
        csVarClassController,
        csVarClassTask,
        csVarClassRobot,
        csVarClassExtension,
        csVarClassFile
    }

    /// <summary>
    /// Pure dispatch event interface: the COM source calls these through IDispatch by DispId 1 to
    /// 4, so the numbers, not the method order, must match the type library.
    /// </summary>
    [ComImport, SuppressUnmanagedCodeSecurity, Guid("B6E12C86-10B8-459E-A29D-E54199885EC6"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ICaoSQLControllerEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void OnChangeItem([In, MarshalAs(UnmanagedType.Interface)] CaoSQLItem pICSItem);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void OnChangeState([In] int lNewVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void OnTrigger([In] int lTriggerId);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void OnMessage([In, MarshalAs(UnmanagedType.Interface)] CaoSQLMessage pMsg);
    }

    /// <summary>
    /// Creatable coclass with no generated class interface, so its single method is reached only
    /// through the interfaces it lists, and the extern body hands each call to the COM object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), SuppressUnmanagedCodeSecurity, ComImport, Guid("BC7F2ADB-E49A-4F9E-9B57-822AF4CA3D32"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class RACEventSinkClass : IRACEventSink, RACEventSink
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void OnMessage([In, MarshalAs(UnmanagedType.IUnknown)] object pVal, [In, Optional, DefaultParameterValue(0)] int lOption);
    }

    [ComImport, Guid("1AA6DA40-2799-43B3-890D-99E21D898B97"), SuppressUnmanagedCodeSecurity, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IRACEventSink
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void OnMessage([In, MarshalAs(UnmanagedType.IUnknown)] object pVal, [In, Optional, DefaultParameterValue(0)] int lOption);
    }

    /// <summary>
    /// DefaultMember together with DispId 0 on Controller makes Controller the default dispatch
    /// member, so late-bound callers can index the engine directly.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, ComImport, DefaultMember("Controller"), Guid("82353932-2585-4F53-9412-5858D1B9DFE0"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ICaoSQLEngine : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard new-enum ID, and the custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator so foreach can walk the engine; the new keyword makes
        /// IEnumerable.GetEnumerator resolve to this COM call as well.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// vntIndex is marshaled as a VARIANT, so any boxed value passes through unchanged and the
        /// COM side decides how to read it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
        CaoSQLController Controller([In, MarshalAs(UnmanagedType.Struct)] object vntIndex);
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Start();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void Stop();
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void Snapshot();
        /// <summary>
        /// The result is a VARIANT converted to object, so its managed type depends on what the COM
        /// side stored and must be checked before casting.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        object Execute([In, MarshalAs(UnmanagedType.BStr)] string bstrCmdText);
    }

    /// <summary>
    /// Mirrors OnChangeItem with the same interface marshaling, and ComVisible(false) keeps it and
    /// the three delegates below out of any exported type library.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ICaoSQLControllerEvents_OnChangeItemEventHandler([In, MarshalAs(UnmanagedType.Interface)] CaoSQLItem pICSItem);

    [ComVisible(false)]
    public delegate void _ICaoSQLControllerEvents_OnChangeStateEventHandler([In] int lNewVal);

    [ComVisible(false)]
    public delegate void _ICaoSQLControllerEvents_OnMessageEventHandler([In, MarshalAs(UnmanagedType.Interface)] CaoSQLMessage pMsg);

    [ComVisible(false)]
    public delegate void _ICaoSQLControllerEvents_OnTriggerEventHandler([In] int lTriggerId);

    [ComImport, SuppressUnmanagedCodeSecurity, Guid("A49597A1-5DF3-4C09-9339-3FFF80A6B69F"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface ICaoSQLItem
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Snapshot();
        /// <summary>
        /// This set_ and get_ pair share DispId 0x10 and carry SpecialName, so together they form
        /// one indexed property keyed by vntName rather than two separate methods.
        /// </summary>
        [DispId(0x10), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        void set_SettingData([In, MarshalAs(UnmanagedType.Struct)] object vntName, [In, MarshalAs(UnmanagedType.Struct)] object pvntVal);
        [return: MarshalAs(UnmanagedType.Struct)]
        [SpecialName, DispId(0x10), MethodImpl(MethodImplOptions.InternalCall)]
        object get_SettingData([In, MarshalAs(UnmanagedType.Struct)] object vntName);
        /// <summary>
        /// lIndex2 and lIndex3 default to 0, so a one-index call such as get_Element(5) sends (5,
        /// 0, 0); in the setter the value comes last, after all indices.
        /// </summary>
        [DispId(0x0c), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        void set_Element([In] int lIndex1, [In, Optional, DefaultParameterValue(0)] int lIndex2, [In, Optional, DefaultParameterValue(0)] int lIndex3, [In, MarshalAs(UnmanagedType.Struct)] object pVal);
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x0c), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        object get_Element([In] int lIndex1, [In, Optional, DefaultParameterValue(0)] int lIndex2, [In, Optional, DefaultParameterValue(0)] int lIndex3);
    }

    /// <summary>
    /// Same shape as IRACEventSink: pVal travels as a raw IUnknown, and lOption is 0 when omitted.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("3E04C9E3-3BF6-470D-9BE0-7786A54A1D7B")]
    public interface ICoAPEventSink
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void OnMessage([In, MarshalAs(UnmanagedType.IUnknown)] object pVal, [In, Optional, DefaultParameterValue(0)] int lOption);
    }

    [SuppressUnmanagedCodeSecurity, ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("48697BDE-1C16-4629-B5E3-D8B8C4000FBF")]
    public interface ICaoSQLHistory
    {
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        object Execute([In, MarshalAs(UnmanagedType.BStr)] string bstrCmdText);
        /// <summary>
        /// Only get_ accessors exist here, at DispIds 5 and 4, so TableName and MaxRecord are
        /// read-only indexed properties keyed by lIndex.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        string get_TableName([In] int lIndex);
        [DispId(4), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        int get_MaxRecord([In] int lIndex);
    }
}
