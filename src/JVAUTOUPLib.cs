/*
 * Declares COM interop types for a dispatch-based control: an event interface with no methods, a
 * hidden .NET event view backed by a provider that manages connection-point sinks, a dispatch
 * interface exposing one method at DispId 1, and a creatable coclass implementing them. The
 * provider keeps the container it is given, looks up the event connection point by interface GUID,
 * and on teardown unadvises each stored sink cookie before releasing that connection point.
 */
namespace JVAUTOUPLib {
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;


    [TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("ECF4DA64-A2DA-48C7-A6C1-09665011476C")]
    [ComImport]
    public interface _DJvautoupEvents {
    }

    [ComEventInterface(typeof(_DJvautoupEvents), typeof(_DJvautoupEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _DJvautoupEvents_Event {
    }

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DJvautoupEvents_SinkHelper : _DJvautoupEvents {
        /// <summary>
        /// The finalizer passes this value to IConnectionPoint.Unadvise for each helper in the
        /// provider's list.
        /// </summary>
        public int m_dwCookie;

        internal _DJvautoupEvents_SinkHelper() {
            this.m_dwCookie = 0;
        }
    }

    internal sealed partial class _DJvautoupEvents_EventProvider : _DJvautoupEvents_Event, IDisposable {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        private void Init() {
            Guid guid = typeof(_DJvautoupEvents).GUID;
            // m_ConnectionPoint stays null until this lookup runs, and the finalizer skips all
            // cleanup while it is null.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the object does not implement
        /// IConnectionPointContainer.
        /// </summary>
        public _DJvautoupEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = (IConnectionPointContainer) container;
        }

        public void Dispose() {
            // Runs the finalizer body immediately through reflection so cleanup happens now, then
            // SuppressFinalize stops the garbage collector from running it a second time.
            this.GetType().GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }

        ~_DJvautoupEvents_EventProvider() {
            if (this.m_ConnectionPoint != null) {
                // Sinks are unadvised before the list is cleared and the connection point is
                // released, so no registration outlives the reference used to remove it.
                foreach (_DJvautoupEvents_SinkHelper helper in this.m_aEventSinkHelpers) {
                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                }
                this.m_aEventSinkHelpers.Clear();
                Marshal.ReleaseComObject(this.m_ConnectionPoint);
            }
        }
    }

    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("34605AB1-05B8-4FD1-BFD3-9B6688549C9A")]
    [ComImport]
    public interface _DJvautoup {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        short jvautoup(int mode, [MarshalAs(UnmanagedType.BStr)] string url, int size, [MarshalAs(UnmanagedType.BStr)] string servicekey);
    }

    /// <summary>
    /// CoClass lets C# code write new jvautoup() to create jvautoupClass, and the shared GUID makes
    /// this the same dispatch interface as _DJvautoup.
    /// </summary>
    [Guid("34605AB1-05B8-4FD1-BFD3-9B6688549C9A"), ComImport, CoClass(typeof(jvautoupClass))]
    public interface jvautoup : _DJvautoup, _DJvautoupEvents_Event {
    }

    /// <summary>
    /// The source-interface string is a null-terminated list naming _DJvautoupEvents as the class's
    /// event source.
    /// </summary>
    [Guid("F6E593D4-5D54-4B70-A5A5-CDE7BF05AD83"), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("JVAUTOUPLib._DJvautoupEvents\0\0")]
    public class jvautoupClass : _DJvautoup, jvautoup, _DJvautoupEvents_Event {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern short jvautoup(int mode, [MarshalAs(UnmanagedType.BStr)] string url, int size, [MarshalAs(UnmanagedType.BStr)] string servicekey);
    }
}
