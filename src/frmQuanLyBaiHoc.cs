/*
 * Lets the user choose the lessons folder and moves existing lessons into it. The browse button
 * fills a read-only path box from a folder dialog. The save handler then replaces the BackUpH4E
 * entry in the executable's appSettings, moves the top-level .h4e files from the previously stored
 * folder into the new one, and reloads that section. Any exception along the way ends in a single
 * warning box, and the form closes either way.
 */
namespace Home4English
{
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class frmQuanLyBaiHoc : Form
    {
        private IContainer components = null;
        private FolderBrowserDialog brDialogQuanLyBaiHoc;
        private Button btnCancel;
        private Button btnOpenDialog;
        private Button btnSave;
        private Label label1;
        private TextBox txtIntroduction;
        private TextBox txtQuanLyBaiHoc;

        public frmQuanLyBaiHoc()
        {
            this.InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnOpenDialog_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the box and buttons as they were; a non-empty path
            // relabels the save button and shows the cancel button.
            if (this.brDialogQuanLyBaiHoc.ShowDialog() == DialogResult.OK)
            {
                this.txtQuanLyBaiHoc.Text = this.brDialogQuanLyBaiHoc.SelectedPath;
                if (this.txtQuanLyBaiHoc.Text != "")
                {
                    this.btnSave.Text = "Lưu lại";
                    this.btnCancel.Visible = true;
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only path skips all saving, and the form just closes.
            if (this.txtQuanLyBaiHoc.Text.Trim() != "")
            {
                try
                {
                    FileInfo[] files;
                    int i;
                    Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    // The old path is read before the entry is replaced; a missing key yields null
                    // here, which throws and lands in the warning.
                    string oldFolder = config.AppSettings.Settings["BackUpH4E"].Value.Trim();
                    config.AppSettings.Settings.Remove("BackUpH4E");
                    config.AppSettings.Settings.Add("BackUpH4E", this.txtQuanLyBaiHoc.Text.Trim());
                    // The new path is written before any file moves, so an error while moving
                    // still leaves the new folder stored.
                    config.Save(ConfigurationSaveMode.Modified);
                    DirectoryInfo oldDir = new DirectoryInfo(oldFolder);
                    DirectoryInfo newDir = new DirectoryInfo(this.txtQuanLyBaiHoc.Text.Trim());
                    if (oldDir.Exists)
                    {
                        // Only files directly in the old folder are moved; subfolders are not
                        // searched.
                        files = oldDir.GetFiles("*.h4e", SearchOption.TopDirectoryOnly);
                        for (i = 0; i <= (files.Length - 1); i++)
                        {
                            FileInfo file = files[i];
                            // A lesson the new folder already holds is left where it is, as the
                            // backup does, so the other lessons still move.
                            if (!File.Exists(newDir + @"\" + file.Name)) file.MoveTo(newDir + @"\" + file.Name);
                        }
                    }
                    // Drops the cached section so later ConfigurationManager.AppSettings reads in
                    // this process see the new path.
                    ConfigurationManager.RefreshSection("appSettings");
                }
                catch
                {
                    MessageBox.Show("WARNING: Không thể lưu thư mục bài học, xin quý khách vui lòng thử lại!", "Sunrise Learning - Home4English", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            base.Close();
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
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmQuanLyBaiHoc));
            this.txtIntroduction = new TextBox();
            this.brDialogQuanLyBaiHoc = new FolderBrowserDialog();
            this.btnSave = new Button();
            this.txtQuanLyBaiHoc = new TextBox();
            this.label1 = new Label();
            this.btnOpenDialog = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.txtIntroduction.BackColor = SystemColors.ActiveCaptionText;
            this.txtIntroduction.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtIntroduction.ForeColor = Color.Maroon;
            this.txtIntroduction.HideSelection = false;
            this.txtIntroduction.Location = new Point(12, 15);
            this.txtIntroduction.Multiline = true;
            this.txtIntroduction.Name = "txtIntroduction";
            this.txtIntroduction.ReadOnly = true;
            this.txtIntroduction.Size = new Size(427, 112);
            this.txtIntroduction.TabIndex = 0;
            this.txtIntroduction.Text = manager.GetString("txtIntroduction.Text");
            this.brDialogQuanLyBaiHoc.RootFolder = Environment.SpecialFolder.MyComputer;
            this.btnSave.Location = new Point(364, 182);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Bỏ qua";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.txtQuanLyBaiHoc.Location = new Point(90, 144);
            this.txtQuanLyBaiHoc.Name = "txtQuanLyBaiHoc";
            this.txtQuanLyBaiHoc.ReadOnly = true;
            this.txtQuanLyBaiHoc.Size = new Size(308, 20);
            this.txtQuanLyBaiHoc.TabIndex = 2;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 147);
            this.label1.Name = "label1";
            this.label1.Size = new Size(76, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Chọn thư mục:";
            this.btnOpenDialog.Location = new Point(404, 143);
            this.btnOpenDialog.Name = "btnOpenDialog";
            this.btnOpenDialog.Size = new Size(35, 23);
            this.btnOpenDialog.TabIndex = 4;
            this.btnOpenDialog.Text = " ....";
            this.btnOpenDialog.UseVisualStyleBackColor = true;
            this.btnOpenDialog.Click += new EventHandler(this.btnOpenDialog_Click);
            this.btnCancel.Location = new Point(286, 182);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Bỏ qua";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(448, 206);
            base.ControlBox = false;
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOpenDialog);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.txtQuanLyBaiHoc);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.txtIntroduction);
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmQuanLyBaiHoc";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Quản lý bài học";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
