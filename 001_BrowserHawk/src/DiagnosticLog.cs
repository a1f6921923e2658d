/*
 * Writes diagnostic messages to the Windows event log and, if a file can be opened, to an appended
 * text file with a date and time prefix. The static constructor checks a registry flag; only when
 * IsRegistered returns false does it register an event source, create the EventLog and open the
 * file writer. LogInfo and LogError use the EventLog, WriteTimestampedLine uses the writer, and
 * all three ignore write errors.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using selraTec.BrowserHawk;

internal class DiagnosticLog
{
    private static EventLog eventLog;
    private static StreamWriter logWriter;

    static DiagnosticLog()
    {
        // When the flag is set, neither eventLog nor logWriter is assigned, so both stay null for
        // the life of the process.
        if (IsRegistered() == true)
        {
            return;
        }

        string text = RuleEngineResult.f("", 3);
        RegisterEventSource(text);

        eventLog = new EventLog();
        eventLog.Source = text;

        // If the file cannot be opened, logWriter stays null, and WriteTimestampedLine checks for
        // that before writing.
        try
        {
            logWriter = new StreamWriter(RuleEngineResult.f("", 3), true);
        }
        catch (Exception)
        {
        }
    }

    internal static bool IsRegistered()
    {
        string name = RuleEngineResult.f("", 1);
        RegistryKey registryKey = null;
        try
        {
            registryKey = Registry.LocalMachine.OpenSubKey(name);

            if (registryKey == null)
            {
                return false;
            }

            // The value is cast to int, so a missing or non-integer value throws and the catch
            // reports false.
            if ((int)registryKey.GetValue(RuleEngineResult.f("", 1)) == 0)
            {
                return false;
            }

            return true;
        }
        catch
        {
            return false;
        }
        finally
        {
            if (registryKey != null)
            {
                try
                {
                    registryKey.Close();
                }
                catch
                {
                }
            }
        }
    }

    internal static void LogInfo(string message)
    {
        try
        {
            eventLog.WriteEntry(message);
        }
        catch
        {
        }
    }

    internal static void LogError(string errorMessage)
    {
        try
        {
            eventLog.WriteEntry(errorMessage, EventLogEntryType.Error);
        }
        catch
        {
        }
    }

    internal static void WriteTimestampedLine(string message)
    {
        if (logWriter == null)
        {
            return;
        }

        // The prefix is the short date and the long time, each followed by the same separator.
        string text = DateTime.Now.ToShortDateString() + RuleEngineResult.f("", 2) + DateTime.Now.ToLongTimeString() + RuleEngineResult.f("", 2);
        logWriter.Write(text);
        logWriter.WriteLine(message);
        // Flushing after each line writes it out at once instead of leaving it in the writer's
        // buffer.
        logWriter.Flush();
    }

    private static void RegisterEventSource(string text)
    {
        string runtimeDirectory = RuntimeEnvironment.GetRuntimeDirectory();
        RegistryKey registryKey = null;
        try
        {
            registryKey = Registry.LocalMachine.OpenSubKey(RuleEngineResult.f("", 19) + text, true);

            // The key is opened for writing but is never created here, so if it is missing,
            // registration is skipped without an error.
            if (registryKey == null)
            {
                return;
            }

            registryKey.SetValue(RuleEngineResult.f("", 19), PathHelper.NormalizeFolder(runtimeDirectory) + RuleEngineResult.f("", 19));
        }
        catch
        {
        }
        finally
        {
            if (registryKey != null)
            {
                try
                {
                    registryKey.Close();
                }
                catch
                {
                }
            }
        }
    }
}
