/*
 * Wraps a COM control for .NET: programs create it through the TLConnectCntl interface, call its
 * methods by dispatch id, and receive its three callbacks as ordinary .NET events. Subscribing to
 * an event goes through the event provider, which on first use asks the control's connection point
 * container for one connection point. It then advises a fresh sink helper for each handler. The
 * control calls a sink's methods by dispatch id, and the sink forwards the call to the one
 * delegate stored in it. Removing the last handler releases the connection point, so the next
 * subscription starts over.
 */
namespace TLCONNECTLib
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Sink object handed to the control's connection point; each add method sets only one of its
	/// three delegates, so one sink serves exactly one subscription.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	public sealed class _ITLConnectCntlEvents_SinkHelper : _ITLConnectCntlEvents
	{
		
		/// <summary>
		/// Set by add_OnNewData after Advise and compared with Equals in remove_OnNewData to find
		/// this sink.
		/// </summary>
		public _ITLConnectCntlEvents_OnNewDataEventHandler m_OnNewDataDelegate;

		public _ITLConnectCntlEvents_OnStatusEventHandler m_OnStatusDelegate;

		public _ITLConnectCntlEvents_OnSnapShotEventEventHandler m_OnSnapShotEventDelegate;

		/// <summary>
		/// Zero until Advise writes the cookie it returns; Unadvise needs that value to detach this
		/// sink.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// The control calls every advised sink, so sinks made for other events have a null
		/// delegate here and ignore the call.
		/// </summary>
		public void OnNewData(int iQueryId, int lNrNum, object vData)
		{
			if (m_OnNewDataDelegate != null)
			{
				m_OnNewDataDelegate(iQueryId, lNrNum, vData);
				return;
			}
		}


		/// <summary>
		/// Same forwarding as OnNewData for status callbacks; vData is whatever the control's
		/// VARIANT marshals to.
		/// </summary>
		public void OnStatus(object vData)
		{
			if (m_OnStatusDelegate != null)
			{
				m_OnStatusDelegate(vData);
				return;
			}
		}


		/// <summary>
		/// Same forwarding as OnNewData for snapshot callbacks, passing the event id unchanged.
		/// </summary>
		public void OnSnapShotEvent(int iEventId)
		{
			if (m_OnSnapShotEventDelegate != null)
			{
				m_OnSnapShotEventDelegate(iEventId);
				return;
			}
		}



		/// <summary>
		/// Internal, so only code in this assembly, such as the provider, creates sinks; the cookie
		/// stays zero until Advise fills it.
		/// </summary>
		internal _ITLConnectCntlEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnNewDataDelegate = null;
			m_OnStatusDelegate = null;
			m_OnSnapShotEventDelegate = null;
		}
	}

	internal sealed partial class _ITLConnectCntlEvents_EventProvider : _ITLConnectCntlEvents_Event, System.IDisposable
	{
		
		/// <summary>
		/// Set once by the constructor; Init looks up the connection point through it whenever
		/// m_ConnectionPoint is null.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Null before the first add and again after the last remove; holds every advised sink so a
		/// remove can find the one carrying a given delegate, along with its cookie.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Null means not connected; every add tests it to decide whether Init must run first.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Called only from the add methods while they hold the lock; creating an empty list here
		/// is right because the list is null whenever the connection point is.
		/// </summary>
		private void Init()
		{
			// The GUID built from these bytes names the outgoing interface whose connection point
			// is requested.
			Guid tmpGuid = new System.Guid(new byte[]
			{
				0x2a, 0xc3, 0xc3, 0xf2, 0xe2,
				0xad, 0x9c, 0x4f, 0xaf, 0xff,
				0xd7, 0x4f, 0xf0, 0x59, 0xde, 0xc3
			});
			// A failing HRESULT surfaces here as an exception before the sink list is created, and
			// the caller's finally still releases the lock.
			m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out m_ConnectionPoint);
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}


		public void add_OnNewData(_ITLConnectCntlEvents_OnNewDataEventHandler h)
		{
			// Locks on the provider itself, so adds and removes for all three events run one at a
			// time.
			System.Threading.Monitor.Enter(this);
			try
			{
				// Connects lazily: nothing is requested from the control until someone subscribes.
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ITLConnectCntlEvents_SinkHelper sinkHelper = new _ITLConnectCntlEvents_SinkHelper();
				// Each subscribed delegate gets its own sink and its own Advise cookie, so the
				// control calls every sink once per event and two subscriptions of one handler
				// receive each event twice.
				// The cookie must be kept on the sink, because Unadvise in the matching remove
				// needs exactly this value to detach it.
				m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				// Set after Advise; a callback arriving in between finds a null delegate and does
				// nothing.
				sinkHelper.m_OnNewDataDelegate = h;
				// Skipped if Advise throws, so the list holds only sinks that were actually
				// advised.
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		public void remove_OnNewData(_ITLConnectCntlEvents_OnNewDataEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					// cnt is the count before removal; the loop breaks right after RemoveAt, so
					// the stale bound never indexes past the end.
					int cnt = m_aEventSinkHelpers.Count;
					for (int i = 0; i < cnt; i++)
					{
						_ITLConnectCntlEvents_SinkHelper sinkHelper = ((_ITLConnectCntlEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						// Delegate.Equals compares target and method. A handler that was never
						// added matches nothing, and the call returns quietly. With duplicates,
						// only the first matching sink goes per call.
						if ((sinkHelper.m_OnNewDataDelegate != null && sinkHelper.m_OnNewDataDelegate.Equals(h)))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							// The cookie saved at Advise time identifies exactly this sink to the
							// connection point.
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							// True only when this was the last sink of any kind. For example, with
							// one OnStatus and one OnNewData subscriber, removing the OnNewData
							// one sees cnt 2, so the connection stays open for the status sink.
							if (cnt <= 1)
							{
								// Releasing the connection point and nulling both fields returns
								// the provider to its starting state, so the next add runs Init
								// again.
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Same steps as add_OnNewData, but the sink carries the status delegate; sinks for all
		/// three events share one list and one connection point.
		/// </summary>
		public void add_OnStatus(_ITLConnectCntlEvents_OnStatusEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ITLConnectCntlEvents_SinkHelper sinkHelper = new _ITLConnectCntlEvents_SinkHelper();
				m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_OnStatusDelegate = h;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Same search and teardown as remove_OnNewData, matching only on the status delegate.
		/// </summary>
		public void remove_OnStatus(_ITLConnectCntlEvents_OnStatusEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int cnt = m_aEventSinkHelpers.Count;
					for (int i = 0; i < cnt; i++)
					{
						_ITLConnectCntlEvents_SinkHelper sinkHelper = ((_ITLConnectCntlEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						if ((sinkHelper.m_OnStatusDelegate != null && sinkHelper.m_OnStatusDelegate.Equals(h)))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (cnt <= 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Same steps as add_OnNewData, storing the snapshot delegate in the new sink.
		/// </summary>
		public void add_OnSnapShotEvent(_ITLConnectCntlEvents_OnSnapShotEventEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_ITLConnectCntlEvents_SinkHelper sinkHelper = new _ITLConnectCntlEvents_SinkHelper();
				m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_OnSnapShotEventDelegate = h;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}


		/// <summary>
		/// Same search and teardown as remove_OnNewData, matching only on the snapshot delegate.
		/// </summary>
		public void remove_OnSnapShotEvent(_ITLConnectCntlEvents_OnSnapShotEventEventHandler h)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int cnt = m_aEventSinkHelpers.Count;
					for (int i = 0; i < cnt; i++)
					{
						_ITLConnectCntlEvents_SinkHelper sinkHelper = ((_ITLConnectCntlEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						if ((sinkHelper.m_OnSnapShotEventDelegate != null && sinkHelper.m_OnSnapShotEventDelegate.Equals(h)))
						{
							m_aEventSinkHelpers.RemoveAt(i);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (cnt <= 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}



		/// <summary>
		/// The cast throws InvalidCastException when the object is not a connection point
		/// container; no connection point is requested here.
		/// </summary>
		public _ITLConnectCntlEvents_EventProvider(object container)
		{
			m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
		}

		/// <summary>
		/// Runs the class's Finalize, then suppresses finalization so the runtime does not run it a
		/// second time.
		/// </summary>
		public void Dispose()
		{
			Finalize();
			System.GC.SuppressFinalize(this);
		}

	}
}



namespace TLCONNECTLib
{
	using System;
	using System.Runtime.InteropServices;
	/// <summary>
	/// Dual interface of the control: calls may go through its vtable or through IDispatch with the
	/// listed dispatch ids.
	/// </summary>
	[Guid("8B391CEC-2B14-4853-B856-71763114904C"), TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual), ComImport]
	public interface ITLConnectCntl
	{

		/// <summary>
		/// InternalCall marks a method with no managed body; the runtime sends the call to the COM
		/// object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(1)]
		void SetServerUrl([System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(3)]
		void Restart();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(4)]
		void AddTrustData([System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(5)]
		void AddAnafimData([System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(6)]
		void AddClientData([System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(7)]
		void SetReaderPath([System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(8)]
		void StopReader();

		/// <summary>
		/// lMode is passed to the control as a plain int.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(9)]
		void SetEventMode([System.Runtime.InteropServices.In] int lMode);
	}
}

namespace TLCONNECTLib
{
	using System;
	using System.Runtime.InteropServices;
	/// <summary>
	/// FCanCreate lets the runtime instantiate the control. The source interface list ends in two
	/// nulls and names the event interface, so the runtime routes this class's events to the
	/// provider.
	/// </summary>
	[Guid("3EB95010-A6F8-458F-B4B3-0B2610E312CF"), ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None), ComSourceInterfaces("TLCONNECTLib._ITLConnectCntlEvents\0\0"), TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate), ComImport]
	public class TLConnectCntlClass : ITLConnectCntl, TLConnectCntl, _ITLConnectCntlEvents_Event
	{
		/// <summary>
		/// extern members have no body; the runtime forwards each call to the COM object under the
		/// same dispatch id.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(1)]
		public virtual extern void SetServerUrl([System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern void Restart();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void AddTrustData([System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern void AddAnafimData([System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern void AddClientData([System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern void SetReaderPath([System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string newVal);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(8)]
		public virtual extern void StopReader();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(9)]
		public virtual extern void SetEventMode([System.Runtime.InteropServices.In] int lMode);

		/// <summary>
		/// Adding or removing a handler here reaches the provider's add_OnNewData or
		/// remove_OnNewData.
		/// </summary>
		public virtual extern event _ITLConnectCntlEvents_OnNewDataEventHandler OnNewData;

		public virtual extern event _ITLConnectCntlEvents_OnStatusEventHandler OnStatus;

		public virtual extern event _ITLConnectCntlEvents_OnSnapShotEventEventHandler OnSnapShotEvent;
	}
}

namespace TLCONNECTLib
{
	using System;
	using System.Runtime.InteropServices;
	/// <summary>
	/// The type that programs create: its CoClass makes `new TLConnectCntl()` create a TLConnectCntlClass.
	/// </summary>
	[Guid("8B391CEC-2B14-4853-B856-71763114904C"), CoClass(typeof(TLConnectCntlClass)), ComImport]
	public interface TLConnectCntl : ITLConnectCntl, _ITLConnectCntlEvents_Event
	{
	}
}

namespace TLCONNECTLib
{
	using System;
	using System.Runtime.InteropServices;
	/// <summary>
	/// Pure dispatch interface: the control calls sink methods only by these dispatch ids, so each
	/// id must match what the control sends.
	/// </summary>
	[Guid("F2C3C32A-ADE2-4F9C-AFFF-D74FF059DEC3"), TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable), InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch), ComImport]
	public interface _ITLConnectCntlEvents
	{
		/// <summary>
		/// Struct marshaling turns the incoming VARIANT into an object whose runtime type follows
		/// the variant's type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(1)]
		void OnNewData([System.Runtime.InteropServices.In] int iQueryId, [System.Runtime.InteropServices.In] int lNrNum, [System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vData);
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(2)]
		void OnStatus([System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object vData);
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[DispId(3)]
		void OnSnapShotEvent([System.Runtime.InteropServices.In] int iEventId);
	}
}



namespace TLCONNECTLib
{
	using System;
	using System.Runtime.InteropServices;
	/// <summary>
	/// The .NET events of _ITLConnectCntlEvents; the runtime joins them to the control through the event provider.
	/// </summary>
	[ComEventInterface(typeof(_ITLConnectCntlEvents), typeof(_ITLConnectCntlEvents_EventProvider)), ComVisible(false)]
	public interface _ITLConnectCntlEvents_Event
	{
		/// <summary>
		/// Each event's add and remove accessors map to the provider's add_ and remove_ methods of
		/// the same name.
		/// </summary>
		event _ITLConnectCntlEvents_OnNewDataEventHandler OnNewData;

		event _ITLConnectCntlEvents_OnStatusEventHandler OnStatus;

		event _ITLConnectCntlEvents_OnSnapShotEventEventHandler OnSnapShotEvent;
	}
}

namespace TLCONNECTLib
{
	using System;
	using System.Runtime.InteropServices;
	/// <summary>
	/// Hidden from COM; the parameters mirror OnNewData so the sink can forward its arguments
	/// unchanged.
	/// </summary>
	[ComVisible(false)]
	public delegate void _ITLConnectCntlEvents_OnNewDataEventHandler([System.Runtime.InteropServices.In] int iQueryId, [System.Runtime.InteropServices.In] int lNrNum, [System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]object vData);
}

namespace TLCONNECTLib
{
	using System;
	using System.Runtime.InteropServices;
	/// <summary>
	/// Hidden from COM; carries the snapshot event id exactly as the sink receives it.
	/// </summary>
	[ComVisible(false)]
	public delegate void _ITLConnectCntlEvents_OnSnapShotEventEventHandler([System.Runtime.InteropServices.In] int iEventId);
}

namespace TLCONNECTLib
{
	using System;
	using System.Runtime.InteropServices;
	/// <summary>
	/// Hidden from COM; vData arrives with the same VARIANT marshaling as in the sink's OnStatus.
	/// </summary>
	[ComVisible(false)]
	public delegate void _ITLConnectCntlEvents_OnStatusEventHandler([System.Runtime.InteropServices.In, MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]object vData);
}
