using System.Collections.Generic;
using TLCONNECTLib;
using TLCONNECTLib.Stubs;
using Xunit;

public class EventProviderTests : System.IDisposable
{
	private readonly List<string> got = new List<string>();

	private readonly TLConnectCntlStandIn ctl = new TLConnectCntlStandIn();

	public void Dispose()
	{
		ctl.Dispose();
	}

	/// <summary>
	/// For n = 7, this raises OnNewData(7, 8, "data7"), then OnStatus("status7"), then
	/// OnSnapShotEvent(7).
	/// </summary>
	private void RaiseAll(int n)
	{
		ctl.RaiseNewData(n, n + 1, "data" + n);
		ctl.RaiseStatus("status" + n);
		ctl.RaiseSnapShotEvent(n);
	}

	[Fact]
	public void EachHandlerGetsItsOwnEventOnceForEachAdd()
	{
		ctl.OnNewData += (iQueryId, lNrNum, vData) => got.Add("first " + iQueryId + " " + lNrNum + " " + vData);
		_ITLConnectCntlEvents_OnNewDataEventHandler twice = (iQueryId, lNrNum, vData) => got.Add("twice " + iQueryId + " " + lNrNum + " " + vData);
		ctl.OnNewData += twice;
		ctl.OnNewData += twice;
		ctl.OnStatus += vData => got.Add("status " + vData);
		ctl.OnSnapShotEvent += iEventId => got.Add("snapshot " + iEventId);

		RaiseAll(7);

		Assert.Equal(new[] { "first 7 8 data7", "twice 7 8 data7", "twice 7 8 data7", "status status7", "snapshot 7" }, got);
	}

	[Fact]
	public void RemovedHandlersGetNothingMoreAndALaterAddConnectsAnew()
	{
		_ITLConnectCntlEvents_OnNewDataEventHandler kept = (iQueryId, lNrNum, vData) => got.Add("kept " + iQueryId);
		_ITLConnectCntlEvents_OnNewDataEventHandler removed = (iQueryId, lNrNum, vData) => got.Add("removed " + iQueryId);
		_ITLConnectCntlEvents_OnStatusEventHandler status = vData => got.Add("status");
		_ITLConnectCntlEvents_OnSnapShotEventEventHandler snapshot = iEventId => got.Add("snapshot");
		// Removing handlers that were never added must be a no-op and must not throw.
		ctl.OnNewData -= kept;
		ctl.OnStatus -= status;
		ctl.OnSnapShotEvent -= snapshot;
		ctl.OnNewData += kept;
		ctl.OnNewData += removed;
		ctl.OnStatus += status;
		ctl.OnSnapShotEvent += snapshot;

		ctl.OnNewData -= removed;
		ctl.OnStatus -= status;
		ctl.OnSnapShotEvent -= snapshot;
		// A second remove of a handler that is already removed changes nothing.
		ctl.OnStatus -= status;
		RaiseAll(1);
		ctl.OnNewData -= kept;
		ctl.OnNewData -= kept;
		RaiseAll(2);
		// Adding after every handler is gone connects again, so only RaiseAll(3) reaches this
		// handler.
		ctl.OnNewData += removed;
		RaiseAll(3);

		Assert.Equal(new[] { "kept 1", "removed 3" }, got);
	}

	[Fact]
	public void DisposeUnadvisesEverySinkAndLeavesNothingToDoAfter()
	{
		ctl.OnNewData += (iQueryId, lNrNum, vData) => got.Add("data");
		_ITLConnectCntlEvents_OnStatusEventHandler status = vData => got.Add("status");
		ctl.OnStatus += status;
		ctl.OnSnapShotEvent += iEventId => got.Add("snapshot");

		ctl.Dispose();
		RaiseAll(1);
		// The first Dispose left nothing connected, so removing a handler and disposing again do
		// nothing.
		ctl.OnStatus -= status;
		ctl.Dispose();
		RaiseAll(2);

		Assert.Empty(got);
	}
}
