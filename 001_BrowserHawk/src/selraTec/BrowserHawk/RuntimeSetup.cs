// The gate and the lock around every public entry of BrowserObj. The gate runs BrowserObj.Initialize
// once, and again after a failure; the lock is one re-entrant lock for the process.
using System.Threading;

namespace selraTec.BrowserHawk
{
	internal static class RuntimeSetup
	{
		private static readonly object gate = new object();
		internal static bool Initialized;
		private static bool running;

		internal static void Initialize()
		{
			lock (gate)
			{
				if (Initialized || running)
					return;
				running = true;
				try
				{
					BrowserObj.Initialize();
					Initialized = true;
				}
				finally
				{
					running = false;
				}
			}
		}
	}

	internal static class CacheLock
	{
		private static readonly object sync = new object();

		internal static void Enter()
		{
			Monitor.Enter(sync);
		}

		// an entry whose gate failed never took the lock: its finally has nothing to release
		internal static void Exit()
		{
			if (Monitor.IsEntered(sync))
				Monitor.Exit(sync);
		}
	}
}
