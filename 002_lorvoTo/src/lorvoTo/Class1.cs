using System;
using System.Management;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using System.Net;
using System.Net.Mail;
namespace lorvoTo
{
    class EventLogWriter
    {
        private static EventLog ee;

        static EventLogWriter()
        {
            int key = 10;
            if (IsDotNetRegistered())
            {
                return;
            }
            string source = lorvoTo.ProjectInstaller.DecodeText("", key);
            RegisterMessageFile(source);
            ee = new EventLog();
            ee.Source = source;
        }

        internal static bool IsDotNetRegistered()
        {
            bool result = default(bool);
            string name = lorvoTo.ProjectInstaller.DecodeText("", 10);
            Microsoft.Win32.RegistryKey registryKey = null;
            try
            {
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(name);
                if (registryKey != null)
                {
                    int num = (int)registryKey.GetValue(lorvoTo.ProjectInstaller.DecodeText("", 10));
                    if (num != 0)
                    {
                        result = true;
                        return result;
                    }
                }
            }
            catch
            {
                result = false;
                return result;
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
            if (Program.IsInteractive)
            {
                return;
            }
            try
            {
                ee.WriteEntry(message);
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
                ee.WriteEntry(message, EventLogEntryType.Error);
            }
            catch
            {
            }
        }

        internal static void TryWriteError(string message)
        {
            try
            {
                ee.WriteEntry(message, EventLogEntryType.Error);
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
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(lorvoTo.ProjectInstaller.DecodeText("", key) + source, true);
                if (registryKey == null)
                {
                    return;
                }
                if (!runtimeDirectory.EndsWith(lorvoTo.ProjectInstaller.DecodeText("", key)))
                {
                    runtimeDirectory += lorvoTo.ProjectInstaller.DecodeText("", key);
                }
                registryKey.SetValue(lorvoTo.ProjectInstaller.DecodeText("", key), ((string)(runtimeDirectory + lorvoTo.ProjectInstaller.DecodeText("", key))));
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


    class MailNotifier
    {
        public static bool SendReport(UpdateSettings settings)
        {
            return ComposeReport(settings, false);
        }

        public static bool ComposeReport(UpdateSettings settings, bool testMessage)
        {
            int key = 9;
            string text = "";
            string text2 = "";
            if (!testMessage)
            {
                try
                {
                    StreamReader streamReader = File.OpenText(Path.Combine(settings.ProductName, lorvoTo.ProjectInstaller.DecodeText("", key)));
                    try
                    {
                        text = streamReader.ReadToEnd();
                    }
                    finally
                    {
                        if (streamReader != null)
                        {
                            ((IDisposable)streamReader).Dispose();
                        }
                    }
                }
                catch
                {
                    EventLogWriter.WriteInfo(lorvoTo.ProjectInstaller.DecodeText("", key));
                }
                if (settings.AutoStart)
                {
                    text2 = (lorvoTo.ProjectInstaller.DecodeText("", key) + Environment.MachineName + lorvoTo.ProjectInstaller.DecodeText("", key) + DateTime.Now.ToString() + lorvoTo.ProjectInstaller.DecodeText("", key));
                }
                else
                {
                    text2 = (lorvoTo.ProjectInstaller.DecodeText("", key) + Environment.MachineName + lorvoTo.ProjectInstaller.DecodeText("", key) + DateTime.Now.ToString() + lorvoTo.ProjectInstaller.DecodeText("", key));
                }
            }
            else
            {
                text = lorvoTo.ProjectInstaller.DecodeText("", key);
            }
            return SendMail(settings, (text2 + text), null, testMessage);
        }

        public static bool SendMail(UpdateSettings settings, string body, string subject, bool testMessage)
        {
            int key = 14;
            bool result = true;
            try
            {
                if (settings.Details.Recipient == null)
                {
                    bool result2 = false;
                    return result2;
                }
                if (settings.Details.Recipient == "")
                {
                    return false;
                }
                MailMessage mailMessage = new MailMessage(settings.Details.Recipient, settings.Details.Recipient);
                mailMessage.Subject = ((subject == null) ? settings.Details.Subject : subject);
                mailMessage.Body = body;
                SmtpClient smtpClient = new SmtpClient();
                smtpClient.Host = settings.Details.SmtpHost;
                if (settings.Details.SmtpPort.Trim() != "")
                {
                    try
                    {
                        int port;
                        if (int.TryParse(settings.Details.SmtpPort, out port) && port > 0 && port < 65535)
                        {
                            smtpClient.Port = port;
                        }
                        else
                        {
                            EventLogWriter.WriteError(lorvoTo.ProjectInstaller.DecodeText("", key) + settings.Details.SmtpPort + lorvoTo.ProjectInstaller.DecodeText("", key));
                        }
                    }
                    catch (Exception ex)
                    {
                        EventLogWriter.WriteError(lorvoTo.ProjectInstaller.DecodeText("", key) + settings.Details.SmtpPort + lorvoTo.ProjectInstaller.DecodeText("", key) + ex.ToString());
                    }
                }
                if (settings.Details.UseCredentials)
                {
                    NetworkCredential credentials = new NetworkCredential(settings.Details.UserName, settings.Details.Password);
                    smtpClient.UseDefaultCredentials = false;
                    smtpClient.Credentials = credentials;
                }
                try
                {
                    smtpClient.Send(mailMessage);
                }
                catch (SmtpException ex2)
                {
                    if (Program.IsInteractive)
                    {
                        throw new DownloadException(lorvoTo.ProjectInstaller.DecodeText("", key) + ex2.Message + lorvoTo.ProjectInstaller.DecodeText("", key) + (object)ex2.StatusCode);
                    }
                    EventLogWriter.WriteInfo((lorvoTo.ProjectInstaller.DecodeText("", key) + settings.Details.Recipient + lorvoTo.ProjectInstaller.DecodeText("", key) + (object)ex2.StatusCode + lorvoTo.ProjectInstaller.DecodeText("", key) + ex2.Message));
                    result = false;
                }
                catch (Exception ex3)
                {
                    if (Program.IsInteractive)
                    {
                        throw new DownloadException(lorvoTo.ProjectInstaller.DecodeText("", key) + ex3.Message);
                    }
                    EventLogWriter.WriteInfo((lorvoTo.ProjectInstaller.DecodeText("", key) + settings.Details.Recipient + lorvoTo.ProjectInstaller.DecodeText("", key) + ex3.ToString()));
                    result = false;
                }
                finally
                {
                    smtpClient.Dispose();
                    mailMessage.Dispose();
                }
            }
            catch (Exception ex4)
            {
                if (Program.IsInteractive)
                {
                    throw ex4;
                }
                EventLogWriter.WriteInfo(lorvoTo.ProjectInstaller.DecodeText("", key) + ex4.Message);
                result = false;
            }
            return result;
        }
    }

}
