/*
 * Connects .NET handlers of the control's three events to its COM connection point. Each explicit
 * interface event forwards its add and remove to the provider's matching add_ or remove_ method.
 * Finalize tears down all connections at once. While holding the provider's own monitor, it
 * unadvises each sink helper by its cookie and then releases the connection point.
 */
namespace TLCONNECTLib
{
	using System;
	using System.Runtime.InteropServices;

	internal sealed partial class _ITLConnectCntlEvents_EventProvider
	{
		event _ITLConnectCntlEvents_OnNewDataEventHandler _ITLConnectCntlEvents_Event.OnNewData
		{
			add { add_OnNewData(value); }
			remove { remove_OnNewData(value); }
		}

		event _ITLConnectCntlEvents_OnStatusEventHandler _ITLConnectCntlEvents_Event.OnStatus
		{
			add { add_OnStatus(value); }
			remove { remove_OnStatus(value); }
		}

		event _ITLConnectCntlEvents_OnSnapShotEventEventHandler _ITLConnectCntlEvents_Event.OnSnapShotEvent
		{
			add { add_OnSnapShotEvent(value); }
			remove { remove_OnSnapShotEvent(value); }
		}

		/// <summary>
		/// Unadvises every sink still in the list and releases the connection point, as the last
		/// remove does; a later add connects anew.
		/// </summary>
#pragma warning disable 0465 // Dispose calls this method by name.
		public void Finalize()
#pragma warning restore 0465
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint != null)
				{
					int cnt = m_aEventSinkHelpers.Count;
					for (int i = 0; i < cnt; i++)
					{
						_ITLConnectCntlEvents_SinkHelper sinkHelper = ((_ITLConnectCntlEvents_SinkHelper)(m_aEventSinkHelpers[i]));
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
					// Nulling both fields makes a second call find no connection point and do
					// nothing, which lets Dispose run twice.
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			catch (System.Exception)
			{
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}
	}
}
