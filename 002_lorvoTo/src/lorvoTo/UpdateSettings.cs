using System;
using System.Configuration;
using System.Globalization;

namespace lorvoTo
{
    // The program's settings: appSettings of lorvoTo.exe.config.
    internal class UpdateSettings
    {
        internal DateTime ScheduledCheck;
        internal DateTime LastCheck;
        internal DateTime RemoteDate;
        internal int CheckInterval;
        internal string ProductName;
        internal bool AutoStart;
        internal string InstallPath;
        internal string ConfigFilePath;
        internal string Server;
        internal string ServerUrl;
        internal string Domain;
        internal string UserName;
        internal string UpdateUrl;
        internal NotificationDetails Details = new NotificationDetails();
        private readonly KeyValueConfigurationCollection values = Open().AppSettings.Settings;

        internal UpdateSettings()
        {
            ScheduledCheck = GetDate("ScheduledCheck");
            LastCheck = GetDate("LastCheck");
            CheckInterval = int.Parse(Get("CheckInterval") ?? "24");
            ProductName = Get("ProductName") ?? AppDomain.CurrentDomain.BaseDirectory;
            AutoStart = Get("AutoStart") == "true";
            InstallPath = Get("InstallPath");
            ConfigFilePath = Get("ConfigFilePath");
            Server = Get("Server");
            ServerUrl = Get("ServerUrl");
            Domain = Get("Domain");
            UserName = Get("UserName");
            UpdateUrl = Get("UpdateUrl");
            Details.NotifyEnabled = Get("NotifyEnabled") == "true";
            Details.NoticeLevel = int.Parse(Get("NoticeLevel") ?? "0");
            Details.Recipient = Get("Recipient");
            Details.Subject = Get("Subject");
            Details.SmtpHost = Get("SmtpHost");
            Details.SmtpPort = Get("SmtpPort") ?? "";
            Details.UseCredentials = Get("UseCredentials") == "true";
            Details.UserName = Get("SmtpUser");
            Details.Password = Get("SmtpPassword");
        }

        internal void SaveNextCheck()
        {
            ScheduledCheck = DateTime.Now.AddHours(CheckInterval);
            Save("ScheduledCheck", ScheduledCheck.ToString("o"));
        }

        // the date of the update just installed, as the server gave it
        internal void SaveLastCheck()
        {
            LastCheck = RemoteDate;
            Save("LastCheck", LastCheck.ToString("o"));
        }

        // keeps the licence notice level, so that a notice goes out once
        internal void SaveNoticeLevel()
        {
            Save("NoticeLevel", Details.NoticeLevel.ToString());
        }

        private string Get(string key)
        {
            KeyValueConfigurationElement element = values[key];
            return element == null ? null : element.Value;
        }

        private DateTime GetDate(string key)
        {
            string value = Get(key);
            return value == null ? DateTime.MinValue : DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        private static void Save(string key, string value)
        {
            Configuration config = Open();
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
            config.Save(ConfigurationSaveMode.Modified);
        }

        private static Configuration Open()
        {
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }
    }

    internal class NotificationDetails
    {
        internal bool NotifyEnabled;
        internal string Message;
        internal int NoticeLevel;
        internal string Recipient;
        internal string Subject;
        internal string SmtpHost;
        internal string SmtpPort;
        internal bool UseCredentials;
        internal string UserName;
        internal string Password;
    }
}
