using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace lorvoTo
{
    // The settings window: runs an update by hand and shows its steps.
    class SettingsForm : Form
    {
        private static SettingsForm current;
        private readonly UpdateSettings settings = new UpdateSettings();
        private readonly FlowLayoutPanel steps = new FlowLayoutPanel();
        private readonly Dictionary<string, Label> labels = new Dictionary<string, Label>();

        public SettingsForm()
        {
            current = this;
            Text = ProjectInstaller.ServiceName;
            ClientSize = new Size(320, 200);
            Button update = new Button();
            update.Text = "Update now";
            update.AutoSize = true;
            update.Click += delegate { RunUpdate(); };
            Button mail = new Button();
            mail.Text = "Test mail";
            mail.AutoSize = true;
            mail.Click += delegate
            {
                try
                {
                    MailNotifier.ComposeReport(settings, true);
                }
                catch (DownloadException e)
                {
                    MessageBox.Show(e.Message);
                }
            };
            steps.FlowDirection = FlowDirection.TopDown;
            steps.Dock = DockStyle.Fill;
            steps.Controls.AddRange(new Control[] { update, mail });
            Controls.Add(steps);
        }

        internal void RunUpdate()
        {
            try
            {
                UpdateChecker.RunUpdate(settings);
            }
            catch (DownloadException e)
            {
                MessageBox.Show(e.Message);
            }
        }

        internal static void MarkLabelAsActive(string name)
        {
            Step(name).Font = new Font(current.Font, FontStyle.Bold);
        }

        internal static void MarkLabelAsInactive(string name)
        {
            Step(name).Font = current.Font;
        }

        internal static void ShowCheckMark(string name)
        {
            Step(name).Text = "\u2713 " + name;
        }

        // the label of the named step, added on its first use
        private static Label Step(string name)
        {
            Label label;
            if (!current.labels.TryGetValue(name, out label))
            {
                label = new Label();
                label.Text = name;
                label.AutoSize = true;
                current.labels.Add(name, label);
                current.steps.Controls.Add(label);
            }
            return label;
        }
    }
}
