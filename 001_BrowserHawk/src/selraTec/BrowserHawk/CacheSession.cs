// The gate and the lock around every public entry of BrowserObj (missing from the first commit;
// written from its callers). The gate runs BrowserObj.Initialize once, and again after a failure;
// the lock is one re-entrant lock for the process. The other names are forwards.
using System.Threading;

namespace selraTec.BrowserHawk
{
	internal static class CacheSession
	{
		private static readonly object gate = new object();
		internal static bool Initialized;
		private static bool running;

		internal static void c()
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

		internal static void Touch() { c(); }
		internal static void Start() { c(); }
		internal static void Refresh() { c(); }
	}

	internal static class RuntimeSetup
	{
		internal static void Initialize() { CacheSession.c(); }
	}

	internal static class CacheLock
	{
		private static readonly object sync = new object();

		internal static void d()
		{
			Monitor.Enter(sync);
		}

		// an entry whose gate failed never took the lock: its finally has nothing to release
		internal static void c()
		{
			if (Monitor.IsEntered(sync))
				Monitor.Exit(sync);
		}

		internal static void Enter() { d(); }
		internal static void Acquire() { d(); }
		internal static void Exit() { c(); }
		internal static void Release() { c(); }
	}

	internal static class ReportLock
	{
		internal static void Enter() { CacheLock.d(); }
		internal static void Exit() { CacheLock.c(); }
	}
}
