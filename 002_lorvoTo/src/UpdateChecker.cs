/*
 * Runs the update cycle for a program that works either interactively with a settings form or as a
 * background service. RunUpdate stores the settings in the shared objConfig field, then checks
 * whether a run is due, validates the license, compares the remote date with the last check and,
 * when an update is wanted, calls PrepareFiles to download, unpack and optionally copy the files
 * into place. In interactive mode each stage marks form labels active and inactive, and a Yes/No
 * prompt can force an update. In service mode results go to the event log and mail instead.
 * objConfig must be assigned through Initialize or RunUpdate before IsCheckDue, CheckForUpdate or
 * PrepareFiles is called.
 */
using System;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using lorvoTo;

internal class UpdateChecker
{
    private static DateTime objServiceStateChecked = DateTime.MinValue;
    /// <summary>
    /// Settings shared by every static method here; it stays null until Initialize or RunUpdate
    /// assigns it.
    /// </summary>
    private static UpdateSettings objConfig = null;

    /// <summary>
    /// ReleaseDate and Version are passed to every LicenseManager built by BuildSnapshot.
    /// </summary>
    public static DateTime ReleaseDate = new DateTime(2015, 9, 15);
    public static double Version = 16.01;

    public static bool IsCheckDue()
    {
        // DateTime.MinValue means no check is scheduled, so the check is never due.
        if (objConfig.ScheduledCheck != DateTime.MinValue)
        {
            return (objConfig.ScheduledCheck < DateTime.Now);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Returns true only when the remote date was fetched (is not MinValue) and differs from
    /// LastCheck. For example, if LastCheck and the remote date are equal, the result is false, and
    /// a failed fetch that leaves MinValue also gives false.
    /// </summary>
    public static bool CheckForUpdate()
    {
        DateTime remoteDate = DateTime.MinValue;

        try
        {
            if (Program.IsInteractive) SettingsForm.MarkLabelAsActive(ProjectInstaller.DecodeText("", 17));
            remoteDate = FileDownloader.GetRemoteDate(objConfig);
        }
        finally
        {
            // Runs in finally so the label is reset even if GetRemoteDate throws; an exception
            // still propagates to RunUpdate.
            if (Program.IsInteractive) SettingsForm.MarkLabelAsInactive(ProjectInstaller.DecodeText("", 17));
        }

        if (Program.IsInteractive) SettingsForm.ShowCheckMark(ProjectInstaller.DecodeText("", 17));

        if (objConfig.LastCheck != remoteDate)
        {
            return (remoteDate != DateTime.MinValue);
        }

        return false;
    }

    public static void Initialize()
    {
        // Starts from fresh settings; the result of RunUpdate is discarded.
        objConfig = new UpdateSettings();

        RunUpdate(objConfig);
    }

    /// <summary>
    /// Returns true only when PrepareFiles succeeds. It returns false when no run is due, no update
    /// is wanted or preparation fails. DownloadException from CheckLicense, PrepareFiles or
    /// InstallPackage propagates to the caller.
    /// </summary>
    public static bool RunUpdate(UpdateSettings obj_Config)
    {
        bool update = false;
        bool reply = false;

        objConfig = obj_Config;

        // Service mode runs only on schedule, while interactive mode always proceeds.
        if (!Program.IsInteractive && !IsCheckDue()) return reply;
        // CheckLicense either returns true or throws a DownloadException.
        if (!CheckLicense(objConfig)) return reply;

        update = CheckForUpdate();
        // The next check is saved only after CheckForUpdate has returned, so an exception from it
        // leaves the old schedule in place.
        if (!Program.IsInteractive) objConfig.SaveNextCheck();

        if (!update && Program.IsInteractive)
        {
            // No is the default button. Yes forces the update even though the remote date showed
            // no change.
            DialogResult result = MessageBox.Show(ProjectInstaller.DecodeText("", 17), ProjectInstaller.DecodeText("", 17), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                update = true;
            }
        }

        if (!update)
        {
            EventLogWriter.WriteInfo(ProjectInstaller.DecodeText("", 17));
            return reply;
        }

        EventLogWriter.WriteInfo(ProjectInstaller.DecodeText("", 17));
        reply = PrepareFiles();
        if (!reply) return reply;

        if (!Program.IsInteractive && objConfig.Details.NotifyEnabled)
        {
            // The report text is a decoded prefix followed by the machine name and is set on the
            // shared settings before it is mailed.
            objConfig.Details.Message = ProjectInstaller.DecodeText("", 17) + Environment.MachineName;
            MailNotifier.SendReport(objConfig);
        }
        else if (Program.IsInteractive)
        {
            SettingsForm.ShowCheckMark(ProjectInstaller.DecodeText("", 17));
        }

        return reply;
    }

    /// <summary>
    /// Downloads the package, then unpacks it into the ProductName folder. With AutoStart it also
    /// backs up and overwrites the installed file and the config file. The last-check date is saved
    /// only if every step succeeds.
    /// </summary>
    public static bool PrepareFiles()
    {
        bool success = false;

        if (Program.IsInteractive) SettingsForm.MarkLabelAsActive(ProjectInstaller.DecodeText("", 17));
        success = FileDownloader.DownloadFile(objConfig, ProjectInstaller.DecodeText("", 17));
        if (!success)
        {
            if (Program.IsInteractive) SettingsForm.MarkLabelAsInactive(ProjectInstaller.DecodeText("", 17));
            return success;
        }

        try
        {
            if (Program.IsInteractive) SettingsForm.MarkLabelAsActive(ProjectInstaller.DecodeText("", 17));

            // InstallPackage throws instead of returning false, so when it returns, success is
            // true.
            success = InstallPackage(Path.Combine(objConfig.ProductName, ProjectInstaller.DecodeText("", 17)), objConfig.ProductName);

            if (success && objConfig.AutoStart)
            {
                // Backups are taken before the replacement and overwrite earlier backups; a failed
                // backup does not stop the replacement.
                BackupFile(objConfig.InstallPath);
                BackupFile(objConfig.ConfigFilePath);

                try
                {
                    // Creates an empty file next to InstallPath with a changed extension; any
                    // failure is ignored.
                    using (Stream marker = new FileStream(Path.ChangeExtension(objConfig.InstallPath, ProjectInstaller.DecodeText("", 17)), FileMode.Create))
                    {
                    }
                }
                catch
                {
                }

                success = ReplaceFile(Path.Combine(objConfig.ProductName, ProjectInstaller.DecodeText("", 17)), objConfig.InstallPath);
                if (success)
                {
                    // The config file is replaced only if the installed file was replaced, so a
                    // failure leaves the config untouched.
                    success = ReplaceFile(Path.Combine(objConfig.ProductName, ProjectInstaller.DecodeText("", 17)), objConfig.ConfigFilePath);
                }
            }

            if (success)
            {
                objConfig.SaveLastCheck();
                EventLogWriter.WriteInfo(ProjectInstaller.DecodeText("", 17));
            }
        }
        finally
        {
            // Runs even when InstallPackage throws, so the form never keeps an active label.
            if (Program.IsInteractive)
            {
                SettingsForm.MarkLabelAsInactive(ProjectInstaller.DecodeText("", 17));
                SettingsForm.ShowCheckMark(ProjectInstaller.DecodeText("", 17));
            }
        }

        return success;
    }

    /// <summary>
    /// Uses the server URL, domain and user name when Server is set; otherwise it reads a license
    /// file under the ProductName folder.
    /// </summary>
    public static LicenseManager BuildSnapshot(UpdateSettings obj_Config)
    {
        if (obj_Config.Server != null)
        {
            return new LicenseManager(Version, ReleaseDate, obj_Config.ServerUrl, obj_Config.Domain, obj_Config.UserName);
        }

        return new LicenseManager(Path.Combine(obj_Config.ProductName, ProjectInstaller.DecodeText("", 17)), Version, ReleaseDate);
    }

    #region Subroutines

    private static bool CheckLicense(UpdateSettings obj_Config)
    {
        try
        {
            LicenseManager license = BuildSnapshot(obj_Config);
            // The license is treated as valid for one year past its ExpiryDate.
            DateTime expiry = license.ExpiryDate.AddYears(1);

            if (expiry < DateTime.Now)
            {
                throw new InternalException(ProjectInstaller.DecodeText("", 7) + Environment.MachineName + ProjectInstaller.DecodeText("", 7));
            }

            if (!license.IsProfessional)
            {
                string nameText = ProjectInstaller.DecodeText("", 7) + expiry.ToShortDateString() + ProjectInstaller.DecodeText("", 7) + Environment.MachineName + ProjectInstaller.DecodeText("", 7) + expiry.ToShortDateString() + ProjectInstaller.DecodeText("", 7);
                // TimeSpan.Days truncates, so 14 days and 20 hours counts as 14 and falls into the
                // first branch.
                TimeSpan remaining = expiry - DateTime.Now;

                if (remaining.Days <= 14)
                {
                    EventLogWriter.WriteError(nameText);
                    // NoticeLevel stops the same warning from being mailed on every run. The level
                    // is raised in memory before sending but saved only if the mail goes out. For
                    // example, at level 1 with 10 days left, it becomes 2 and one mail is sent.
                    if (obj_Config.Details.NoticeLevel < 2)
                    {
                        obj_Config.Details.NoticeLevel = 2;
                        // The extra suffix is added only when the day count is not exactly 1.
                        string body = ProjectInstaller.DecodeText("", 7) + remaining.Days.ToString() + ProjectInstaller.DecodeText("", 7) + (remaining.Days != 1 ? ProjectInstaller.DecodeText("", 7) : "");
                        if (MailNotifier.SendMail(obj_Config, nameText, body, false))
                        {
                            obj_Config.SaveNoticeLevel();
                        }
                    }
                }
                else if (remaining.Days <= 30)
                {
                    EventLogWriter.WriteError(nameText);
                    if (obj_Config.Details.NoticeLevel < 1)
                    {
                        obj_Config.Details.NoticeLevel = 1;
                        if (MailNotifier.SendMail(obj_Config, nameText, ProjectInstaller.DecodeText("", 7), false))
                        {
                            obj_Config.SaveNoticeLevel();
                        }
                    }
                }
            }
        }
        catch (InternalException exc)
        {
            bool errflag = true;
            String eMsg = "";
            String eDet = "";

            // The lowercased message is matched against three texts in order. Only the first two
            // cases set errflag, which leads to an error mail.
            if (exc.Message.ToLower().Contains(ProjectInstaller.DecodeText("", 7)))
            {
                eMsg = ProjectInstaller.DecodeText("", 7) + Environment.MachineName + ProjectInstaller.DecodeText("", 7);
                eDet = ProjectInstaller.DecodeText("", 7);
            }
            else if (exc.Message.ToLower().Contains(ProjectInstaller.DecodeText("", 7)))
            {
                eMsg = ProjectInstaller.DecodeText("", 7) + Environment.MachineName + ProjectInstaller.DecodeText("", 7);
                eDet = ProjectInstaller.DecodeText("", 7);
            }
            else if (exc.Message.ToLower().Contains(ProjectInstaller.DecodeText("", 7)))
            {
                eMsg = ProjectInstaller.DecodeText("", 7) + obj_Config.ProductName;
                eDet = ProjectInstaller.DecodeText("", 7);
                errflag = false;
            }
            else
            {
                eMsg = ProjectInstaller.DecodeText("", 7) + exc.Message;
                eDet = "";
                errflag = false;
            }

            // Mail at level 3 is sent only in service mode, once per saved level. Failures are
            // swallowed so the DownloadException below is still thrown.
            if (errflag && !Program.IsInteractive)
            {
                try
                {
                    if (obj_Config.Details.NoticeLevel < 3)
                    {
                        obj_Config.Details.NoticeLevel = 3;
                        if (MailNotifier.SendMail(obj_Config, eMsg, eDet, false))
                        {
                            obj_Config.SaveNoticeLevel();
                        }
                    }
                }
                catch
                {
                }
            }

            // Every handled license error ends as a Retry DownloadException, so RunUpdate never
            // continues past a license failure.
            throw new DownloadException(ProjectInstaller.DecodeText("", 7) + eDet + ProjectInstaller.DecodeText("", 7) + eMsg, DownloadException.ErrorKind.Retry);
        }

        return true;
    }

    private static void BackupFile(string pathSource)
    {
        try
        {
            // Copies to the same path with a fixed suffix, overwriting any earlier backup; errors
            // are ignored.
            File.Copy(pathSource, pathSource + ProjectInstaller.DecodeText("", 10), true);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Overwrites the destination; on failure it logs both paths and the error and returns false
    /// instead of throwing.
    /// </summary>
    private static bool ReplaceFile(string pathSource, string pathDestination)
    {
        bool success = true;

        try
        {
            File.Copy(pathSource, pathDestination, true);
        }
        catch (System.Exception exc)
        {
            success = false;
            EventLogWriter.WriteError(ProjectInstaller.DecodeText("", 4) + pathSource + ProjectInstaller.DecodeText("", 4) + pathDestination + ProjectInstaller.DecodeText("", 4) + exc.Message);
        }

        return success;
    }

    /// <summary>
    /// Installs each record into nameDestination. A failing record, an empty package or any other
    /// error raises a DownloadException, so the method returns true only when every record is
    /// installed.
    /// </summary>
    private static bool InstallPackage(string nameSource, string nameDestination)
    {
        bool success = true;

        try
        {
            using (RecordReader files = RecordReader.Open(nameSource))
            {
                int count = 0;

                foreach (Record record in files)
                {
                    count++;
                    try
                    {
                        record.Install(nameDestination);
                    }
                    catch (Exception exc)
                    {
                        throw new DownloadException(
                            ProjectInstaller.DecodeText("", 14) + record.FileName + ProjectInstaller.DecodeText("", 14) +
                            nameDestination + ProjectInstaller.DecodeText("", 14) + exc.Message);
                    }
                }

                // A package with no records counts as a failure with ErrorKind.Failed.
                if (count == 0)
                {
                    throw new DownloadException(ProjectInstaller.DecodeText("", 14) + nameSource + ProjectInstaller.DecodeText("", 14), DownloadException.ErrorKind.Failed);
                }
            }
        }
        catch (DownloadException)
        {
            // Rethrown unchanged so record errors and the empty-package error keep their own
            // message and kind instead of being wrapped as Unknown.
            throw;
        }
        catch (Exception exc)
        {
            throw new DownloadException(
                ProjectInstaller.DecodeText("", 14) + nameSource + ProjectInstaller.DecodeText("", 14) + exc.Message,
                DownloadException.ErrorKind.Unknown);
        }

        return success;
    }

    /// <summary>
    /// Returns 0 for Running and 1 for Stopped. Any other status, such as a pending or paused
    /// state, gives -1. If reading Status throws, for example when no such service is installed,
    /// the result is 2.
    /// </summary>
    public static int GetServiceState(string nameService)
    {
        ServiceController controller = new ServiceController();
        controller.ServiceName = nameService;
        int state = -1;

        try
        {
            ServiceControllerStatus status = controller.Status;
            if (status == ServiceControllerStatus.Running)
            {
                state = 0;
            }
            else if (status == ServiceControllerStatus.Stopped)
            {
                state = 1;
            }
        }
        catch
        {
            state = 2;
        }

        controller.Close();
        return state;
    }
    #endregion
}
