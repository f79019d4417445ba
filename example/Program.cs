// Drives the control through the interop library and prints what its events bring.
using System;
using TLCONNECTLib;
using TLCONNECTLib.Stubs;

/// <summary>
/// Needs at least a URL and a reader path. Items are optional, so with only two arguments no item
/// is added and only status and snapshot lines print.
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		if (args.Length < 2)
		{
			Console.Error.WriteLine("usage: Example.exe URL READER_PATH ITEM...");
			return 1;
		}
		// On Windows this is `new TLConnectCntl()`, which COM creates.
		TLConnectCntlStandIn standIn = new TLConnectCntlStandIn();
		TLConnectCntl ctl = standIn;
		// The handler is kept in a variable so that the same delegate can be removed further down.
		_ITLConnectCntlEvents_OnNewDataEventHandler onNewData = (iQueryId, lNrNum, vData) => Console.WriteLine("OnNewData " + iQueryId + " " + lNrNum + " " + vData);
		ctl.OnNewData += onNewData;
		ctl.OnStatus += vData => Console.WriteLine("OnStatus " + vData);
		ctl.OnSnapShotEvent += iEventId => Console.WriteLine("OnSnapShotEvent " + iEventId);

		ctl.SetServerUrl(args[0]);
		ctl.SetReaderPath(args[1]);
		ctl.SetEventMode(1);
		for (int i = 2; i < args.Length; i++)
		{
			ctl.AddTrustData(args[i]);
			ctl.AddAnafimData(args[i]);
			ctl.AddClientData(args[i]);
		}
		ctl.Restart();

		standIn.RaiseStatus(args[0]);
		for (int i = 2; i < args.Length; i++)
		{
			// Items are numbered from 1. With the arguments URL PATH a b, this raises (1, 1, a)
			// and then (1, 2, b).
			standIn.RaiseNewData(1, i - 1, args[i]);
		}
		standIn.RaiseSnapShotEvent(1);
		ctl.OnNewData -= onNewData;
		// OnNewData has no handler left at this point, so this raise prints nothing.
		standIn.RaiseNewData(1, args.Length - 1, "after remove");

		ctl.StopReader();
		standIn.Dispose();
		Console.WriteLine("calls: " + string.Join(", ", standIn.Calls));
		return 0;
	}
}
