/*
 * Keeps a RuleEngine built from a config file and rebuilds it when the file's last-write time
 * changes. The constructor loads the engine and records the timestamp, and Refresh checks the file
 * at most once every two seconds; callers read Engine after calling Refresh.
 */
using selraTec.BrowserHawk;
using System;
using System.IO;

internal class CachedRuleEngine
{
    internal RuleEngine Engine;
    private string path;
    private DateTime lastWriteTime;
    private DateTime lastCheckTime;
    private TimeSpan checkInterval;
    public CachedRuleEngine(string filePath)
    {
        checkInterval = TimeSpan.FromMilliseconds(2000.0);
        path = PathHelper.d(filePath);
        Engine = new RuleEngine(ServerConfigLoader.LoadFromPath(path));
        lastWriteTime = GetFileTimestamp(path);
        lastCheckTime = DateTime.Now;
    }
    public void Refresh()
    {
        DateTime now = DateTime.Now;
        if (now - lastCheckTime < checkInterval)
        {
            return;
        }
        lastCheckTime = now;
        DateTime dateTime = GetFileTimestamp(path);
        // DateTime.MaxValue means GetFileTimestamp caught an IOException, so the current engine is
        // kept and the file is checked again after the next interval.
        if (dateTime != lastWriteTime && dateTime < DateTime.MaxValue)
        {
            lastWriteTime = dateTime;
            Engine = new RuleEngine(ServerConfigLoader.LoadFromPath(path));
        }
    }
    internal DateTime GetFileTimestamp(string filePath)
    {
        try
        {
            return File.GetLastWriteTime(filePath);
        }
        catch (IOException)
        {
            return DateTime.MaxValue;
        }
    }
}
