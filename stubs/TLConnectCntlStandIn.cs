// Stand-in for the TLConnectCntl COM control, which no machine here has, and for the runtime's
// joining of its events to the library's event provider. It records each method call, hands its
// connection point to the provider through COM, and raises the events on the sinks advised.
namespace TLCONNECTLib.Stubs
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;

	public class TLConnectCntlStandIn : TLConnectCntl, IConnectionPointContainer, IConnectionPoint, IDisposable
	{
		public readonly List<string> Calls = new List<string>();

		private readonly _ITLConnectCntlEvents_Event m_Provider;

		private readonly SortedDictionary<int, _ITLConnectCntlEvents> m_Sinks = new SortedDictionary<int, _ITLConnectCntlEvents>();

		private int m_LastCookie;

		public TLConnectCntlStandIn()
		{
			ComEventInterfaceAttribute events = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_ITLConnectCntlEvents_Event), typeof(ComEventInterfaceAttribute));
			m_Provider = (_ITLConnectCntlEvents_Event)Activator.CreateInstance(events.EventProvider, this);
		}

		public void SetServerUrl(string newVal) { Calls.Add("SetServerUrl " + newVal); }

		public void Restart() { Calls.Add("Restart"); }

		public void AddTrustData(string newVal) { Calls.Add("AddTrustData " + newVal); }

		public void AddAnafimData(string newVal) { Calls.Add("AddAnafimData " + newVal); }

		public void AddClientData(string newVal) { Calls.Add("AddClientData " + newVal); }

		public void SetReaderPath(string newVal) { Calls.Add("SetReaderPath " + newVal); }

		public void StopReader() { Calls.Add("StopReader"); }

		public void SetEventMode(int lMode) { Calls.Add("SetEventMode " + lMode); }

		public event _ITLConnectCntlEvents_OnNewDataEventHandler OnNewData
		{
			add { m_Provider.OnNewData += value; }
			remove { m_Provider.OnNewData -= value; }
		}

		public event _ITLConnectCntlEvents_OnStatusEventHandler OnStatus
		{
			add { m_Provider.OnStatus += value; }
			remove { m_Provider.OnStatus -= value; }
		}

		public event _ITLConnectCntlEvents_OnSnapShotEventEventHandler OnSnapShotEvent
		{
			add { m_Provider.OnSnapShotEvent += value; }
			remove { m_Provider.OnSnapShotEvent -= value; }
		}

		public void RaiseNewData(int iQueryId, int lNrNum, object vData)
		{
			foreach (_ITLConnectCntlEvents sink in new List<_ITLConnectCntlEvents>(m_Sinks.Values)) sink.OnNewData(iQueryId, lNrNum, vData);
		}

		public void RaiseStatus(object vData)
		{
			foreach (_ITLConnectCntlEvents sink in new List<_ITLConnectCntlEvents>(m_Sinks.Values)) sink.OnStatus(vData);
		}

		public void RaiseSnapShotEvent(int iEventId)
		{
			foreach (_ITLConnectCntlEvents sink in new List<_ITLConnectCntlEvents>(m_Sinks.Values)) sink.OnSnapShotEvent(iEventId);
		}

		public void Dispose()
		{
			((IDisposable)m_Provider).Dispose();
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			if (riid != typeof(_ITLConnectCntlEvents).GUID)
			{
				throw new COMException("No connection point for " + riid, unchecked((int)0x80040200));
			}
			IntPtr unknown = Marshal.GetIUnknownForObject(this);
			ppCP = (IConnectionPoint)Marshal.GetTypedObjectForIUnknown(unknown, typeof(TLConnectCntlClass));
			Marshal.Release(unknown);
		}

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			pdwCookie = ++m_LastCookie;
			m_Sinks.Add(pdwCookie, (_ITLConnectCntlEvents)pUnkSink);
		}

		public void Unadvise(int dwCookie)
		{
			// An unknown cookie is silently ignored here, unlike the COM connection-point
			// contract, where Unadvise fails with CONNECT_E_NOCONNECTION.
			m_Sinks.Remove(dwCookie);
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }

		public void GetConnectionInterface(out Guid pIID) { throw new NotImplementedException(); }

		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotImplementedException(); }

		public void EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }
	}
}
