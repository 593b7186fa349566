/*
 * Runs a DownloadJob on a background worker once the dialog is first shown, and copies the job's
 * status message and the reported percentage into the label and progress bar. A job error sets
 * hasError and is shown in a message box on the UI thread. The form closes when the worker
 * finishes, whatever the outcome. Only a run that neither threw, was cancelled nor reported an
 * error stores the current time as lastupdate under a per-version key in HKLM.
 */
namespace Home4English
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Win32;

    public class frmUpdate : Form
    {
        private IContainer components = null;
        private BackgroundWorker worker;
        private Button btnCancel;
        private Label lblStatus;
        private ProgressBar progressBar;
        private DownloadJob job;
        private bool hasError;

        public frmUpdate()
        {
            this.InitializeComponent();
        }

        private void frmUpdate_Shown(object sender, EventArgs e)
        {
            // The job is built and its Error handler attached before RunWorkerAsync, so an error
            // raised early in the run still reaches job_Error.
            this.job = new DownloadJob(Application.ExecutablePath);
            this.job.Error += new EventHandler(this.job_Error);
            this.worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Whatever Run returns becomes e.Result, and an exception it throws arrives as e.Error
            // in worker_RunWorkerCompleted.
            e.Result = this.job.Run(this.worker, e);
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The status text is read from the job's field rather than passed with the event, so
            // the label shows whatever the job holds when this handler runs.
            this.lblStatus.Text = this.job.statusMessage;
            // With the progress bar's default 0–100 range, a percentage outside that range throws
            // ArgumentOutOfRangeException.
            this.progressBar.Value = e.ProgressPercentage;
        }

        private void job_Error(object sender, EventArgs e)
        {
            // Raised on the worker thread: the learner is told on the form's thread.
            this.hasError = true;
            // Invoke is synchronous, so the worker thread waits here until the learner dismisses
            // the message box.
            this.Invoke(new MethodInvoker(delegate
            {
                MessageBox.Show(this, ((ErrorEventArgs) e).ErrorMessage, "Sunrise Learning - Home4English", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }));
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception takes precedence over cancellation and over errors the job reported,
            // and it gets the generic connection warning instead of a job message.
            if (e.Error != null)
            {
                MessageBox.Show(this, "WARNING: Không thể kết nối tới máy chủ bài học, xin quý khách hãy kiểm tra đường truyền internet & sau đó thử lại lần nữa.", "Sunrise Learning - Home4English", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (!e.Cancelled && !this.hasError)
            {
                try
                {
                    // Writing under HKLM can fail for lack of rights, and the empty catch discards
                    // any such failure so the form still closes.
                    RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Global Education\\Home4English " + Application.ProductVersion);
                    // DateTime.Now.ToString() uses the current culture's format, so the stored
                    // text varies with the machine's regional settings.
                    key.SetValue("lastupdate", DateTime.Now.ToString());
                    key.Close();
                }
                catch
                {
                }
            }
            base.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // CancelAsync only sets the worker's pending flag, and the form stays open until the
            // worker completes. Disabling the button keeps the request from being sent twice.
            this.btnCancel.Enabled = false;
            this.worker.CancelAsync();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.worker = new BackgroundWorker();
            this.lblStatus = new Label();
            this.progressBar = new ProgressBar();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.worker.WorkerReportsProgress = true;
            this.worker.WorkerSupportsCancellation = true;
            this.worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
            this.worker.ProgressChanged += new ProgressChangedEventHandler(this.worker_ProgressChanged);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            this.lblStatus.Location = new Point(12, 15);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(384, 20);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Đang kết nối Internet ...";
            this.progressBar.Location = new Point(12, 42);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(384, 23);
            this.progressBar.TabIndex = 1;
            this.btnCancel.Location = new Point(321, 79);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Hủy bỏ";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(408, 114);
            base.ControlBox = false;
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.progressBar);
            base.Controls.Add(this.lblStatus);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmUpdate";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Cập nhật bài học";
            base.Shown += new EventHandler(this.frmUpdate_Shown);
            base.ResumeLayout(false);
        }
    }
}
