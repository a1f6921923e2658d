/*
 * Caches RuleEngine instances in two lock-protected tables: one keyed by an encoded config string,
 * the other keyed by file path and holding CachedRuleEngine wrappers that reload when their file
 * changes. Each lookup holds its table's lock while the engine is built, so concurrent callers for
 * the same key share one engine. Load failures are rethrown as BrowserHawkException with the
 * original message and stack trace.
 */
using selraTec.BrowserHawk;
using System;
using System.Collections;

internal class RuleEngineCache
{
    private const int MaxEntries = 1000;
    private Hashtable engines;
    private Hashtable timedEngines;
    public RuleEngineCache()
    {
        engines = new Hashtable();
        timedEngines = new Hashtable();
    }
    public RuleEngine GetEngine(string config)
    {
        Hashtable obj = engines;
        bool lockTaken = false;
        try
        {
            System.Threading.Monitor.Enter(obj, ref lockTaken);
            object objA = engines[config];
            if (objA != null)
            {
                return (RuleEngine)objA;
            }
            try
            {
                RuleEngine ruleEngine = new RuleEngine(ServerConfigLoader.LoadFromEncodedString(config));
                engines[config] = ruleEngine;
                // Past 1000 entries the whole table is emptied rather than trimmed, including the
                // engine just added; that engine is still returned and is rebuilt on the next
                // request for its key.
                if (engines.Count > MaxEntries)
                {
                    engines.Clear();
                }
                return ruleEngine;
            }
            catch (Exception exception)
            {
                string text = "";
                if (config.Length < 100)
                {
                    text = RuleEngineResult.f("", 15);
                }
                throw new BrowserHawkException(exception.Message + RuleEngineResult.f("", 15) + exception.StackTrace + text);
            }
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(obj);
            }
        }
    }
    public RuleEngine GetTimedEngine(string path)
    {
        Hashtable obj = timedEngines;
        bool lockTaken = false;
        try
        {
            System.Threading.Monitor.Enter(obj, ref lockTaken);
            try
            {
                object cached = timedEngines[path];
                if (cached != null)
                {
                    CachedRuleEngine existing = (CachedRuleEngine)cached;
                    // Refresh runs while the table lock is held, so at most one caller at a time
                    // rechecks or reloads a file. A change to the file shows up within the
                    // wrapper's two-second polling interval.
                    existing.Refresh();
                    return existing.Engine;
                }
                CachedRuleEngine cachedEngine = new CachedRuleEngine(path);
                timedEngines[path] = cachedEngine;
                if (timedEngines.Count > MaxEntries)
                {
                    timedEngines.Clear();
                }
                return cachedEngine.Engine;
            }
            catch (Exception exception)
            {
                throw new BrowserHawkException(exception.Message + RuleEngineResult.f("", 17) + exception.StackTrace);
            }
        }
        finally
        {
            if (lockTaken)
            {
                System.Threading.Monitor.Exit(obj);
            }
        }
    }
}
