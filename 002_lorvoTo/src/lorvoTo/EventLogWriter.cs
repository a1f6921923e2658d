/*
 * Writes service messages to the Windows event log. The static constructor runs before any member
 * is used. When IsDotNetRegistered returns false, it registers a message file for the source and
 * creates the log. The write methods discard every exception, so a failed or skipped setup never
 * reaches the caller.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace lorvoTo
{
    class EventLogWriter
    {
        private static EventLog eventLog;

        static EventLogWriter()
        {
            int key = 10;
            // A true result returns before the log is created, so eventLog stays null and each
            // later write fails inside its catch, writing nothing.
            if (IsDotNetRegistered())
            {
                return;
            }
            string source = ProjectInstaller.DecodeText("", key);
            RegisterMessageFile(source);
            eventLog = new EventLog();
            eventLog.Source = source;
        }

        internal static bool IsDotNetRegistered()
        {
            string name = ProjectInstaller.DecodeText("", 10);
            Microsoft.Win32.RegistryKey registryKey = null;
            try
            {
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(name);
                if (registryKey != null)
                {
                    // A missing value or one that is not an int throws here, and the catch below
                    // turns that into false.
                    int num = (int)registryKey.GetValue(ProjectInstaller.DecodeText("", 10));
                    if (num != 0)
                    {
                        return true;
                    }
                }
            }
            catch
            {
                // Any registry error reads as not registered.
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
            return false;
        }

        internal static void WriteInfo(string message)
        {
            // Interactive runs write nothing here.
            if (Program.IsInteractive)
            {
                return;
            }
            try
            {
                eventLog.WriteEntry(message);
            }
            catch
            {
            }
        }

        internal static void WriteError(string message)
        {
            if (Program.IsInteractive)
            {
                return;
            }
            try
            {
                eventLog.WriteEntry(message, EventLogEntryType.Error);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unlike WriteError, this writes even when Program.IsInteractive is set.
        /// </summary>
        internal static void TryWriteError(string message)
        {
            try
            {
                eventLog.WriteEntry(message, EventLogEntryType.Error);
            }
            catch
            {
            }
        }

        private static void RegisterMessageFile(string source)
        {
            int key = 12;
            string runtimeDirectory = RuntimeEnvironment.GetRuntimeDirectory();
            Microsoft.Win32.RegistryKey registryKey = null;
            try
            {
                // Opened writable, because SetValue below needs it; when the key is missing,
                // nothing is registered.
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(ProjectInstaller.DecodeText("", key) + source, true);
                if (registryKey == null)
                {
                    return;
                }
                // The suffix is appended only when the directory does not already end with it, so
                // the stored value carries it exactly once.
                if (!runtimeDirectory.EndsWith(ProjectInstaller.DecodeText("", key)))
                {
                    runtimeDirectory += ProjectInstaller.DecodeText("", key);
                }
                registryKey.SetValue(ProjectInstaller.DecodeText("", key), runtimeDirectory + ProjectInstaller.DecodeText("", key));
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
}
