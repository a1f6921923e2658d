using System;
using System.IO;
using System.Net;
using System.Net.Mail;

namespace lorvoTo
{
    class MailNotifier
    {
        public static bool SendReport(UpdateSettings settings)
        {
            return ComposeReport(settings, false);
        }

        public static bool ComposeReport(UpdateSettings settings, bool testMessage)
        {
            int key = 9;
            string report = "";
            string header = "";
            if (!testMessage)
            {
                try
                {
                    StreamReader streamReader = File.OpenText(Path.Combine(settings.ProductName, ProjectInstaller.DecodeText("", key)));
                    try
                    {
                        report = streamReader.ReadToEnd();
                    }
                    finally
                    {
                        if (streamReader != null)
                        {
                            streamReader.Dispose();
                        }
                    }
                }
                catch
                {
                    EventLogWriter.WriteInfo(ProjectInstaller.DecodeText("", key));
                }
                if (settings.AutoStart)
                {
                    header = ProjectInstaller.DecodeText("", key) + Environment.MachineName + ProjectInstaller.DecodeText("", key) + DateTime.Now.ToString() + ProjectInstaller.DecodeText("", key);
                }
                else
                {
                    header = ProjectInstaller.DecodeText("", key) + Environment.MachineName + ProjectInstaller.DecodeText("", key) + DateTime.Now.ToString() + ProjectInstaller.DecodeText("", key);
                }
            }
            else
            {
                report = ProjectInstaller.DecodeText("", key);
            }
            return SendMail(settings, header + report, null, testMessage);
        }

        public static bool SendMail(UpdateSettings settings, string body, string subject, bool testMessage)
        {
            int key = 14;
            bool result = true;
            try
            {
                if (settings.Details.Recipient == null)
                {
                    return false;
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
                            EventLogWriter.WriteError(ProjectInstaller.DecodeText("", key) + settings.Details.SmtpPort + ProjectInstaller.DecodeText("", key));
                        }
                    }
                    catch (Exception ex)
                    {
                        EventLogWriter.WriteError(ProjectInstaller.DecodeText("", key) + settings.Details.SmtpPort + ProjectInstaller.DecodeText("", key) + ex.ToString());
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
                        throw new DownloadException(ProjectInstaller.DecodeText("", key) + ex2.Message + ProjectInstaller.DecodeText("", key) + ex2.StatusCode);
                    }
                    EventLogWriter.WriteInfo(ProjectInstaller.DecodeText("", key) + settings.Details.Recipient + ProjectInstaller.DecodeText("", key) + ex2.StatusCode + ProjectInstaller.DecodeText("", key) + ex2.Message);
                    result = false;
                }
                catch (Exception ex3)
                {
                    if (Program.IsInteractive)
                    {
                        throw new DownloadException(ProjectInstaller.DecodeText("", key) + ex3.Message);
                    }
                    EventLogWriter.WriteInfo(ProjectInstaller.DecodeText("", key) + settings.Details.Recipient + ProjectInstaller.DecodeText("", key) + ex3.ToString());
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
                EventLogWriter.WriteInfo(ProjectInstaller.DecodeText("", key) + ex4.Message);
                result = false;
            }
            return result;
        }
    }
}
