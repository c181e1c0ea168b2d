using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BELMETO.Services
{
    /// <summary>
    /// Modeless progress window for a background job: a primary bar with its message, an optional
    /// secondary bar, and a Cancel button that asks the worker to stop. The Update methods may be
    /// called from the worker thread.
    /// </summary>
    public class BELMETOProgressBar : Form
    {
        private readonly BackgroundWorker worker;
        private readonly Label primaryLabel;
        private readonly ProgressBar primaryBar;
        private readonly Label secondaryLabel;
        private readonly ProgressBar secondaryBar;
        private readonly Button cancelButton;

        public BELMETOProgressBar(string title, BackgroundWorker worker)
        {
            this.worker = worker;

            Text = title ?? "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 150);

            primaryLabel = new Label { AutoEllipsis = true, Location = new Point(12, 12), Size = new Size(376, 18) };
            primaryBar = new ProgressBar { Location = new Point(12, 32), Size = new Size(376, 20), Minimum = 0, Maximum = 100 };
            secondaryLabel = new Label { AutoEllipsis = true, Location = new Point(12, 60), Size = new Size(376, 18) };
            secondaryBar = new ProgressBar { Location = new Point(12, 80), Size = new Size(376, 20), Minimum = 0, Maximum = 100 };
            cancelButton = new Button { Text = "Cancel", Location = new Point(308, 115), Size = new Size(80, 23) };
            cancelButton.Click += (s, e) => RequestCancel();
            // Without a worker that can be cancelled there is nothing to stop.
            cancelButton.Enabled = worker != null && worker.WorkerSupportsCancellation;

            Controls.Add(primaryLabel);
            Controls.Add(primaryBar);
            Controls.Add(secondaryLabel);
            Controls.Add(secondaryBar);
            Controls.Add(cancelButton);
        }

        /// <summary>
        /// Shows or hides the secondary message and bar.
        /// </summary>
        public void EnableSecondaryProgress(bool enable)
        {
            RunOnWindow(() =>
            {
                secondaryLabel.Visible = enable;
                secondaryBar.Visible = enable;
            });
        }

        /// <summary>
        /// A message without a percentage: the bar runs as a marquee until a percentage is given.
        /// </summary>
        public void UpdatePrimaryProgress(string message)
        {
            RunOnWindow(() =>
            {
                primaryLabel.Text = message ?? "";
                primaryBar.Style = ProgressBarStyle.Marquee;
            });
        }

        public void UpdatePrimaryProgress(string message, int percentage)
        {
            RunOnWindow(() =>
            {
                primaryLabel.Text = message ?? "";
                primaryBar.Style = ProgressBarStyle.Continuous;
                primaryBar.Value = Clamp(percentage);
            });
        }

        public void UpdateSecondaryProgress(string message, int percentage)
        {
            RunOnWindow(() =>
            {
                secondaryLabel.Text = message ?? "";
                secondaryBar.Value = Clamp(percentage);
            });
        }

        private static int Clamp(int percentage)
        {
            return Math.Max(0, Math.Min(100, percentage));
        }

        /// <summary>
        /// Runs the change on the window's thread once the window exists; before that the controls
        /// are set directly.
        /// </summary>
        private void RunOnWindow(Action action)
        {
            if (IsDisposed)
            {
                return;
            }
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        private void RequestCancel()
        {
            if (worker != null && worker.IsBusy && worker.WorkerSupportsCancellation && !worker.CancellationPending)
            {
                worker.CancelAsync();
                cancelButton.Enabled = false;
            }
        }

        /// <summary>
        /// Closing the window while the job still runs cancels the job. The job's own completion
        /// handler closes the window once the worker is no longer busy.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            RequestCancel();
            base.OnFormClosing(e);
        }
    }
}
