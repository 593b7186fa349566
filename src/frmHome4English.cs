/*
 * Runs the main window of a desktop English-lesson app. It finds the newest *.h4e unit file for
 * each level (E, P, I) in a temp folder beside the executable, parses it as an XML DataSet, and
 * renders one of eight lesson parts as generated HTML in a shared WebBrowser. When results are
 * requested, getExerciseData reads the radio and text inputs back out of that page into
 * exerciseData, and loadPartResult rebuilds the same part with answers, explanations and a mark.
 * The newest files also feed side pages: articles, cards, a scrolling banner and an agent tree.
 * buildUnit must run before the result view, because it sets currentPart and produces the inputs
 * being scored.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml;
using System.Configuration;

namespace Home4English
{
	/// <summary>
	/// Borderless main form, since InitializeComponent sets FormBorderStyle to None. Window
	/// dragging, minimise, maximise and close are therefore done by its own picture-box handlers
	/// rather than by a system title bar.
	/// </summary>
	public class frmHome4English : System.Windows.Forms.Form 
	{
		/// <summary>
		/// True only between a MouseDown and the next MouseUp on one of the drag surfaces;
		/// MouseMove moves the form only while it is set.
		/// </summary>
		private bool mouse_is_down;
		/// <summary>
		/// Point where the button went down, measured from the form's top-left corner. MouseMove
		/// subtracts it from the screen cursor position so the grabbed spot stays under the cursor.
		/// </summary>
		private Point mouse_pos;

        /// <summary>
        /// Either "E", "P" or "I" from the level buttons, or the chosen file's whole name in
        /// old-unit mode. getUnitFile uses it as the file-name prefix and loadPart reads only its
        /// first character.
        /// </summary>
        public static string currentLevel;
        public static string currentFile;
        /// <summary>
        /// Full path of the file picked in gotoLearnOldUnit; getUnitFile returns it unchanged while
        /// isOldUnitLearning is true.
        /// </summary>
        public static string currentFileFullPath;
        /// <summary>
        /// Switches getUnitFile to the hand-picked file and makes buildUnit and butViewResult skip
        /// the four-day age check. Only the three level buttons set it back to false.
        /// </summary>
        public static bool isOldUnitLearning = false;
        /// <summary>
        /// Part number 1 to 8 last passed to buildUnit; butViewResult reuses it so the result page
        /// matches the part on screen.
        /// </summary>
        private int currentPart;
        /// <summary>
        /// Running count of fill-gap rows rendered during one loadPartResult pass. The n-th row is
        /// compared with key fg_n, which comes from the input named txtFillGap_n_.
        /// </summary>
        private int fillgapIndex;
        /// <summary>
        /// Number of correct answers found by the *Result builders; reset at the start of
        /// loadPartResult and read by buildTestContentResult afterwards.
        /// </summary>
        private int mark;
        /// <summary>
        /// Question count of the last result pass (the final index), used as the denominator in the
        /// score line.
        /// </summary>
        private int totalQuestion;
        /// <summary>
        /// Learner answers keyed abcd_&lt;id&gt;, cw_&lt;id&gt;, tf_&lt;id&gt; or fg_&lt;n&gt;. The
        /// value is the checked radio's letter or the typed text, with "" meaning no answer; it is
        /// created once in the Load handler and cleared on each read.
        /// </summary>
        private NameValueCollection exerciseData;
        /// <summary>
        /// Guards butUpdate_Click so only one update dialog is open at a time.
        /// </summary>
        private bool showUpdated;
        /// <summary>
        /// Shared generator used to shuffle the order of multiple-choice options each time a
        /// question is rendered.
        /// </summary>
        private static Random random = new Random();

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.PictureBox picOnOff;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.PictureBox pictureBox10;
        private System.Windows.Forms.PictureBox pictureBox11;
        private System.Windows.Forms.PictureBox pictureBox12;
        private System.Windows.Forms.PictureBox pictureBox13;
        private System.Windows.Forms.PictureBox pictureBox14;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.PictureBox pictureBox15;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.PictureBox pictureBox16;
        private System.Windows.Forms.PictureBox pictureBox17;
        private System.Windows.Forms.Panel panelStudy;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.PictureBox pictureBox18;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.PictureBox pictureBox20;
        private System.Windows.Forms.PictureBox pictureBox19;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label lblUnitPath;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuShow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuUpdateLocal;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem menuTrayExit;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.PictureBox pictureBox21;
        private System.Windows.Forms.PictureBox butIntroduction;
        private System.Windows.Forms.PictureBox butICard;
        private System.Windows.Forms.PictureBox butUpdate;
        private System.Windows.Forms.PictureBox butGuidle;
        private System.Windows.Forms.PictureBox pictureBox22;
        private System.Windows.Forms.PictureBox btnTinKhuyenMai;
        private System.Windows.Forms.PictureBox btnTriThucMoi;
        private System.Windows.Forms.PictureBox btnElementary;
        private System.Windows.Forms.PictureBox butUnitIntroduction;
        private System.Windows.Forms.PictureBox butTranslateExample;
        private System.Windows.Forms.PictureBox butUnitListenRepeat;
        private System.Windows.Forms.PictureBox butUnitListen;
        private System.Windows.Forms.PictureBox butUnitGrammar;
        private System.Windows.Forms.PictureBox butUnitVocabulary;
        private System.Windows.Forms.Panel panelStudyContent;
        private System.Windows.Forms.PictureBox butListenExercise;
        private System.Windows.Forms.PictureBox butFillgap;
        private System.Windows.Forms.Panel panelViewResult;
        private System.Windows.Forms.PictureBox butViewResult;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.WebBrowser wb;
        private System.Windows.Forms.Panel panelStudyContentSub;
        private System.Windows.Forms.Timer timerNetworkDetect;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panelViewUnitList;
        private System.Windows.Forms.PictureBox btnAgentSystem;
        private System.Windows.Forms.PictureBox btnHoiDap;
        private System.Windows.Forms.TreeView tvHeThongDaiLy;
        private System.Windows.Forms.WebBrowser wbAgentDetailInfo;
        private System.Windows.Forms.WebBrowser wbBanner;
        private System.Windows.Forms.PictureBox btnPreIntermediate;
        private System.Windows.Forms.PictureBox btnIntermediate;
        private System.Windows.Forms.PictureBox btnHocBaiCu;
        private System.Windows.Forms.PictureBox btnQuanLyBaiHoc;

		#region Constructor

		/// <summary>
		/// Creates the controls and wires every event handler; nothing else in the form works
		/// before this runs.
		/// </summary>
		public frmHome4English()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Deletes a file and ignores every failure. Callers pass "" (for example, the first
		/// comparison in getUnitFile); File.Delete throws on an empty path and the exception is
		/// swallowed here.
		/// </summary>
		private static void deleteFile(string filename)
		{
			try
			{
				System.IO.File.Delete(filename);
			}
			catch
			{}
		}

		#endregion

		#region ButtonEvents

		/// <summary>
		/// Close button. It ends the whole application rather than only this form, so the tray icon
		/// goes away too.
		/// </summary>
		private void pictureBox14_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Minimise button.
		/// </summary>
		private void pictureBox12_Click(object sender, System.EventArgs e)
		{
			this.WindowState = FormWindowState.Minimized;
		}

		/// <summary>
		/// Toggles between maximised and normal size. It is also wired to the DoubleClick of the
		/// drag surfaces, like a title-bar double-click.
		/// </summary>
		private void pictureBox13_Click(object sender, System.EventArgs e)
		{
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            else
            {
                this.WindowState = FormWindowState.Maximized;
            }
		}

        /// <summary>
        /// Shows the general content view. wb is moved between panelContent and
        /// panelStudyContentSub, so each view must reset wb.Parent before writing DocumentText, or
        /// the page would appear in a hidden panel.
        /// </summary>
        private void setPanelDisplay()
        {
            panelViewUnitList.Visible = false;
            panelContent.Visible = true;
            panelStudy.Visible = false;
            wb.Parent = panelContent;
            panelContent.Dock = DockStyle.Fill;
        }

        private void setPanelTestViewUnitList()
        {
        }


        /// <summary>
        /// Agent view: hides both content panels, leaving only the tree and the agent detail
        /// browser visible. wb is parked in the hidden panelContent.
        /// </summary>
        private void setPanelViewAgentSystem()
        {
            wb.Parent = panelContent;
            panelContent.Visible = false;
            panelStudy.Visible = false;
            panelViewUnitList.Visible = false;
            tvHeThongDaiLy.Visible = true;
        }

        /// <summary>
        /// Shows the study view and highlights the button for partIndex. The mapping is 1
        /// introduction, 2 vocabulary, 3 grammar, 4 butListenExercise, 5 butUnitListen, 6 fill-gap,
        /// 7 listen-repeat and 8 translate example, matching the click handlers below. Any other
        /// value leaves every button unhighlighted.
        /// </summary>
        private void setPanelStudy(int partIndex)
        {
            panelViewUnitList.Visible = false;
            panelContent.Visible = false;
            panelStudy.Visible = true;
            panelStudy.Dock = DockStyle.Fill;
            if (partIndex == 1)
            {
                butUnitIntroduction.Image = Properties.Resources.UnitIntroductionSelected;
            }
            else
            {
                butUnitIntroduction.Image = Properties.Resources.UnitIntroduction;
            }
            if (partIndex == 2)
            {
                butUnitVocabulary.Image = Properties.Resources.UnitVocabularySelected;
            }
            else
            {
                butUnitVocabulary.Image = Properties.Resources.UnitVocabulary;
            }
            if (partIndex == 3)
            {
                butUnitGrammar.Image = Properties.Resources.UnitGrammarSelected;
            }
            else
            {
                butUnitGrammar.Image = Properties.Resources.UnitGrammar;
            }
            if (partIndex == 4)
            {
                butListenExercise.Image = Properties.Resources.UnitListenExerciseSelected;
            }
            else
            {
                butListenExercise.Image = Properties.Resources.UnitListenExercise;
            }
            if (partIndex == 5)
            {
                butUnitListen.Image = Properties.Resources.UnitListenSelected;
            }
            else
            {
                butUnitListen.Image = Properties.Resources.UnitListen;
            }
            if (partIndex == 6)
            {
                butFillgap.Image = Properties.Resources.UnitFillgapSelected;
            }
            else
            {
                butFillgap.Image = Properties.Resources.UnitFillgap;
            }
            if (partIndex == 7)
            {
                butUnitListenRepeat.Image = Properties.Resources.UnitListenRepeatSelected;
            }
            else
            {
                butUnitListenRepeat.Image = Properties.Resources.UnitListenRepeat;
            }
            if (partIndex == 8)
            {
                butTranslateExample.Image = Properties.Resources.UnitTranslateExampleSelecte;
            }
            else
            {
                butTranslateExample.Image = Properties.Resources.UnitTranslateExample;
            }
        }

		/// <summary>
		/// Records where the press happened in form coordinates: the control's offset inside the
		/// form plus the cursor offset inside the control.
		/// </summary>
		private void pictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.mouse_pos = this.getLocation(sender);
			this.mouse_pos.X += e.X;
			this.mouse_pos.Y += e.Y;
			this.mouse_is_down = true;
		}

		/// <summary>
		/// Adds up Location values up the parent chain until the Form is reached. For example,
		/// pictureBox11 at (167,19) inside panel6 (0,0), panel4 (392,0), panel3 (0,0) and panel2
		/// (136,0) gives (695,19). The sender must be a Control placed inside a Form.
		/// </summary>
		private Point getLocation(object sender)
		{
			Control c = sender as Control;

			Point current = c.Location;

			Control parent = c.Parent;

			// Stops at the form itself, because the form's own Location is in screen coordinates
			// and must not be added.
			while (!(parent is Form))
			{
				current.X += parent.Location.X;
				current.Y += parent.Location.Y;

				parent = parent.Parent;
			}

			return current;
		}

		private void pictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.mouse_is_down = false;
		}

		/// <summary>
		/// Moves the form so the grabbed point follows the cursor. With the cursor at screen
		/// (800,300) and mouse_pos (695,19), the form goes to (105,281).
		/// </summary>
		private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.mouse_is_down)
			{
				Point point = Cursor.Position;
				point.X -= this.mouse_pos.X;
				point.Y -= this.mouse_pos.Y;

				this.Location = point;
			}
		}

        /// <summary>
        /// Shows the contact page from a resource string in the general content view.
        /// </summary>
        private void pictureBox8_Click(object sender, System.EventArgs e)
        {
            setPanelDisplay();
            wb.DocumentText = Home4English.Properties.Resources.ContactInfo;
        }

        /// <summary>
        /// Tray menu item; shows and raises the form, which may be hidden or behind other windows.
        /// </summary>
        private void menuShow_Click(object sender, System.EventArgs e)
        {
            this.Show();
            this.BringToFront();
        }

        private void menuTrayExit_Click(object sender, System.EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Tray "update" item; goes through butUpdate_Click so the single-dialog guard still
        /// applies.
        /// </summary>
        private void mnuUpdateLocal_Click(object sender, System.EventArgs e)
        {
            this.butUpdate_Click(sender, e);
        }

        private void notifyIcon1_DoubleClick(object sender, System.EventArgs e)
        {
            this.Show();
            this.BringToFront();
        }

        /// <summary>
        /// Opens the portal address in the default browser through the shell.
        /// </summary>
        private void pictureBox9_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.learning-portal.example");
        }

        private void butIntroduction_Click(object sender, System.EventArgs e)
        {
            setPanelDisplay();
            wb.DocumentText = Home4English.Properties.Resources.Intro103;
        }

        private void butGuidle_Click(object sender, System.EventArgs e)
        {
            setPanelDisplay();
            wb.DocumentText = Home4English.Properties.Resources.Guidle;
        }

        /// <summary>
        /// Option 2 makes buildDynamicContent list every row as a card instead of showing one
        /// article.
        /// </summary>
        private void butICard_Click(object sender, System.EventArgs e)
        {
            buildDynamicContent("tbl_the_hoc_online", "Các loại thẻ học Online", 2);
        }

        private void butICardLogo_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.learning-portal.example");
        }

        /// <summary>
        /// Startup order: the version check, then the welcome page, then the lesson freshness
        /// prompt, then an immediate network status check, then backup settings. If the
        /// WeeklyLesson client says this build is not the latest, the form warns, closes, opens the
        /// product site and stops. Any exception from that client is ignored, so the app still
        /// starts when the service cannot be reached.
        /// </summary>
        private void frmHome4English_Load(object sender, System.EventArgs e)
        {
            try
            {
                vn.com.ralrenor.www.WeeklyLesson update = new vn.com.ralrenor.www.WeeklyLesson();
                // Application.ProductVersion is sent to the service; the result decides whether
                // the app may run at all.
                if (!update.isLastVersion(Application.ProductVersion))
                {
                    MessageBox.Show("WARNING: Quý khách vui lòng cập nhật phiên bản mới nhất của phần mềm Home4English!", "Sunrise Learning - Home4English", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Close();
                    System.Diagnostics.Process.Start("http://www.product-site.example/");
                    return;
                }
            }
            catch
            {
            }
            showUpdated = false;
            this.Text = "Sunrise Learning - Home4English " + Application.ProductVersion;
            // Must exist before the first getExerciseData call, which clears and fills it.
            exerciseData = new NameValueCollection();
            setPanelDisplay();
            wb.DocumentText = Properties.Resources.Welcome;
            // Offers the update dialog when needUpdate finds the last recorded update is more than
            // two days old.
            if (needUpdate())
            {
                DialogResult result = MessageBox.Show("WARNING: Quý khách vui lòng cập nhật bài học mới nhất!", "Sunrise Learning - Home4English", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.OK)
                {
                    butUpdate_Click(sender, e);
                }
            }
            // Runs the timer handler once straight away so the online/offline icon is right before
            // the first 10-second tick.
            this.timerNetworkDetect_Tick(sender,e);

            // Makes sure the BackUpH4E setting points to a folder before buildUnit tries to copy
            // unit files into it.
            setBackUpDataConfig();
        }

        /// <summary>
        /// Reads "lastupdate" from a version-specific key under HKLM. When the key is missing,
        /// OpenSubKey returns null, the GetValue call throws, and the catch falls back to three
        /// days ago. A missing value uses the same three-day default. If the last update was three
        /// days ago, now minus two days is later, so the result is true; after a one-day-old update
        /// it is false.
        /// </summary>
        private bool needUpdate()
        {
            Microsoft.Win32.RegistryKey key;
            DateTime lastUpdate;
            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Global Education\\Home4English " + Application.ProductVersion);
            try
            {
                // Convert.ToDateTime parses the stored text with the current culture, so the value
                // must be in a format that culture accepts; otherwise the catch applies the
                // three-day default.
                lastUpdate = Convert.ToDateTime(key.GetValue("lastupdate", System.DateTime.Now.AddDays(-3)));
                key.Close();
            }
            catch
            {
                lastUpdate = DateTime.Now.AddDays(-3);
            }
            return DateTime.Now.AddDays(-2) > lastUpdate;
        }


        /// <summary>
        /// Shows the update form modally and clears the flag when it closes. A second call made
        /// while it is still open, such as from the tray menu, only brings this form to the front.
        /// </summary>
        private void butUpdate_Click(object sender, System.EventArgs e)
        {
            if (!showUpdated)
            {
                showUpdated = true;
                frmUpdate update = new frmUpdate();
                // ShowDialog blocks until the update form closes, which is why resetting the flag
                // on the next line is enough.
                update.ShowDialog();
                showUpdated = false;
            }
            else
            {
                this.Show();
                this.BringToFront();
            }
        }

        /// <summary>
        /// Loads the unit file and shows part partIndex. A file is used when it is an old-unit
        /// pick, or when its online_date plus four days is not yet past. For example, a unit online
        /// five days ago is rejected, one online three days ago is shown. On any failure the
        /// learner is asked to update; the file is deleted first unless isKept is true.
        /// </summary>
        private void buildUnit(int partIndex)
        {
            this.Cursor = Cursors.WaitCursor;
            bool isValidated = false;
            // isKept starts true in old-unit mode so a picked file is never deleted. For current
            // units it becomes true only once the age check passes.
            bool isKept = isOldUnitLearning;
            currentPart = partIndex;
            String filename = getUnitFile();
            if (!filename.Equals(""))
            {
                // decryptFile returns the raw bytes, or null if reading fails. loadData then
                // returns a DataSet with no tables, which is tested next.
                DataSet data = loadData(decryptFile(filename));
                if (data.Tables.Count != 0)
                {
                    // The copy to the backup folder happens before the age check, so even a
                    // rejected unit is backed up. Exceptions from backUpData are not caught here.
                    backUpData(filename);
                    DateTime onlineDate = Convert.ToDateTime(data.Tables["tbl_course_unit"].Rows[0]["online_date"]);
                    if (!isOldUnitLearning)
                    {
                        // A current unit is accepted while online_date + 4 days is still at or
                        // after now.
                        if (!(onlineDate.AddDays(4) < DateTime.Now))
                        {
                            isKept = true;
                            if (loadPart(partIndex, data))
                            {
                                setPanelStudy(partIndex);
                                isValidated = true;
                            }
                        }
                    }
                    else
                    {
                        if (loadPart(partIndex, data))
                        {
                            setPanelStudy(partIndex);
                            isValidated = true;
                        }
                    }
                }
            }
            this.Cursor = Cursors.Default;
            if (!isValidated)
            {
                // A rejected current unit is removed from the temp folder, so the next getUnitFile
                // call falls back to whatever file remains.
                if (!isKept) deleteFile(filename);
                DialogResult result = MessageBox.Show("WARNING: Quý khách vui lòng cập nhật bài học mới nhất!", "Sunrise Learning - Home4English", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.OK)
                {
                    this.butUpdate_Click(null, null);
                }
            }
        }


        /// <summary>
        /// Builds the breadcrumb and the HTML for one part. The part row is selected by sort_order
        /// equal to partIndex, then filled in one of two layouts. course_structure_id "0" means
        /// each part-data row names a module and one item id. Otherwise each structure-detail row
        /// pulls every module row matching the part and detail ids. index numbers questions across
        /// the whole page. Any exception, such as a missing table or no part row, makes the method
        /// return false.
        /// </summary>
        private bool loadPart(int partIndex, DataSet ds)
        {
            bool isSucess = true;

            try
            {
                string unitName = ds.Tables["tbl_course_unit"].Rows[0]["name"].ToString();
                // Only the first character is used, so in old-unit mode the chosen file's name
                // decides the level label. Any other letter leaves the label's current text in
                // place, and the unit name is appended to it.
                string level = currentLevel.Substring(0, 1);
                switch (level)
                {
                    case "E":
                        lblUnitPath.Text = "Elementary >> ";
                        break;
                    case "P":
                        lblUnitPath.Text = "Pre-Intermediate >> ";
                        break;
                    case "I":
                        lblUnitPath.Text = "Intermediate >> ";
                        break;
                    default:
                        break;
                }

                lblUnitPath.Text += unitName;

                DataTable tblPart = ds.Tables["tbl_course_unit_part"];
                // DataTable.Select expression; sort_order is compared as a number, and drParts[0]
                // throws if no row matches.
                DataRow[] drParts = tblPart.Select("sort_order=" + partIndex);
                lblUnitPath.Text += " >> " + drParts[0]["name"];

                string course_structure_id = drParts[0]["course_structure_id"].ToString();
                string course_part_id = drParts[0]["course_part_id"].ToString();
                string innerContent = "";
                int index = 0;
                // "0" selects the per-item layout; any other id is looked up in
                // tbl_course_structure_detail.
                if (course_structure_id == "0")
                {
                    DataTable tbData = ds.Tables["tbl_course_unit_part_data"];
                    drParts = tbData.Select("course_part_id=" + course_part_id, "sort_order ASC");
                    foreach (DataRow row in drParts)
                    {
                        string module_id = row["module_id"].ToString();
                        string data_id = row["data_id"].ToString();

                        switch (module_id)
                        {
                            case "1":  //ABCD
                                // Pre-increment, so the first question on the page is numbered 1
                                // and the number is also used for row striping.
                                innerContent += buildABCDContent(ds, data_id, ++index);
                                break;
                            case "2":  //CW
                                innerContent += buildCWContent(ds, data_id, ++index);
                                break;
                            case "3":  //Content
                                innerContent += buildContent(ds, data_id);
                                break;
                            case "4":  //Fill gap
                                // Fill-gap answers come from inputs already inside content text
                                // (see buildContent), so here only the question count advances.
                                index++;
                                break;
                            case "5":  //True - False
                                innerContent += buildTFContent(ds, data_id, ++index);
                                break;
                            case "6":  //Media
                                innerContent += buildMediaContent(ds, data_id);
                                // The scrolling banner is loaded only for part 1, and only in this
                                // per-item layout.
                                if (partIndex == 1)
                                {
                                    wbBanner.DocumentText = buildBanner();
                                }
                                break;
                            case "7":  //Listen, Repeat, Record
                                innerContent += buildListenRepeatContent(ds, data_id);
                                break;
                                
                        }
                    }
                }
                else
                {
                    // Structure-detail rows are read in sort_order, and each block adds all its
                    // matching module rows.
                    DataTable tbStructData = ds.Tables["tbl_course_structure_detail"];
                    drParts = tbStructData.Select("course_structure_id=" + course_structure_id, "sort_order ASC");
                    foreach (DataRow row in drParts)
                    {
                        string course_structure_detail_id = row["course_structure_detail_id"].ToString();
                        string module_id = row["module_id"].ToString();

                        switch (module_id)
                        {
                            case "1":  //ABCD
                                // The current count goes in and the count after the block's rows
                                // comes back. With index 3 and two matching rows, they are
                                // numbered 4 and 5, and index becomes 5.
                                innerContent += buildABCDContent(ds, course_part_id, course_structure_detail_id, index, out index);
                                break;
                            case "2":  //CW
                                innerContent += buildCWContent(ds, course_part_id, course_structure_detail_id, index, out index);
                                break;
                            case "3":  //Content
                                innerContent += buildContent(ds, course_part_id, course_structure_detail_id);
                                break;
                            case "4":  //Fill gap
                                index++;
                                break;
                            case "5":  //True - False
                                innerContent += buildTFContent(ds, course_part_id, course_structure_detail_id, index, out index);
                                break;
                            case "6":  //Media
                                innerContent += buildMediaContent(ds, course_part_id, course_structure_detail_id);
                                break;
                            case "7":  //Listen, Repeat, Record
                                innerContent += buildListenRepeatContent(ds, course_part_id, course_structure_detail_id);
                                break;
                                
                        }
                    }
                }
                // The result button appears only when the part contains at least one question,
                // including fill-gap items.
                if (index > 0)
                {
                    panelViewResult.Visible = true;
                }
                else
                {
                    panelViewResult.Visible = false;
                }
                innerContent = buildHtml(innerContent);
                // wb is moved into the study panel before its text is set, so the page appears in
                // the visible view.
                wb.Parent = panelStudyContentSub;
                wb.DocumentText = innerContent;
            }
            catch
            {
                isSucess = false;
            }
            return isSucess;
        }

        /// <summary>
        /// Rebuilds the part with answers and marks, using the same traversal as loadPart but with
        /// the *Result builders. Fill-gap rows are rendered here from tbl_course_module_fillgap.
        /// exerciseData must already hold the learner's answers. The score line is added after the
        /// traversal, since mark is only final then. Exceptions give false.
        /// </summary>
        private bool loadPartResult(int partIndex, DataSet ds)
        {
            bool isSucess = true;

            try
            {
                DataTable tblPart = ds.Tables["tbl_course_unit_part"];
                DataRow[] drParts = tblPart.Select("sort_order=" + partIndex);

                string course_structure_id = drParts[0]["course_structure_id"].ToString();
                string course_part_id = drParts[0]["course_part_id"].ToString();
                string innerContent = "";
                // Both counters restart for each result page; fillgapIndex must start at 0 so the
                // first fill-gap row matches fg_1.
                fillgapIndex = 0;
                int index = 0;
                mark = 0;
                if (course_structure_id == "0")
                {
                    DataTable tbData = ds.Tables["tbl_course_unit_part_data"];
                    drParts = tbData.Select("course_part_id=" + course_part_id, "sort_order ASC");
                    foreach (DataRow row in drParts)
                    {
                        string module_id = row["module_id"].ToString();
                        string data_id = row["data_id"].ToString();

                        switch (module_id)
                        {
                            case "1":  //ABCD
                                innerContent += buildABCDContentResult(ds, data_id, ++index);
                                break;
                            case "2":  //CW
                                innerContent += buildCWContentResult(ds, data_id, ++index);
                                break;
                            case "3":  //Content
                                innerContent += buildContent(ds, data_id);
                                break;
                            case "4":  //Fill gap
                                innerContent += buildFillgapContentResult(ds, data_id, ++index);
                                break;
                            case "5":  //True - False
                                innerContent += buildTFContentResult(ds, data_id, ++index);
                                break;
                            case "6":  //Media
                                innerContent += buildMediaContent(ds, data_id);
                                break;
                            case "7":  //Listen, Repeat, Record
                                innerContent += buildListenRepeatContent(ds, data_id);
                                break;
                                
                        }
                    }
                }
                else
                {
                    DataTable tbStructData = ds.Tables["tbl_course_structure_detail"];
                    drParts = tbStructData.Select("course_structure_id=" + course_structure_id, "sort_order ASC");
                    foreach (DataRow row in drParts)
                    {
                        string course_structure_detail_id = row["course_structure_detail_id"].ToString();
                        string module_id = row["module_id"].ToString();

                        switch (module_id)
                        {
                            case "1":  //ABCD
                                innerContent += buildABCDContentResult(ds, course_part_id, course_structure_detail_id, index, out index);
                                break;
                            case "2":  //CW
                                innerContent += buildCWContentResult(ds, course_part_id, course_structure_detail_id, index, out index);
                                break;
                            case "3":  //Content
                                innerContent += buildContent(ds, course_part_id, course_structure_detail_id);
                                break;
                            case "4":  //Fill gap
                                innerContent += buildFillgapContentResult(ds, course_part_id, course_structure_detail_id, index, out index);
                                break;
                            case "5":  //True - False
                                innerContent += buildTFContentResult(ds, course_part_id, course_structure_detail_id, index, out index);
                                break;
                            case "6":  //Media
                                innerContent += buildMediaContent(ds, course_part_id, course_structure_detail_id);
                                break;
                            case "7":  //Listen, Repeat, Record
                                innerContent += buildListenRepeatContent(ds, course_part_id, course_structure_detail_id);
                                break;
                                
                        }
                    }
                }
                panelViewResult.Visible = false;
                // With five questions and three correct answers, mark is 3, totalQuestion is 5,
                // and the summary reads 3/5.
                totalQuestion = index;
                // The summary is prepended only now, because mark and totalQuestion are final only
                // after every row has been scored.
                innerContent = buildTestContentResult() + innerContent;
                innerContent = buildHtml(innerContent);
                wb.Parent = panelStudyContentSub;
                wb.DocumentText = innerContent;
            }
            catch
            {
                isSucess = false;
            }
            return isSucess;
        }

        /// <summary>
        /// Builds the score banner as one table row. It reads mark and totalQuestion, so it must be
        /// called after the traversal, and it stamps the current local time as dd/MM/yyyy HH:mm:ss.
        /// </summary>
        private string buildTestContentResult()
        {
            string innerContent = "";
            innerContent = "<b>Quý khách thân mến</b><br/>Dưới đây là kết quả và đáp án bài luyện tập của quý khách vào thời điểm: ";
            innerContent = innerContent + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            innerContent = innerContent + "<br/>Bài làm của bạn được <b>" + mark + "/" + totalQuestion + "</b>";
            innerContent = "<tr><td><table style=\"width: 100%; padding-left: 10px;\" border=\"0\"><tr><td width='5'>&nbsp;</td><td align='center' style='background-color: #cae6ca'>" + innerContent + "</td><td width='5'>&nbsp;</td></tr></table></td></tr>";
            return innerContent;
        }

        /// <summary>
        /// Renders every media row for the given part and structure detail, in the table's order.
        /// </summary>
        private string buildMediaContent(DataSet ds, string partID, string structureDetailID)
        {
            DataTable tb = ds.Tables["tbl_course_module_media"];
            DataRow[] dr = tb.Select("(course_part_id=" + partID + ") AND (course_structure_detail_id=" + structureDetailID + ")");
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildMediaContent(row,"media_url", false);
            }
            return innerContent;
        }

        /// <summary>
        /// Looks up a media row by id and renders only the first match; no match gives "".
        /// </summary>
        private string buildMediaContent(DataSet ds, string mediaID)
        {
            DataTable tb = ds.Tables["tbl_course_module_media"];
            DataRow[] dr = tb.Select("course_module_media_id=" + mediaID);
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildMediaContent(row,"media_url", false);
                break;
            }
            return innerContent;
        }

        /// <summary>
        /// Writes the row's media_data bytes to a temp file unless one with that path exists, then
        /// picks the HTML by extension. The url argument names the column holding the path:
        /// media_url, or image_url for articles and banners. The bytes always come from media_data.
        /// For example, "pics/Unit1.PNG" becomes &lt;temp&gt;\h4e\Unit1.PNG, and the extension
        /// ".png" selects an image tag.
        /// </summary>
        private string buildMediaContent(DataRow drMedia, string url, bool isChangedSize)
        {
            String mediaURL = drMedia[url].ToString();
            string filename = getTempFile(mediaURL);
            // A file already at that path is reused as is, so two rows whose URLs end in the same
            // file name share the first file written.
            if (!File.Exists(filename))
            {
                createFile((byte[])drMedia["media_data"], filename);
            }
            // ".wmv" gives the video player and jpg/gif/png give an image. Every other extension,
            // including none, gives the audio player.
            string ext = Path.GetExtension(filename).ToLower();
            if (ext.Equals(".wmv"))
            {
                return buildWMVControl(filename);
            }
            else if (ext.Equals(".jpg") || ext.Equals(".gif") || ext.Equals(".png"))
            {
                return buildImage(filename, isChangedSize);
            }
            else
            {
                return buildWMAControl(filename);
            }
        }

        /// <summary>
        /// Embeds an ActiveX player object 290×308 pixels with autoStart off, pointed at the local
        /// temp file, and wraps it in a table row.
        /// </summary>
        private string buildWMVControl(string url)
        {
            string wmvControl = "<object classid=\"clsid:6BF52A52-394A-11d3-B153-00C04F79FAA6\" height=\"308\" visible=\"true\" width=\"290\"><param name=\"URL\" value=\"" + url + "\"/><param name=\"rate\" value=\"1\"/><param name=\"balance\" value=\"0\"/><param name=\"currentPosition\" value=\"0\"/><param name=\"defaultFrame\" value=\"\"/><param name=\"autoStart\" value=\"0\"/><param name=\"currentMarker\" value=\"0\"/><param name=\"invokeURLs\" value=\"-1\"/><param name=\"baseURL\" value=\"\"/><param name=\"volume\" value=\"100\"/><param name=\"mute\" value=\"0\"/><param name=\"uiMode\" value=\"full\"/><param name=\"stretchToFit\" value=\"0\"/><param name=\"windowlessVideo\" value=\"0\"/><param name=\"enabled\" value=\"-1\"/><param name=\"enableContextMenu\" value=\"0\"/><param name=\"fullScreen\" value=\"0\"/><param name=\"SAMIStyle\" value=\"\"/><param name=\"SAMILang\" value=\"\"/><param name=\"SAMIFilename\" value=\"\"/><param name=\"captioningID\" value=\"\"/><param name=\"enableErrorDialogs\" value=\"0\"/><param name=\"_cx\" value=\"9128\"/><param name=\"_cy\" value=\"1588\"/></object>";
            return "<tr><td>" + wmvControl + "</td></tr>";
        }

        /// <summary>
        /// Same player classid as the video variant, 300×45 pixels with controls shown, for audio
        /// and any unrecognised extension.
        /// </summary>
        private string buildWMAControl(string url)
        {
            string wmaControl = "<object classid=\"clsid:6BF52A52-394A-11d3-B153-00C04F79FAA6\" height=\"45\" visible=\"true\" width=\"300\"><param name=\"URL\" value=\"" + url + "\" /><param name=\"autoStart\" value=\"0\" /><param name=\"windowlessVideo\" value=\"1\" /><param name=\"showControls\" value=\"1\" /><param name=\"showstatusbar\" value=\"0\" /><param name=\"enableContextMenu\" value=\"0\" /></object>";
            return "<tr><td>" + wmaControl + "</td></tr>";
        }

        /// <summary>
        /// When isChangedSize is true, width and height attributes from changeSizeOfImage are
        /// added; if that returns "", the image keeps its natural size.
        /// </summary>
        private string buildImage(string url, bool isChangedSize)
        {
            if (isChangedSize) { 
                return "<tr><td><div width=\"120px\"><img src=\"" + url + "\"" + this.changeSizeOfImage(url) + " style=\"border-width: 0px;\"></div></td></tr>";
            }
            else
            {
                return "<tr><td><div width=\"120px\"><img src=\"" + url + "\" style=\"border-width: 0px;\"></div></td></tr>";
            }
        }

        /// <summary>
        /// FileMode.CreateNew throws if the file already exists, so callers check File.Exists
        /// first.
        /// </summary>
        private void createFile(byte[] data, string filename)
        {
            FileStream stream = new FileStream(filename, System.IO.FileMode.CreateNew, System.IO.FileAccess.ReadWrite);
            stream.Write(data, 0, data.Length);
            stream.Close();
        }

        /// <summary>
        /// Listen-repeat rows for a part and structure detail; each renders its media followed by
        /// its text.
        /// </summary>
        private string buildListenRepeatContent(DataSet ds, string partID, string structureDetailID)
        {
            DataTable tb = ds.Tables["tbl_course_module_listen_repeat"];
            DataRow[] dr = tb.Select("(course_part_id=" + partID + ") AND (course_structure_detail_id=" + structureDetailID + ")");
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildListenRepeatContent(row);
            }
            return innerContent;
        }

        /// <summary>
        /// By-id lookup; only the first matching row is rendered.
        /// </summary>
        private string buildListenRepeatContent(DataSet ds, string listenRepeatID)
        {
            DataTable tb = ds.Tables["tbl_course_module_listen_repeat"];
            DataRow[] dr = tb.Select("course_module_listen_repeat_id=" + listenRepeatID);
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildListenRepeatContent(row);
                break;
            }
            return innerContent;
        }

        /// <summary>
        /// Same file handling and extension choice as buildMediaContent, followed by a second row
        /// holding the item's content HTML as stored.
        /// </summary>
        private string buildListenRepeatContent(DataRow dr)
        {
            string ret = "";
            String mediaURL = dr["media_url"].ToString();
            string filename = getTempFile(mediaURL);
            if (!File.Exists(filename))
            {
                createFile((byte[])dr["media_data"], filename);
            }
            string ext = Path.GetExtension(filename).ToLower();
            if (ext.Equals(".wmv"))
            {
                ret += buildWMVControl(filename);
            }
            else if (ext.Equals(".jpg") || ext.Equals(".gif") || ext.Equals(".png"))
            {
                ret += buildImage(filename, false);
            }
            else
            {
                ret += buildWMAControl(filename);
            }
            // The content column is inserted without encoding, so it may carry its own markup.
            ret += "<tr><td>" + dr["content"] + "</td></tr>";
            return ret;
        }

        /// <summary>
        /// Numbers each matching multiple-choice row by pre-incrementing index and returns the
        /// final count through index2.
        /// </summary>
        private string buildABCDContent(DataSet ds, string partID, string structureDetailID, int index, out int index2)
        {
            DataTable tb = ds.Tables["tbl_course_module_abcd"];
            DataRow[] dr = tb.Select("(course_part_id=" + partID + ") AND (course_structure_detail_id=" + structureDetailID + ")");
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildABCDContent(row, ++index);
            }
            index2 = index;
            return innerContent;
        }

        private string buildABCDContentResult(DataSet ds, string partID, string structureDetailID, int index, out int index2)
        {
            DataTable tb = ds.Tables["tbl_course_module_abcd"];
            DataRow[] dr = tb.Select("(course_part_id=" + partID + ") AND (course_structure_detail_id=" + structureDetailID + ")");
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildABCDContentResult(row, ++index);
            }
            index2 = index;
            return innerContent;
        }

        /// <summary>
        /// By-id variant; the caller has already incremented index, so it is used as is.
        /// </summary>
        private string buildABCDContent(DataSet ds, string abcdID, int index)
        {
            DataTable tb = ds.Tables["tbl_course_module_abcd"];
            DataRow[] dr = tb.Select("course_module_abcd_id=" + abcdID);
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildABCDContent(row,index);
                break;
            }
            return innerContent;
        }

        private string buildABCDContentResult(DataSet ds, string abcdID, int index)
        {
            DataTable tb = ds.Tables["tbl_course_module_abcd"];
            DataRow[] dr = tb.Select("course_module_abcd_id=" + abcdID);
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildABCDContentResult(row, index);
                break;
            }
            return innerContent;
        }

        /// <summary>
        /// Renders a multiple-choice question with its options shuffled. Options A and B are always
        /// included, while C and D are added only when their text is non-empty. Radios are labelled
        /// A, B, C, D in display order, but each radio's value is the original key. For example, if
        /// the first pick is index 2, the radio labelled "A." shows the original C text with value
        /// "C". Scoring therefore compares original letters whatever the display order.
        /// </summary>
        private string buildABCDContent(DataRow dr, int index)
        {
            string innerContent = "";
            NameValueCollection answer = new NameValueCollection();
            answer.Add("A", dr["answer_a"].ToString());
            answer.Add("B", dr["answer_b"].ToString());
            if (!dr["answer_c"].ToString().Equals(""))
            {
                answer.Add("C", dr["answer_c"].ToString());
            }
            if (!dr["answer_d"].ToString().Equals(""))
            {
                answer.Add("D", dr["answer_d"].ToString());
            }
            string style = "";
            // Even-numbered questions get a light-blue background, so rows alternate.
            if ((index % 2) == 0)
            {
                style = " style='background-color: rgb(221, 236, 248);'";
            }
            String ind = dr["course_module_abcd_id"].ToString();
            innerContent = "<span style='font-weight: bold;'>" + index + ". " + dr["question"] + "</span>";
            if (!dr["answer_title"].ToString().Equals(""))
            {
                innerContent += ("<br/>" + dr["answer_title"]);
            }
            // This hidden input carries the row id; getExerciseData reads it to find the radio
            // group radABCD_<id>_ and build key abcd_<id>.
            innerContent += "<input name=\"hidABCD_" + ind +"_\" id=\"hidABCD_" + ind +"_\" value=\"" + ind +"\" type=\"hidden\"><br/>";
            // Next(Count) picks from the options still left, and each pick is removed, so no
            // option appears twice.
            int i = random.Next(answer.Count);
            innerContent += "<input id=\"radABCD_" + ind + "_A\" name=\"radABCD_" + ind + "_\" value=\"" + answer.GetKey(i) + "\" type=\"radio\"><label for=\"radABCD_" + ind + "_A\">A. " + answer[i] + "</label><br>";
            answer.Remove(answer.GetKey(i));
            i = random.Next(answer.Count);
            innerContent += "<input id=\"radABCD_" + ind + "_B\" name=\"radABCD_" + ind + "_\" value=\"" + answer.GetKey(i) + "\" type=\"radio\"><label for=\"radABCD_" + ind + "_B\">B. " + answer[i] + "</label><br>";
            answer.Remove(answer.GetKey(i));
            // Two options are always shown; C and D are shown only as long as options remain.
            if (answer.Count > 0)
            {
                i = random.Next(answer.Count);
                innerContent += "<input id=\"radABCD_" + ind + "_C\" name=\"radABCD_" + ind + "_\" value=\"" + answer.GetKey(i) + "\" type=\"radio\"><label for=\"radABCD_" + ind + "_C\">C. " + answer[i] + "</label><br>";
                answer.Remove(answer.GetKey(i));
                if (answer.Count > 0)
                {
                    i = random.Next(answer.Count);
                    innerContent += "<input id=\"radABCD_" + ind + "_D\" name=\"radABCD_" + ind + "_\" value=\"" + answer.GetKey(i) + "\" type=\"radio\"><label for=\"radABCD_" + ind + "_D\">D. " + answer[i] + "</label><br>";
                    answer.Remove(answer.GetKey(i));
                }
            }
            innerContent = "<tr><td><table style=\"width: 100%; padding-left: 10px;\" border=\"0\"><tr"+style+"><td>" + innerContent + "</td></tr></table></td></tr>";
            return innerContent;
        }

        /// <summary>
        /// Result view of a multiple-choice row: it lists options A–D in their original order, the
        /// learner's choice, the correct one and an explanation. mark rises on an exact letter
        /// match. The key abcd_&lt;id&gt; must exist in exerciseData; a missing key makes the
        /// Equals call throw, and loadPartResult then returns false.
        /// </summary>
        private string buildABCDContentResult(DataRow dr, int index)
        {
            string innerContent = "";
            string style = "";
            if ((index % 2) == 0)
            {
                style = " style='background-color: rgb(221, 236, 248);'";
            }
            String ind = dr["course_module_abcd_id"].ToString();
            innerContent = "<span style='font-weight: bold;'>" + index + ". " + dr["question"] + "</span>";
            if (!dr["answer_title"].ToString().Equals(""))
            {
                innerContent += ("<br/>" + dr["answer_title"]);
            }
            innerContent += "<br/>Các phương án lựa chọn:";
            innerContent += ("<br/>- " + dr["answer_a"]);
            innerContent += ("<br/>- " + dr["answer_b"]);
            innerContent += ("<br/>- " + dr["answer_c"]);
            innerContent += ("<br/>- " + dr["answer_d"]);
            innerContent += "<br/><b>Phương án của Quý khách: </b>";
            if (exerciseData["abcd_" + ind].Equals(""))
            {
                innerContent += "Quý khách không có câu trả lời";
            }
            else
            {
                // The stored letter picks the column, so "C" looks up answer_C; DataTable column
                // lookup falls back to a case-insensitive match, which resolves answer_c.
                innerContent += dr["answer_" + exerciseData["abcd_" + ind]].ToString();
            }
            innerContent += ("<br/><b>Đáp án đúng: </b>" + dr["answer_" + dr["correct"]]);
            // Ordinal string equality, so "" (no answer) never matches a letter.
            if (exerciseData["abcd_" + ind] == dr["correct"].ToString())
            {
                innerContent += "<br/><font color='red'>[Quý khách đã làm đúng]</font>";
                mark++;
            }
            else
            {
                innerContent += "<br/><font color='#008080'>[Quý khách đã làm sai]</font>";
            }
            innerContent += "<br/><b><u>Giải thích:</u> </b>" + dr["description"] + "<hr size='1' color='#CAE6CA'>";
            innerContent = "<tr><td><table style=\"width: 100%; padding-left: 10px;\" border=\"0\"><tr" + style + "><td>" + innerContent + "</td></tr></table></td></tr>";

            return innerContent;
        }

        /// <summary>
        /// Numbers each matching choose-wrong row and returns the final count through index2.
        /// </summary>
        private string buildCWContent(DataSet ds, string partID, string structureDetailID, int index, out int index2)
        {
            DataTable tb = ds.Tables["tbl_course_module_choose_wrong"];
            DataRow[] dr = tb.Select("(course_part_id=" + partID + ") AND (course_structure_detail_id=" + structureDetailID + ")");
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildCWContent(row, ++index);
            }
            index2 = index;
            return innerContent;
        }

        private string buildCWContentResult(DataSet ds, string partID, string structureDetailID, int index, out int index2)
        {
            DataTable tb = ds.Tables["tbl_course_module_choose_wrong"];
            DataRow[] dr = tb.Select("(course_part_id=" + partID + ") AND (course_structure_detail_id=" + structureDetailID + ")");
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildCWContentResult(row, ++index);
            }
            index2 = index;
            return innerContent;
        }

        private string buildCWContent(DataSet ds, string cwID, int index)
        {
            DataTable tb = ds.Tables["tbl_course_module_choose_wrong"];
            DataRow[] dr = tb.Select("course_module_choose_wrong_id=" + cwID);
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildCWContent(row, index);
                break;
            }
            return innerContent;
        }

        private string buildCWContentResult(DataSet ds, string cwID, int index)
        {
            DataTable tb = ds.Tables["tbl_course_module_choose_wrong"];
            DataRow[] dr = tb.Select("course_module_choose_wrong_id=" + cwID);
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildCWContentResult(row, index);
                break;
            }
            return innerContent;
        }

        /// <summary>
        /// Renders a choose-wrong question: the question text followed by four bare radios A–D,
        /// with no option text, for picking a letter. The hidden input lets getExerciseData find
        /// the group radCW_&lt;id&gt;_.
        /// </summary>
        private string buildCWContent(DataRow dr, int index)
        {
            string innerContent = "";
            string style = "";
            if ((index % 2) == 0)
            {
                style = " style='background-color: rgb(221, 236, 248);'";
            }
            String ind = dr["course_module_choose_wrong_id"].ToString();
            innerContent = "<span style='font-weight: bold;'>" + index + ". " + dr["question"] + "</span>";
            innerContent += "<input name=\"hidCW_" + ind + "_\" id=\"hidCW_" + ind + "_\" value=\"" + ind + "\" type=\"hidden\"><br/>";
            // Options always use the fixed values A–D with no shuffling, unlike the
            // multiple-choice builder.
            string answers = "<td style='width: 25%;'><input id=\"radCW_" + ind + "_A\" name=\"radCW_" + ind + "_\" value=\"A\" type=\"radio\"><label for=\"radCW_" + ind + "_A\">A</label></td>";
            answers += "<td style='width: 25%;'><input id=\"radCW_" + ind + "_B\" name=\"radCW_" + ind + "_\" value=\"B\" type=\"radio\"><label for=\"radCW_" + ind + "_B\">B</label></td>";
            answers += "<td style='width: 25%;'><input id=\"radCW_" + ind + "_C\" name=\"radCW_" + ind + "_\" value=\"C\" type=\"radio\"><label for=\"radCW_" + ind + "_C\">C</label></td>";
            answers += "<td style='width: 25%;'><input id=\"radCW_" + ind + "_D\" name=\"radCW_" + ind + "_\" value=\"D\" type=\"radio\"><label for=\"radCW_" + ind + "_D\">D</label></td>";
            innerContent = "<tr><td><table style=\"width: 100%; padding-left: 10px;\" border=\"0\"><tr" + style + "><td colspan='4'>" + innerContent + "</td></tr><tr" + style + "><td>" + answers + "</td></tr></table></td></tr>";
            return innerContent;
        }

        /// <summary>
        /// Shows the chosen letter next to the correct one and counts a mark on an exact match. A
        /// missing cw_&lt;id&gt; key throws, in the same way as in the multiple-choice result.
        /// </summary>
        private string buildCWContentResult(DataRow dr, int index)
        {
            string innerContent = "";
            string style = "";
            if ((index % 2) == 0)
            {
                style = " style='background-color: rgb(221, 236, 248);'";
            }
            String ind = dr["course_module_choose_wrong_id"].ToString();
            innerContent = "<span style='font-weight: bold;'>" + index + ". " + dr["question"] + "</span>";
            innerContent += "<br/><b>Phương án của Quý khách: </b>";
            if (exerciseData["cw_" + ind].Equals(""))
            {
                innerContent += "Quý khách không có câu trả lời";
            }
            else
            {
                innerContent += exerciseData["cw_" + ind];
            }
            innerContent += ("<br/><b>Đáp án đúng: </b>" + dr["correct"]);
            // The learner's letter is compared with the row's correct value as text.
            if (exerciseData["cw_" + ind] == dr["correct"].ToString())
            {
                innerContent += "<br/><font color='red'>[Quý khách đã làm đúng]</font>";
                mark++;
            }
            else
            {
                innerContent += "<br/><font color='#008080'>[Quý khách đã làm sai]</font>";
            }
            innerContent += "<br/><b><u>Giải thích:</u> </b>" + dr["description"] + "<hr size='1' color='#CAE6CA'>";
            innerContent = "<tr><td><table style=\"width: 100%; padding-left: 10px;\" border=\"0\"><tr" + style + "><td>" + innerContent + "</td></tr></table></td></tr>";
            return innerContent;
        }

        /// <summary>
        /// True/false rows for a part and structure detail, numbered on from the incoming index.
        /// </summary>
        private string buildTFContent(DataSet ds, string partID, string structureDetailID, int index, out int index2)
        {
            DataTable tb = ds.Tables["tbl_course_module_truefalse"];
            DataRow[] dr = tb.Select("(course_part_id=" + partID + ") AND (course_structure_detail_id=" + structureDetailID + ")");
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildTFContent(row, ++index);
            }
            index2 = index;
            return innerContent;
        }

        private string buildTFContentResult(DataSet ds, string partID, string structureDetailID, int index, out int index2)
        {
            DataTable tb = ds.Tables["tbl_course_module_truefalse"];
            DataRow[] dr = tb.Select("(course_part_id=" + partID + ") AND (course_structure_detail_id=" + structureDetailID + ")");
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildTFContentResult(row, ++index);
            }
            index2 = index;
            return innerContent;
        }

        private string buildTFContent(DataSet ds, string tfID, int index)
        {
            DataTable tb = ds.Tables["tbl_course_module_truefalse"];
            DataRow[] dr = tb.Select("course_module_truefalse_id=" + tfID);
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildTFContent(row, index);
                break;
            }
            return innerContent;
        }

        private string buildTFContentResult(DataSet ds, string tfID, int index)
        {
            DataTable tb = ds.Tables["tbl_course_module_truefalse"];
            DataRow[] dr = tb.Select("course_module_truefalse_id=" + tfID);
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildTFContentResult(row, index);
                break;
            }
            return innerContent;
        }

        /// <summary>
        /// Renders a true/false/no-information question as three radios with values A, B and C, and
        /// a hidden id input for getExerciseData.
        /// </summary>
        private string buildTFContent(DataRow dr, int index)
        {
            string innerContent = "";
            string style = "";
            if ((index % 2) == 0)
            {
                style = " style='background-color: rgb(221, 236, 248);'";
            }
            String ind = dr["course_module_truefalse_id"].ToString();
            innerContent = "<span style='font-weight: bold;'>" + index + ". " + dr["question"] + "</span>";
            innerContent += "<input name=\"hidTF_" + ind + "_\" id=\"hidTF_" + ind + "_\" value=\"" + ind + "\" type=\"hidden\"><br/>";
            // Value A stands for True, B for False and C for No Information; getTrueFalse maps the
            // same letters back.
            string answers = "<td style='width: 33%;'><input id=\"radTF_" + ind + "_A\" name=\"radTF_" + ind + "_\" value=\"A\" type=\"radio\"><label for=\"radTF_" + ind + "_A\">A. True</label></td>";
            answers += "<td style='width: 33%;'><input id=\"radTF_" + ind + "_B\" name=\"radTF_" + ind + "_\" value=\"B\" type=\"radio\"><label for=\"radTF_" + ind + "_B\">B. False</label></td>";
            answers += "<td style='width: 33%;'><input id=\"radTF_" + ind + "_C\" name=\"radTF_" + ind + "_\" value=\"C\" type=\"radio\"><label for=\"radTF_" + ind + "_C\">C. No Information</label></td>";
            innerContent = "<tr><td><table style=\"width: 100%; padding-left: 10px;\" border=\"0\"><tr" + style + "><td colspan='3'>" + innerContent + "</td></tr><tr" + style + "><td>" + answers + "</td></tr></table></td></tr>";
            return innerContent;
        }

        /// <summary>
        /// Shows both answers in words through getTrueFalse and scores on an exact letter match
        /// with the correct column.
        /// </summary>
        private string buildTFContentResult(DataRow dr, int index)
        {
            string innerContent = "";
            string style = "";
            if ((index % 2) == 0)
            {
                style = " style='background-color: rgb(221, 236, 248);'";
            }
            String ind = dr["course_module_truefalse_id"].ToString();
            innerContent = "<span style='font-weight: bold;'>" + index + ". " + dr["question"] + "</span>";
            innerContent += "<br/><b>Phương án của Quý khách: </b>";
            if (exerciseData["tf_" + ind].Equals(""))
            {
                innerContent += "Quý khách không có câu trả lời";
            }
            else
            {
                innerContent += getTrueFalse(exerciseData["tf_" + ind]);
            }
            innerContent += "<br/><b>Đáp án đúng: </b>" + getTrueFalse(dr["correct"].ToString());
            // An unanswered question stores "", which never equals a letter, so it is counted
            // wrong.
            if (exerciseData["tf_" + ind] == dr["correct"].ToString())
            {
                innerContent += "<br/><font color='red'>[Quý khách đã làm đúng]</font>";
                mark++;
            }
            else
            {
                innerContent += "<br/><font color='#008080'>[Quý khách đã làm sai]</font>";
            }
            innerContent += "<br/><b><u>Giải thích:</u> </b>" + dr["description"] + "<hr size='1' color='#CAE6CA'>";
            innerContent = "<tr><td><table style=\"width: 100%; padding-left: 10px;\" border=\"0\"><tr" + style + "><td>" + innerContent + "</td></tr></table></td></tr>";
            return innerContent;
        }

        /// <summary>
        /// Maps A to True and B to False; anything else, including C and "", becomes No
        /// Information.
        /// </summary>
        private string getTrueFalse(string tfVal)
        {
            switch(tfVal)
            {
                case "A":
                    return "True";
                case "B":
                    return "False";
                default:
                    return "No Information";
            }
        }

        /// <summary>
        /// Content rows for a part and structure detail, each turned into one table row.
        /// </summary>
        private string buildContent(DataSet ds, string partID, string structureDetailID)
        {
            DataTable tb = ds.Tables["tbl_course_module_content"];
            DataRow[] dr = tb.Select("(course_part_id=" + partID + ") AND (course_structure_detail_id=" + structureDetailID + ")");
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildContent(row);
            }
            return innerContent;
        }

        /// <summary>
        /// By-id content lookup; only the first match is used.
        /// </summary>
        private string buildContent(DataSet ds, string contentID)
        {
            DataTable tb = ds.Tables["tbl_course_module_content"];
            DataRow[] dr = tb.Select("course_module_content_id=" + contentID);
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildContent(row);
                break;
            }
            return innerContent;
        }

        /// <summary>
        /// Turns {{Fill1}} to {{Fill20}} in the content into text inputs named
        /// txtFillGap_&lt;n&gt;_. The order of replacement does not matter, because the closing
        /// braces stop {{Fill1}} from matching inside {{Fill10}}. Placeholders above 20 stay as
        /// literal text. Numbering restarts in each content row, so two rows that both use
        /// {{Fill1}} produce inputs with the same name.
        /// </summary>
        private string buildContent(DataRow dr)
        {
            string ret = dr["content"].ToString();
            for (int i = 1; i <= 20; i++)
            {
                ret = ret.Replace("{{Fill" + i + "}}", "<input type='text' id='txtFillGap_" + i + "_' name='txtFillGap_" + i + "_' style='width:80px;' />");
            }
            return "<tr><td>" + ret + "</td></tr>";
        }

        /// <summary>
        /// Fill-gap result rows for a part and structure detail, numbered on from the incoming
        /// index.
        /// </summary>
        private string buildFillgapContentResult(DataSet ds, string partID, string structureDetailID, int index, out int index2)
        {
            DataTable tb = ds.Tables["tbl_course_module_fillgap"];
            DataRow[] dr = tb.Select("(course_part_id=" + partID + ") AND (course_structure_detail_id=" + structureDetailID + ")");
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildFillgapContentResult(row, ++index);
            }
            index2 = index;
            return innerContent;
        }

        /// <summary>
        /// By-id fill-gap lookup; only the first matching row is rendered.
        /// </summary>
        private string buildFillgapContentResult(DataSet ds, string tfID, int index)
        {
            DataTable tb = ds.Tables["tbl_course_module_fillgap"];
            DataRow[] dr = tb.Select("course_module_fillgap_id=" + tfID);
            string innerContent = "";
            foreach (DataRow row in dr)
            {
                innerContent += buildFillgapContentResult(row, index);
                break;
            }
            return innerContent;
        }

        /// <summary>
        /// Shows the text typed into the n-th gap against the row's fillgap value. n comes from
        /// fillgapIndex, not from the question number. For example, the second fill-gap row
        /// rendered reads fg_2, which holds the text of txtFillGap_2_.
        /// </summary>
        private string buildFillgapContentResult(DataRow dr, int index)
        {
            // Incremented before use, so the first row reads fg_1.
            fillgapIndex++;
            string innerContent = "";
            string style = "";
            if ((index % 2) == 0)
            {
                style = " style='background-color: rgb(221, 236, 248);'";
            }
            innerContent = "<b>" + index + ". Phương án của Quý khách: </b>";

            if (exerciseData["fg_" + fillgapIndex].Equals(""))
            {
                innerContent += "Quý khách không có câu trả lời";
            }
            else
            {
                innerContent += exerciseData["fg_" + fillgapIndex];
            }
            innerContent += ("<br/><b>Đáp án đúng: </b>" + dr["fillgap"]);
            // Exact, case-sensitive comparison with no trimming, so "Cat " does not match "cat".
            if (exerciseData["fg_" + fillgapIndex] == dr["fillgap"].ToString())
            {
                innerContent += "<br/><font color='red'>[Quý khách đã làm đúng]</font>";
                mark++;
            }
            else
            {
                innerContent += "<br/><font color='#008080'>[Quý khách đã làm sai]</font>";
            }
            // The explanation line is added only when the description is non-blank, unlike the
            // other result builders.
            if (!dr["description"].ToString().Equals(""))
            {
                innerContent += "<br/><b><u>Giải thích:</u> </b>" + dr["description"];
            }
            innerContent += "<hr size='1' color='#CAE6CA'>";
            innerContent = "<tr><td><table style=\"width: 100%; padding-left: 10px;\" border=\"0\"><tr" + style + "><td>" + innerContent + "</td></tr></table></td></tr>";
            return innerContent;
        }

        /// <summary>
        /// Wraps the table-row fragments in one outer table with 5-pixel side spacers and a single
        /// form. getExerciseData reads Forms[0], so every input must sit inside this one form, and
        /// each fragment must be a &lt;tr&gt;.
        /// </summary>
        private string buildHtml(string innerHtml)
        {
            string head = createTag("head","",createTag("title","","Sunrise Learning - Học tiếng Anh online"));
            string body = "<table border=\"0\" cellpadding=\"2\" cellspacing=\"2\" width=\"100%\"><tr><td width=\"5\">&nbsp;</td><td><table style=\"width: 100%;\" border=\"0\"><form action=''>";
            body += innerHtml;
            body += "</form></table></td><td width=\"5\">&nbsp;</td></tr></table>";
            return createTag("html","",head + body);
        }

        /// <summary>
        /// Builds &lt;tag attr&gt;inner&lt;/tag&gt;; a space always follows the tag name, even when
        /// the attribute text is empty.
        /// </summary>
        private string createTag(String tagName, string atrribute, string innerHtml)
        {
            return "<" + tagName + " " + atrribute + ">" + innerHtml + "</" + tagName + ">";
        }

        private string getTempFile(String mediaURL)
        {
            String ret = Path.GetTempPath() + "\\h4e\\" + Path.GetFileName(mediaURL.Replace("/", "\\"));
            // GetTempPath already ends in a separator, so joining it with "\h4e\" leaves a doubled
            // backslash that is collapsed here.
            ret = ret.Replace("\\\\", "\\");
            if (!File.Exists(Path.GetDirectoryName(ret)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ret));
            }
            return ret;
        }

		#endregion

		/// <summary>
		/// Parses the bytes with XmlDocument and loads the tables through DataSet.ReadXml. Any
		/// failure, including null input (the MemoryStream constructor throws on null), is
		/// swallowed and an empty DataSet is returned. Callers test Tables.Count for that reason.
		/// </summary>
		private static DataSet loadData(byte[] xmlContent)
		{
			DataSet data = new DataSet();
            try
            {
                MemoryStream mem = new MemoryStream(xmlContent);
                XmlDocument xDoc = new XmlDocument();
                // With no resolver, the parser does not fetch external resources referenced by the
                // XML.
                xDoc.XmlResolver = null;
                xDoc.Load(mem);
                data.ReadXml(new XmlNodeReader(xDoc));
                mem.Close();
            }
            catch
            {
            }
            return data;
		}

		/// <summary>
		/// Reads the whole file into a buffer sized to its length with a single Read call.
		/// </summary>
		public static byte[] getFileBinary(string filename)
		{
			FileStream input = File.OpenRead(filename);
			byte[] buffer = new byte[input.Length];
			input.Read(buffer, 0, (int) input.Length);
			input.Close();
			return buffer;
		}

		/// <summary>
		/// Returns the file's bytes unchanged. If reading fails, the exception message is shown in
		/// a box and null is returned, which loadData turns into an empty DataSet.
		/// </summary>
		private static byte[] decryptFile(string filename)
		{
			try
			{
				return getFileBinary(filename);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
				return null;
			}
		}

        /// <summary>
        /// In old-unit mode this returns the picked path. Otherwise it keeps only the
        /// greatest-named currentLevel*.h4e file in &lt;exe folder&gt;\temp\ and deletes every
        /// other match. For E0101, E0105 and E0103, found in that order, E0101 is replaced by E0105
        /// and E0103 is deleted as smaller, so E0105 is returned. It returns "" when nothing
        /// matches.
        /// </summary>
        private static string getUnitFile()
        {
            if (isOldUnitLearning) { return currentFileFullPath; } else { 
            string exePath = Path.GetDirectoryName(Application.ExecutablePath) + "\\temp\\";
            // The first character is kept apart so a leading "\\" network prefix survives while
            // other doubled separators collapse. "C:\" + "\temp\" becomes C:\temp\.
            exePath = exePath.Substring(0, 1) + exePath.Substring(1).Replace("\\\\", "\\");
            try
            {
                Directory.CreateDirectory(exePath);
            }
            catch
            {
            }
            string[] files = Directory.GetFiles(exePath, currentLevel + "*.h4e", SearchOption.TopDirectoryOnly);
            String lastFile = "";
            if (files.Length > 0)
            {
                // String.CompareTo is culture-sensitive; file names must sort so that newer units
                // compare greater. The initial "" is below any name, and deleting it is ignored.
                for (int i = 0; i < files.Length; i++)
                {
                    if (lastFile.CompareTo(files[i]) < 0)
                    {
                        deleteFile(lastFile);
                        lastFile = files[i];
                    }
                    else
                    {
                        deleteFile(files[i]);
                    }
                }
            }
            return lastFile;
            }
        }

        /// <summary>
        /// Each part button passes its fixed part number (1–8), which loadPart matches against
        /// sort_order.
        /// </summary>
        private void butUnitIntroduction_Click(object sender, System.EventArgs e)
        {
            buildUnit(1);
        }

        private void butUnitVocabulary_Click(object sender, System.EventArgs e)
        {
            buildUnit(2);
        }

        private void butUnitGrammar_Click(object sender, System.EventArgs e)
        {
            buildUnit(3);
        }

        private void butListenExercise_Click(object sender, System.EventArgs e)
        {
            buildUnit(4);
        }

        private void butUnitListen_Click(object sender, System.EventArgs e)
        {
            buildUnit(5);
        }

        private void butFillgap_Click(object sender, System.EventArgs e)
        {
            buildUnit(6);
        }

        private void butUnitListenRepeat_Click(object sender, System.EventArgs e)
        {
            buildUnit(7);
        }

        private void butTranslateExample_Click(object sender, System.EventArgs e)
        {
            buildUnit(8);
        }

        /// <summary>
        /// Must read the answers first, while the study page with its inputs is still shown, then
        /// reload the unit and re-render currentPart with results. The age rule and the
        /// delete-on-failure rule are the same as in buildUnit, but no backup copy is made here.
        /// </summary>
        private void butViewResult_Click(object sender, System.EventArgs e)
        {
            bool isSucess = false;
            bool isKept = isOldUnitLearning;
            this.Cursor = Cursors.WaitCursor;
            // Rendering the results replaces the page, so the inputs have to be read before that
            // happens.
            this.getExerciseData();
            String filename = getUnitFile();
            if (!filename.Equals(""))
            {
                DataSet data = loadData(decryptFile(filename));
                if (data.Tables.Count != 0)
                {
                    DateTime onlineDate = Convert.ToDateTime(data.Tables["tbl_course_unit"].Rows[0]["online_date"]);
                    if (!isOldUnitLearning)
                    {
                        if (!(onlineDate.AddDays(4) < DateTime.Now))
                        {
                            isKept = true;
                            if (loadPartResult(currentPart, data))
                            {
                                isSucess = true;
                            }
                        }
                    }
                    else
                    {
                        if (loadPartResult(currentPart, data))
                        {
                            isSucess = true;
                        }
                    }
                }
            }
            this.Cursor = Cursors.Default;
            // On failure a rejected current file is deleted and the update prompt is shown, as in
            // buildUnit.
            if (!isSucess)
            {
                if (!isKept) deleteFile(filename);
                DialogResult result = MessageBox.Show("WARNING: Quý khách vui lòng cập nhật bài học mới nhất!", "Sunrise Learning - Home4English", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.OK)
                {
                    this.butUpdate_Click(sender, e);
                }
            }

        }

        /// <summary>
        /// Clears exerciseData and walks every input in the first form of wb's page. wb must hold a
        /// page with at least one form, or Forms[0] throws. Hidden inputs supply row ids; the radio
        /// group with the matching name is scanned for the checked one. Text inputs named
        /// txtFillGap_n_ are stored as fg_n.
        /// </summary>
        private void getExerciseData()
        {
            exerciseData.Clear();
            // GetElementsByTagName returns the inputs in document order, and the radio groups are
            // found again by name within this same collection.
            HtmlElementCollection elems = wb.Document.Forms[0].GetElementsByTagName("input");

            foreach (HtmlElement elem in elems)
            {
                String type = elem.GetAttribute("type").ToLower().Trim();
                switch (type)
                {
                    case "hidden":
                        // A hidden input's value is the row id, so "radABCD_" + id + "_" names its
                        // radio group.
                        if (elem.Name.StartsWith("hidABCD_"))
                        {
                            String ind = elem.GetAttribute("value");
                            HtmlElementCollection elems2 = elems.GetElementsByName("radABCD_" + ind + "_");
                            // The key is added as "" first, so an unanswered question still has an
                            // entry that the result builders can read.
                            exerciseData.Add("abcd_" + ind, "");
                            foreach (HtmlElement elem2 in elems2)
                            {
                                // The DOM reports the checked state as the text "True", so the
                                // comparison is made against that string.
                                if (elem2.GetAttribute("checked").Equals("True"))
                                {
                                    exerciseData["abcd_" + ind] = elem2.GetAttribute("value");
                                    break;
                                }
                            }
                        }
                        if (elem.Name.StartsWith("hidCW_"))
                        {
                            String ind = elem.GetAttribute("value");
                            HtmlElementCollection elems2 = elems.GetElementsByName("radCW_" + ind + "_");
                            exerciseData.Add("cw_" + ind, "");
                            foreach (HtmlElement elem2 in elems2)
                            {
                                if (elem2.GetAttribute("checked").Equals("True"))
                                {
                                    exerciseData["cw_" + ind] = elem2.GetAttribute("value");
                                    break;
                                }
                            }
                        }
                        if (elem.Name.StartsWith("hidTF_"))
                        {
                            String ind = elem.GetAttribute("value");
                            HtmlElementCollection elems2 = elems.GetElementsByName("radTF_" + ind + "_");
                            exerciseData.Add("tf_" + ind, "");
                            foreach (HtmlElement elem2 in elems2)
                            {
                                if (elem2.GetAttribute("checked").Equals("True"))
                                {
                                    exerciseData["tf_" + ind] = elem2.GetAttribute("value");
                                    break;
                                }
                            }
                        }
                        break;
                    case "text":
                        String name = elem.Name;
                        if (name.StartsWith("txtFillGap_"))
                        {
                            // "txtFillGap_3_" becomes "fg_3_", then the trailing underscore is
                            // removed, giving "fg_3".
                            name = name.Replace("txtFillGap_", "fg_");
                            name = name.Remove(name.Length - 1, 1);
                            // NameValueCollection.Add on an existing key appends, so two inputs
                            // with the same name give one comma-joined value.
                            exerciseData.Add(name, elem.GetAttribute("value"));
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Runs every 10 seconds through the timer and once from the Load handler. The WeeklyLesson
        /// client's isOnline result picks the icon; an exception counts as offline, and the outer
        /// catch ignores anything thrown while switching.
        /// </summary>
        private void timerNetworkDetect_Tick(object sender, System.EventArgs e)
        {
            try
            {
                try
                {
                    vn.com.ralrenor.www.WeeklyLesson update = new vn.com.ralrenor.www.WeeklyLesson();
                    if (update.isOnline())
					{
						setOnline();
					}
					else{
						setOffline();
					}
                }
                catch (Exception)
                {
                    setOffline();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the offline image and its tooltip text on picOnOff.
        /// </summary>
        private void setOffline()
        {            
            picOnOff.Image = Properties.Resources.HocOffline;
            toolTip1.SetToolTip(picOnOff,"Quý khách đang học tập Offline");
        }


        /// <summary>
        /// Sets the online image and its tooltip text on picOnOff.
        /// </summary>
        private void setOnline()
        {        
            picOnOff.Image = Properties.Resources.HocOnline;
            toolTip1.SetToolTip(picOnOff,"Quý khách đang học tập Online");
        }

        /// <summary>
        /// Same keep-the-greatest pass as getUnitFile, but it compares full paths, does not create
        /// the folder, and returns a FileInfo. It returns null when the temp folder or any match is
        /// missing. Files that lose the comparison are deleted.
        /// </summary>
        private FileInfo getLastFile(string level)
        {
            FileInfo last = null;
            string exePath = Path.GetDirectoryName(Application.ExecutablePath) + "\\temp\\";
            DirectoryInfo dir = new DirectoryInfo(exePath);
            if (dir.Exists)
            {
                string strLastFile = "";
                FileInfo[] files;
                files = dir.GetFiles(level + "*.h4e");
                if (files.Length > 0)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        if (strLastFile.CompareTo(files[i].FullName) < 0)
                        {
                            deleteFile(strLastFile);
                            strLastFile = files[i].FullName;
                            last = files[i];
                        }
                        else
                        {
                            deleteFile(files[i].FullName);
                        }
                    }
                }
            }
            return last;
        }

        /// <summary>
        /// Picks the newest of the three per-level files by comparing name characters 1 to 6, which
        /// skips the level letter. Null entries are skipped. For "E012345.h4e" and "P012399.h4e",
        /// "012345" is compared with "012399", so the P file is returned. Names shorter than seven
        /// characters would make Substring throw. Each call also deletes older files at every level
        /// through getLastFile.
        /// </summary>
        public FileInfo getLastFileFromAllLevel()
        {
            FileInfo[] files = {getLastFile("E"), getLastFile("P"), getLastFile("I")};
            FileInfo lastFile = files[0];
            if (files.Length > 0)
            {
                for (int i = 1; i < files.Length; i++)
                {
                    if (files[i] != null)
                    {
                        if (lastFile == null)
                        {
                            lastFile = files[i];
                        }
                        else if (lastFile.Name.Substring(1, 6).CompareTo(files[i].Name.Substring(1, 6)) < 0)
                        {
                            lastFile = files[i];
                        }
                    }
                }
            }
            return lastFile;
        }

        /// <summary>
        /// Returns the unit name from the file's first tbl_course_unit row, or "" when info is null
        /// or the file does not parse.
        /// </summary>
        private string getUnitTitle(FileInfo info)
        {
            String ret = "";
            this.Cursor = Cursors.WaitCursor;
            if (info != null)
            {
                DataSet data = loadData(decryptFile(info.FullName));
                if (data.Tables.Count != 0)
                {
                    ret = data.Tables["tbl_course_unit"].Rows[0]["name"].ToString();
                }
            }
            this.Cursor = Cursors.Default;
            return ret;
        }

        private void pictureBox3_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Shows the first row of tbl_tri_thuc_moi as an article (option 1).
        /// </summary>
        private void btnTriThucMoi_Click(object sender, System.EventArgs e)
        {
            buildDynamicContent("tbl_tri_thuc_moi", "Mỗi ngày một tri thức mới", 1);
        }

        /// <summary>
        /// Shows the first row of tbl_hoi_dap as an article (option 1).
        /// </summary>
        private void btnHoiDap_Click(object sender, System.EventArgs e)
        {
            buildDynamicContent ("tbl_hoi_dap", "Hỏi đáp trong ngày", 1);
        }

        /// <summary>
        /// Reads strTableName from the newest file across all levels and shows it in the general
        /// view: option 1 as one article, option 2 as a card list. When the file, the table or its
        /// rows are missing, the view is left unchanged.
        /// </summary>
        private void buildDynamicContent(string strTableName, string title, int iOption)
        {
            this.Cursor = Cursors.WaitCursor;
            FileInfo MyFile = getLastFileFromAllLevel();
            if (MyFile != null){
                if (MyFile.Name != ""){
                    DataSet data = loadData(decryptFile(MyFile.FullName));
                    if (data.Tables.Count != 0){
                        DataTable dtContent = data.Tables[strTableName];
                        if (dtContent != null && dtContent.Rows.Count > 0){
                            setPanelDisplay();
                            if (iOption == 1){
                                wb.DocumentText = buildDynamicContent(data, strTableName, title);
                            }
                            else if (iOption == 2)
                            {
                                wb.DocumentText = buildOnlineCards(data, strTableName, title);
                            }
                        }
                    }
                }
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Builds an article page from Rows[0] only. It has a linked title carrying content_id, an
        /// image floated left and shrunk through changeSizeOfImage, a bold teaser, the full content
        /// and an italic source line. It returns "" when the table is absent or empty.
        /// </summary>
        public string buildDynamicContent(DataSet ds, string strTableName, string title)
        {
            string html = "";
            DataTable dtContent = ds.Tables[strTableName];
            if (dtContent != null && dtContent.Rows.Count > 0){
                string head = createTag("head","",createTag("title","","Home4English - Học tiếng Anh offline"));
                string body = "";
                body = body + "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr>" +
                "<td height=\"5\"><div style=\"font-family: verdana;font-size: 12pt;font-weight: bold;color:#3399FF;\">Sunrise Learning >> " + title + "</div></td></tr>" +
                "<tr><td height=\"10\"></td></tr>";
                // The whole "a href=..." text is passed as the tag name, so the link target
                // travels inside the tag.
                body += createTag("tr", "", createTag("td", "", createTag("strong", "", createTag("span", "", createTag("a href=\"http://www.learning-portal.example/ViewDetail.aspx?contentID=" + dtContent.Rows[0]["content_id"].ToString() + "\"", "", dtContent.Rows[0]["title"].ToString())))));
                body += "<tr><td>";
                // The image sits in a 150-pixel left-aligned table so the text flows beside it;
                // the bytes are written to the temp folder as for lesson media.
                body += createTag("table width=\"150px\" align=\"left\" style=\"padding-right: 3px;\"", "", buildMediaContent(dtContent.Rows[0], "image_url", true));
                body += "<div style=\"text-align: justify\">";
                body += createTag("strong", "", createTag("p style=\"line-height: 150%; text-align: justify;\"", "", createTag("span style=\"font-size: 10pt; line-height: 150%; font-family: 'Arial','sans-serif';\"", "", dtContent.Rows[0]["teaser"].ToString())));
                body += createTag("span", "", createTag("p style=\"line-height: 150%; text-align: justify;\"", "", dtContent.Rows[0]["content_full"].ToString()));
                body += "</div></td></tr>";
                body += createTag("tr", "", createTag("td height=\"10\"", "", createTag("em", "", createTag("span", "", dtContent.Rows[0]["source"].ToString()))));
                body += "</table>";
                html = createTag("html","",head + body);
            }
            return html;
        }

        /// <summary>
        /// Card layout: each row contributes an image, a teaser and its full content, one after
        /// another in a single cell under the title.
        /// </summary>
        private string buildOnlineCards(DataSet ds, string strTableName, string title)
        {
            
            string html = "";
            DataTable dtContent = ds.Tables[strTableName];
            if (dtContent != null && dtContent.Rows.Count > 0)
            {
                string head = createTag("head", "", createTag("title", "", "Home4English - Học tiếng Anh offline"));
                string body = "";
                body += "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr><td height=\"5\"><div style=\"font-family: verdana;font-size: 12pt;font-weight: bold;color:#3399FF;\">Sunrise Learning >> " + title + "</div></td></tr><tr><td height=\"10\"></td></tr><tr><td>";
                foreach (System.Data.DataRow row in dtContent.Rows)
                {
                    body += createTag("table width=\"150px\" align=\"left\" style=\"padding-right: 3px;\"", "", buildMediaContent(row, "image_url", true));
                    body += "<div style=\"text-align: justify\">";
                    body += createTag("strong", "", createTag("p style=\"line-height: 150%; text-align: justify;\"", "", createTag("span style=\"font-size: 10pt; line-height: 150%; font-family: 'Arial','sans-serif';\"", "", row["teaser"].ToString())));
                    body += createTag("span", "", createTag("p style=\"line-height: 150%; text-align: justify;\"", "", row["content_full"].ToString()));
                }
                body += "</div></td></tr></table>";
                html = createTag("html", "", head + body);
            }
            return html; 
        }



        /// <summary>
        /// Returns width and height attributes that fit the image within 150×150 pixels, shrinking
        /// only. A 300×200 image gives min(150/300, 150/200) = 0.5, so 150×100; a 100×80 image
        /// gives 1.5, so it stays 100×80. Any failure, such as an unreadable image, returns "" and
        /// the image keeps its natural size.
        /// </summary>
        private string changeSizeOfImage(string url)
        {
            string returnResult = "";
            try
            {
                Int32 newWidth = 150;
                Int32 newWidthHEIGHT = 117;
                Int32 newWidthWIDTH = 76;
                System.Drawing.Image imgInput = System.Drawing.Image.FromFile(url);

                Int32 newwidth = imgInput.Width;
                Int32 newheight = imgInput.Height;
                Double result;

                if (newWidth == 0)
                {
                    result = Math.Min((double)newWidthHEIGHT / newwidth, (double)newWidthWIDTH / newheight);
                }
                else
                {
                    // The smaller ratio is taken so both sides end within the box.
                    result = Math.Min((double)newWidth / newwidth, (double)newWidth / newheight);
                }
                // Ratios of 1 or more would enlarge the image, so the original size is kept.
                if (result < 1)
                {
                    newwidth = (int)Math.Floor(result * newwidth);
                    newheight = (int)Math.Floor(result * newheight);
                }
                // Disposing releases the file handle that Image.FromFile holds on the temp file.
                imgInput.Dispose();
                returnResult = " width=\"" + newwidth.ToString() + "px\" height=\"" + newheight.ToString() + "px\" ";
            }
            catch 
            {
            }
            return returnResult;
        }

        /// <summary>
        /// Builds the left-hand banner from every tbl_banner row of the newest file, as images in a
        /// marquee that scrolls upward and pauses while the mouse is over it. It returns "" when
        /// there are no banner rows.
        /// </summary>
        private string buildBanner(){

            string html = "";
            FileInfo fInfo = getLastFileFromAllLevel();
            this.Cursor = Cursors.WaitCursor;
            if (fInfo.Exists)
            {
                DataSet data = loadData(decryptFile(fInfo.FullName));
                if (data != null && data.Tables.Count > 0)
                {
                    DataTable tblBanners = data.Tables["tbl_banner"];
                    if (tblBanners != null && tblBanners.Rows.Count > 0)
                    {
                        // scrollAmount 2 with scrollDelay 1 gives a slow, steady scroll inside a
                        // 400-pixel-high area.
                        html += "<html><head><title>Untitled Page</title></head><body><marquee height=\"400px\" behavior=\"scroll\" hspace=\"5px\" direction=\"up\" onmouseover=\"this.stop()\" onmouseout=\"this.start()\" scrollAmount=\"2\" scrollDelay=\"1\"><table cellSpacing=2 cellPadding=0 width=\"100%\" border=0 height=300px>";
                        foreach (DataRow row in tblBanners.Rows)
                        {
                            html += buildMediaContent(row, "image_url", false);
                        }
                        html += "</table></marquee></body></html>";
                    }
                }
            }
            return html;
        }

        /// <summary>
        /// A double-click on the root or a region node (matched by the designer names) expands it.
        /// Any other node is a category whose Name holds category_agent_id, so it is parsed and its
        /// agents are shown. A name that does not parse is ignored by the catch.
        /// </summary>
        private void tvHeThongDaiLy_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (tvHeThongDaiLy.SelectedNode.Name == "root" || tvHeThongDaiLy.SelectedNode.Name == "ndMienBac" || tvHeThongDaiLy.SelectedNode.Name == "ndMienTrung" || tvHeThongDaiLy.SelectedNode.Name == "ndMienNam")
            {
                tvHeThongDaiLy.SelectedNode.ExpandAll();
            }
            else
            {
                try
                {
                    int iCategoryAgentID = Convert.ToInt32(tvHeThongDaiLy.SelectedNode.Name.Trim());
                    displayDetailAgentInfo(iCategoryAgentID, tvHeThongDaiLy.SelectedNode.Text);
                }
                catch { }
            }
                
        }

        /// <summary>
        /// Renders the agents of one category from the newest file into wbAgentDetailInfo; a
        /// category with no agents yields an empty page.
        /// </summary>
        private void displayDetailAgentInfo(int iCategoryAgentID, string title)
        {
            this.Cursor = Cursors.WaitCursor;
            FileInfo fInfo = getLastFileFromAllLevel();
            if (fInfo!=null)
            {
                DataSet data = loadData(decryptFile(fInfo.FullName));
                if (data.Tables.Count != 0)
                {
                    string myHTML = buildAllAgentByCategoryAgentID(data, iCategoryAgentID, title);
                    wbAgentDetailInfo.DocumentText = myHTML;
                }
            }
            
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Fills the agent tree from the newest file, or hides the tree when there is no unit file
        /// at all.
        /// </summary>
        private void buildAgentSystem()
        {
            this.Cursor = Cursors.WaitCursor;
            FileInfo MyFile = getLastFileFromAllLevel();
            if (MyFile != null && MyFile.Name != "")
            {
                DataSet data = loadData(decryptFile(MyFile.FullName));
                if (data.Tables.Count != 0)
                {
                    getAllAgentCategory(data);
                }
            }
            else
            {
                tvHeThongDaiLy.Visible = false;
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Fills regions 3, 2 and then 1 under the designer's root node, then expands everything.
        /// Region 1 is filled last, and its call selects and displays its first category, so the
        /// detail view starts with that entry once the whole tree is built.
        /// </summary>
        private void getAllAgentCategory(DataSet ds)
        {
            if (ds != null && ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables["tbl_agent_category"];
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Uses the designer's single root node; the region nodes beneath it are found
                    // by name.
                    TreeNode root = tvHeThongDaiLy.Nodes[0];
                    getLocalAgentCategory(dt, root, 3);
                    getLocalAgentCategory(dt, root, 2);
                    getLocalAgentCategory(dt, root, 1);
                }
                tvHeThongDaiLy.ExpandAll();
                tvHeThongDaiLy.HideSelection = false;
            }
        }

        /// <summary>
        /// Maps ilocal 1, 2 and 3 to the region node names set in InitializeComponent, then
        /// replaces that node's children with the categories whose local_agent_id matches. Each
        /// child's Name is its category_agent_id, so a double-click can parse it. When no rows
        /// match, the node's existing children stay.
        /// </summary>
        private void getLocalAgentCategory(DataTable dt, TreeNode root, int ilocal)
        {
            string strNodeName = "";//name of tree node "Mien Bac, Mien Trung, Mien Nam"
            switch (ilocal)
            {
                case 1:
                    strNodeName = "ndMienBac";
                    break;
                case 2:
                    strNodeName = "ndMienTrung";
                    break;
                case 3:
                    strNodeName = "ndMienNam";
                    break;
                default:
                    break;
            }
            DataRow[] rows = dt.Select("local_agent_id=" + ilocal.ToString());
            if (tvHeThongDaiLy != null && tvHeThongDaiLy.Nodes.Count > 0)
            {
                bool bNoResult = true;
                // Find with searchAllChildren false looks only at the root's direct children.
                TreeNode[] regionNodes = root.Nodes.Find(strNodeName, false);
                if (regionNodes != null && regionNodes.Length > 0 && rows != null && rows.Length > 0)
                {
                    bNoResult = false;
                    TreeNode node = regionNodes[0];
                    node.Nodes.Clear();
                    foreach (DataRow row in rows)
                    {
                        TreeNode nd = new TreeNode(row["category_agent_name"].ToString());
                        nd.Name = row["category_agent_id"].ToString();
                        nd.ToolTipText = "Nhấn đúp để xem thông tin chi tiết các đại lý";
                        node.Nodes.Add(nd);
                    }
                }
                // Only region 1 auto-selects its first category and shows its agents.
                if (strNodeName == "ndMienBac" && bNoResult == false && regionNodes[0].Nodes.Count >0)
                {
                    TreeNode n = regionNodes[0].Nodes[0];
                    tvHeThongDaiLy.SelectedNode = n;
                    int iCategoryAgentID = int.Parse(n.Name);
                    displayDetailAgentInfo(iCategoryAgentID, n.Text);
                }
            }
        }


        /// <summary>
        /// Lists every agent of one category under a heading, numbered from 1, and returns "" when
        /// the table is missing or no agent matches.
        /// </summary>
        private string buildAllAgentByCategoryAgentID(DataSet ds, int iCategoryAgentID, string title)
        {
            string html = "";
            string body = "";
            DataTable dtAgent = ds.Tables["tbl_agent"];
            if (dtAgent != null && dtAgent.Rows.Count > 0)
            {
                DataRow[] rows = dtAgent.Select("category_agent_id=" + iCategoryAgentID.ToString());
                if (rows != null && rows.Length > 0)
                {
                    string head = createTag("head", "", createTag("title", "", "Home4English - Học tiếng Anh offline"));
                    body += "<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr><td height=\"5\"><div style=\"font-family: verdana;font-size: 12pt;font-weight: bold;color:#3399FF;\">Sunrise Learning >> Hệ thống đại lý >> " + title + "</div></td></tr><tr><td height=\"10\"></td></tr>";
                    int ithAgent = 1;
                    foreach (DataRow row in rows)
                    {
                        body += buildDetailAgentByCategoryAgentID(row, ithAgent);
                        ithAgent += 1;
                    }
                    body += "</table>";
                    
                    html = createTag("html", "", head + body);
                }
            }
            return html;
        }

        /// <summary>
        /// One agent entry: a numbered name heading, then a detail table with rows only for
        /// non-blank fields, then the description below it.
        /// </summary>
        private string buildDetailAgentByCategoryAgentID(DataRow dr, int ithAgent)
        {
            string html = "";
            html += "<tr><td width=\"100%\">" + createTag("p style=\"margin-left: 10; margin-right: 10\"", "", createTag("b", "", createTag("font color=\"#FF6600\"", "", ithAgent.ToString() + "- " + dr["agent_name"].ToString()))) + "<div align=\"center\"><table border=\"0\" width=\"580\" cellspacing=\"0\" cellpadding=\"0\">";
            html += buildDetailAgentCommonInfo(dr, "agent_address", "Địa chỉ");
            html += buildDetailAgentCommonInfo(dr, "agent_contact", "Liên hệ");
            html += buildDetailAgentCommonInfo(dr, "agent_tel", "Điện thoại");
            html += buildDetailAgentCommonInfo(dr, "agent_fax", "Fax");
            html += buildDetailAgentEmail(dr, "agent_email");
            html += buildDetailAgentWebsite(dr, "agent_website");
            html += "</table></div></td></tr>";
            html += buildDetailAgentDescription(dr, "agent_descript");
            return html;
        }

        /// <summary>
        /// Adds an Email row with a mailto link, using the trimmed value, only when the column is
        /// non-blank.
        /// </summary>
        private string buildDetailAgentEmail(DataRow dr, string columnname)
        {
            string html = "";
            if (dr[columnname].ToString().Trim() != "")
            {
                html += createTag("tr", "", createTag("td width=\"91\" valign=\"top\"", "", createTag("p align=\"left\"", "", "Email: ")) + createTag("td width=\"485\" valign=\"top\"", "", createTag("p align=\"left\"", "", createTag("a href=\"mailto:" + dr[columnname].ToString().Trim() + "\"", "", dr[columnname].ToString().Trim()))));
            }
            return html;
        }
        /// <summary>
        /// Adds a Website row whose link opens in a new window, only when the column is non-blank.
        /// </summary>
        private string buildDetailAgentWebsite(DataRow dr, string columnname)
        {
            string html = "";
            if (dr[columnname].ToString().Trim() != "")
            {
                html += createTag("tr", "", createTag("td width=\"91\" valign=\"top\"", "", createTag("p align=\"left\"", "", "Website: ")) + createTag("td width=\"485\" valign=\"top\"", "", createTag("p align=\"left\"", "", createTag("a href=\"" + dr[columnname].ToString().Trim() + "\"  target=\"_blank\"", "", dr[columnname].ToString().Trim()))));
            }
            return html;
        }

        /// <summary>
        /// Adds a label/value row when the column is non-blank; the value itself is inserted
        /// untrimmed.
        /// </summary>
        private string buildDetailAgentCommonInfo(DataRow dr, string columnname, string strColumn)
        {
            string html = "";
            if (dr[columnname].ToString().Trim() != "")
            {
                html += createTag("tr", "", createTag("td width=\"91\" valign=\"top\"", "", createTag("p align=\"left\"", "", strColumn + ": ")) + createTag("td width=\"485\" valign=\"top\"", "", createTag("p align=\"left\"", "", dr[columnname].ToString())));
            }
            return html;
        }

        /// <summary>
        /// Adds the description as a justified paragraph in its own 580-pixel table row, only when
        /// non-blank.
        /// </summary>
        private string buildDetailAgentDescription(DataRow dr, string columnname)
        {
            string html = "";
            if (dr[columnname].ToString().Trim() != "")
            {
                html = createTag("tr", "", createTag("td width=\"100%\"", "", createTag("div align=\"center\"", "", createTag("table border=\"0\" width=\"580\" cellspacing=\"0\" cellpadding=\"0\"", "", createTag("tr", "", createTag("td width=\"100%\"", "", createTag("p align=\"justify\"", "", dr[columnname].ToString())))))));
            }
            return html; 
        }

        private void btnLearnOldUnit_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Old units may be studied only when the temp folder has at least one current unit file
        /// for each of E, P and I. "Current" uses the same online_date + 4 days rule as buildUnit.
        /// A missing temp folder gives false.
        /// </summary>
        public static bool allowStudyOldUnit()
        {
            bool isCanStudyOldUnit = false;
            string exePath = Path.GetDirectoryName(Application.ExecutablePath) + "\\temp\\";
            DirectoryInfo dir = new DirectoryInfo(exePath);
            if (dir.Exists)
            {
                FileInfo[] E = dir.GetFiles("E*.h4e");
                FileInfo[] P = dir.GetFiles("P*.h4e");
                FileInfo[] I = dir.GetFiles("I*.h4e");

                if (isUpdatedFile(E) && isUpdatedFile(P) && isUpdatedFile(I))
                {
                    isCanStudyOldUnit = true;
                }
            }
            return isCanStudyOldUnit;
        }

        /// <summary>
        /// Returns true at the first file whose online_date plus four days has not passed. Files
        /// that do not parse are skipped, and an empty array gives false.
        /// </summary>
        private static bool isUpdatedFile(FileInfo[] files)
        {
            for (int i = 0; i < files.Length; i++)
            {
                DataSet data = loadData(decryptFile(files[i].FullName));
                if (data.Tables.Count != 0)
                {
                    DateTime onlineDate = Convert.ToDateTime(data.Tables["tbl_course_unit"].Rows[0]["online_date"]);
                    if (!(onlineDate.AddDays(4) < DateTime.Now))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Lets the learner pick a unit file, starting in the BackUpH4E folder. When
        /// allowStudyOldUnit passes, it switches to old-unit mode with that file and shows part 1.
        /// Otherwise it warns that all three levels must be up to date and offers the update
        /// dialog. Cancelling the file dialog does nothing.
        /// </summary>
        private void gotoLearnOldUnit(object sender, System.EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Reads the folder straight from the exe config; setBackUpDataConfig fills the setting
            // at startup when it is empty.
            openFile.InitialDirectory = config.AppSettings.Settings["BackUpH4E"].Value;
            openFile.Filter = "H4E|*.h4e";
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                bool isSucess = false;
                this.Cursor = Cursors.WaitCursor;
                if (!openFile.FileName.Equals(""))
                {
                    currentFileFullPath = openFile.FileName;
                    DataSet data = loadData(decryptFile(currentFileFullPath));
                    if (data.Tables.Count != 0)
                    {
                        DateTime onlineDate = Convert.ToDateTime(data.Tables["tbl_course_unit"].Rows[0]["online_date"]);
                        // The permission depends on the files in the temp folder, not on the age
                        // of the picked file.
                        if (allowStudyOldUnit())
                        {
                            System.IO.FileInfo MyFileInfo = new FileInfo(currentFileFullPath);
                            // The file's name becomes currentLevel, so its first letter chooses
                            // the level label in loadPart.
                            currentLevel = MyFileInfo.Name;
                            isOldUnitLearning = true;
                            buildUnit(1);
                            isSucess = true;
                        }
                    }
                }
                this.Cursor = Cursors.Default;
                if (!isSucess)
                {
                    DialogResult result = MessageBox.Show("WARNING: Quý khách vui lòng cập nhật đầy đủ bài học mới nhất ở cả ba trình độ mới có thể học được bài cũ!", "Sunrise Learning - Home4English", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.OK)
                    {
                        this.butUpdate_Click(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// The level buttons leave old-unit mode and set the prefix that getUnitFile uses to pick
        /// the newest file of that level, then show part 1.
        /// </summary>
        private void btnPreIntermediate_Click(object sender, System.EventArgs e)
        {
            currentFile = "";
            currentFileFullPath = "";
            currentLevel = "P";
            isOldUnitLearning = false;
            buildUnit(1);
        }

        private void btnIntermediate_Click(object sender, System.EventArgs e)
        {
            currentFile = "";
            currentFileFullPath = "";
            currentLevel = "I";
            isOldUnitLearning = false;
            buildUnit(1);
        }

        private void btnTinKhuyenMai_Click(object sender, System.EventArgs e)
        {
            buildDynamicContent("tbl_khuyen_mai", "Tin khuyến mãi", 1);
        }

        private void btnElementary_Click(object sender, System.EventArgs e)
        {
            currentFile = "";
            currentFileFullPath = "";
            currentLevel = "E";
            isOldUnitLearning = false;
            buildUnit(1);
        }

        private void btnHocBaiCu_Click_1(object sender, System.EventArgs e)
        {
            gotoLearnOldUnit(sender, e);
        }

        private void btnAgentSystem_Click(object sender, System.EventArgs e)
        {
            setPanelViewAgentSystem(); 
            buildAgentSystem();
        }

        private void pictureBox1_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Opens the lesson-management form modelessly, so this window stays usable.
        /// </summary>
        private void btnQuanLyBaiHoc_Click(object sender, System.EventArgs e)
        {
            frmQuanLyBaiHoc quanLyBaiHoc = new frmQuanLyBaiHoc();
            quanLyBaiHoc.Show();
        }

        /// <summary>
        /// When the BackUpH4E setting is empty, creates &lt;exe folder&gt;\BackUpH4E\ and writes
        /// that path into the exe config. A missing key (the indexer returns null) or a failed save
        /// lands in the catch and changes nothing.
        /// </summary>
        private void setBackUpDataConfig()
        {
            try
            {
                System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Only an empty value is replaced, so a folder the user has configured is kept.
                if (config.AppSettings.Settings["BackUpH4E"].Value == "") 
                {
                    String strBackUpPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\BackUpH4E\\";
                    DirectoryInfo dirInfo = new DirectoryInfo(strBackUpPath);
                    if (!dirInfo.Exists)
                    {
                        System.IO.Directory.CreateDirectory(Path.GetDirectoryName(Application.ExecutablePath) + "\\BackUpH4E\\");
                    }
                    config.AppSettings.Settings.Remove("BackUpH4E");
                    config.AppSettings.Settings.Add("BackUpH4E", strBackUpPath);
                    // The setting is removed and added again, and only modified sections are
                    // saved; RefreshSection makes later appSettings reads see the new value.
                    config.Save(ConfigurationSaveMode.Modified);
                    ConfigurationManager.RefreshSection("appSettings");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the unit file into the backup folder unless a file with the same name is already
        /// there, so the first copy of each name is kept. The folder is created when missing.
        /// Nothing here catches exceptions, so a failure reaches the caller.
        /// </summary>
        private void backUpData(string filename)
        {
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            string strBackUpPath = config.AppSettings.Settings["BackUpH4E"].Value;
            DirectoryInfo dirInfo = new DirectoryInfo(strBackUpPath);
            if (!dirInfo.Exists)
            {
                System.IO.Directory.CreateDirectory(strBackUpPath);
            }
            FileInfo fileInfo = new FileInfo(filename);
            if (fileInfo.Exists)
            {
                // Searches by exact file name in the top folder only.
                String[] arrfile = System.IO.Directory.GetFiles(strBackUpPath, fileInfo.Name, System.IO.SearchOption.TopDirectoryOnly);                
                if (arrfile.Length == 0)
                {
                   System.IO.File.Copy(fileInfo.FullName, strBackUpPath + "\\" + fileInfo.Name, true);
                }
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the timer, tray icon, menu and tooltip held in components, then the form
			// itself.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout. panel1 holds the left buttons, and panel2 holds the header, footer,
		/// content, study and agent areas. wb starts inside panelContent. The agent tree gets a
		/// root node named "root" with three region nodes whose names getLocalAgentCategory looks
		/// up. The header images carry the drag and double-click-maximise handlers. The network
		/// timer starts enabled with a 10000 ms interval, and the tray icon gets the
		/// show/update/exit menu.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode nodeMienBac = new System.Windows.Forms.TreeNode("Miền Bắc");
            System.Windows.Forms.TreeNode nodeMienTrung = new System.Windows.Forms.TreeNode("Miền Trung");
            System.Windows.Forms.TreeNode nodeMienNam = new System.Windows.Forms.TreeNode("Miền Nam");
            System.Windows.Forms.TreeNode nodeRoot = new System.Windows.Forms.TreeNode("HỆ THỐNG ĐẠI LÝ", new System.Windows.Forms.TreeNode[] {
            nodeMienBac,
            nodeMienTrung,
            nodeMienNam});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHome4English));
            this.wbAgentDetailInfo = new System.Windows.Forms.WebBrowser();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelContent = new System.Windows.Forms.Panel();
            this.wb = new System.Windows.Forms.WebBrowser();
            this.panelStudy = new System.Windows.Forms.Panel();
            this.panelStudyContent = new System.Windows.Forms.Panel();
            this.panelStudyContentSub = new System.Windows.Forms.Panel();
            this.panelViewResult = new System.Windows.Forms.Panel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.butViewResult = new System.Windows.Forms.PictureBox();
            this.panel12 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.butTranslateExample = new System.Windows.Forms.PictureBox();
            this.butFillgap = new System.Windows.Forms.PictureBox();
            this.butUnitListenRepeat = new System.Windows.Forms.PictureBox();
            this.butListenExercise = new System.Windows.Forms.PictureBox();
            this.butUnitListen = new System.Windows.Forms.PictureBox();
            this.butUnitGrammar = new System.Windows.Forms.PictureBox();
            this.butUnitVocabulary = new System.Windows.Forms.PictureBox();
            this.butUnitIntroduction = new System.Windows.Forms.PictureBox();
            this.wbBanner = new System.Windows.Forms.WebBrowser();
            this.pictureBox18 = new System.Windows.Forms.PictureBox();
            this.panel9 = new System.Windows.Forms.Panel();
            this.pictureBox20 = new System.Windows.Forms.PictureBox();
            this.pictureBox19 = new System.Windows.Forms.PictureBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.lblUnitPath = new System.Windows.Forms.Label();
            this.panel11 = new System.Windows.Forms.Panel();
            this.pictureBox17 = new System.Windows.Forms.PictureBox();
            this.pictureBox16 = new System.Windows.Forms.PictureBox();
            this.pictureBox15 = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.pictureBox13 = new System.Windows.Forms.PictureBox();
            this.pictureBox14 = new System.Windows.Forms.PictureBox();
            this.pictureBox12 = new System.Windows.Forms.PictureBox();
            this.pictureBox11 = new System.Windows.Forms.PictureBox();
            this.pictureBox10 = new System.Windows.Forms.PictureBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.picOnOff = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.panelViewUnitList = new System.Windows.Forms.Panel();
            this.tvHeThongDaiLy = new System.Windows.Forms.TreeView();
            this.btnTriThucMoi = new System.Windows.Forms.PictureBox();
            this.btnTinKhuyenMai = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnQuanLyBaiHoc = new System.Windows.Forms.PictureBox();
            this.btnHocBaiCu = new System.Windows.Forms.PictureBox();
            this.btnPreIntermediate = new System.Windows.Forms.PictureBox();
            this.btnIntermediate = new System.Windows.Forms.PictureBox();
            this.btnElementary = new System.Windows.Forms.PictureBox();
            this.btnAgentSystem = new System.Windows.Forms.PictureBox();
            this.btnHoiDap = new System.Windows.Forms.PictureBox();
            this.pictureBox22 = new System.Windows.Forms.PictureBox();
            this.butICard = new System.Windows.Forms.PictureBox();
            this.butUpdate = new System.Windows.Forms.PictureBox();
            this.butGuidle = new System.Windows.Forms.PictureBox();
            this.butIntroduction = new System.Windows.Forms.PictureBox();
            this.pictureBox21 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuShow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuUpdateLocal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTrayExit = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.timerNetworkDetect = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel2.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.panelStudy.SuspendLayout();
            this.panelStudyContent.SuspendLayout();
            this.panelViewResult.SuspendLayout();
            this.panel14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.butViewResult)).BeginInit();
            this.panel12.SuspendLayout();
            this.panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.butTranslateExample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.butFillgap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.butUnitListenRepeat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.butListenExercise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.butUnitListen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.butUnitGrammar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.butUnitVocabulary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.butUnitIntroduction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox18)).BeginInit();
            this.panel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox19)).BeginInit();
            this.panel8.SuspendLayout();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox15)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOnOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnTriThucMoi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnTinKhuyenMai)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnQuanLyBaiHoc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHocBaiCu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPreIntermediate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnIntermediate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnElementary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAgentSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHoiDap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.butICard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.butUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.butGuidle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.butIntroduction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // wbAgentDetailInfo
            // 
            this.wbAgentDetailInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wbAgentDetailInfo.Location = new System.Drawing.Point(225, 60);
            this.wbAgentDetailInfo.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbAgentDetailInfo.Name = "wbAgentDetailInfo";
            this.wbAgentDetailInfo.Size = new System.Drawing.Size(400, 553);
            this.wbAgentDetailInfo.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.panelContent);
            this.panel2.Controls.Add(this.panelStudy);
            this.panel2.Controls.Add(this.panel11);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.panelViewUnitList);
            this.panel2.Controls.Add(this.tvHeThongDaiLy);
            this.panel2.Controls.Add(this.wbAgentDetailInfo);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(136, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(624, 658);
            this.panel2.TabIndex = 1;
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.wb);
            this.panelContent.Location = new System.Drawing.Point(243, 70);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(311, 151);
            this.panelContent.TabIndex = 11;
            // 
            // wb
            // 
            this.wb.AllowWebBrowserDrop = false;
            this.wb.CausesValidation = false;
            this.wb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wb.Location = new System.Drawing.Point(0, 0);
            this.wb.MinimumSize = new System.Drawing.Size(20, 20);
            this.wb.Name = "wb";
            this.wb.ScriptErrorsSuppressed = true;
            this.wb.Size = new System.Drawing.Size(311, 151);
            this.wb.TabIndex = 1;
            this.wb.WebBrowserShortcutsEnabled = false;
            // 
            // panelStudy
            // 
            this.panelStudy.Controls.Add(this.panelStudyContent);
            this.panelStudy.Controls.Add(this.panel12);
            this.panelStudy.Controls.Add(this.panel9);
            this.panelStudy.Controls.Add(this.panel8);
            this.panelStudy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStudy.Location = new System.Drawing.Point(0, 61);
            this.panelStudy.Name = "panelStudy";
            this.panelStudy.Size = new System.Drawing.Size(624, 552);
            this.panelStudy.TabIndex = 10;
            // 
            // panelStudyContent
            // 
            this.panelStudyContent.Controls.Add(this.panelStudyContentSub);
            this.panelStudyContent.Controls.Add(this.panelViewResult);
            this.panelStudyContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStudyContent.Location = new System.Drawing.Point(157, 29);
            this.panelStudyContent.Name = "panelStudyContent";
            this.panelStudyContent.Size = new System.Drawing.Size(467, 523);
            this.panelStudyContent.TabIndex = 11;
            // 
            // panelStudyContentSub
            // 
            this.panelStudyContentSub.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStudyContentSub.Location = new System.Drawing.Point(0, 0);
            this.panelStudyContentSub.Name = "panelStudyContentSub";
            this.panelStudyContentSub.Size = new System.Drawing.Size(467, 491);
            this.panelStudyContentSub.TabIndex = 1;
            // 
            // panelViewResult
            // 
            this.panelViewResult.Controls.Add(this.panel14);
            this.panelViewResult.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelViewResult.Location = new System.Drawing.Point(0, 491);
            this.panelViewResult.Name = "panelViewResult";
            this.panelViewResult.Size = new System.Drawing.Size(467, 32);
            this.panelViewResult.TabIndex = 0;
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.butViewResult);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel14.Location = new System.Drawing.Point(325, 0);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(142, 32);
            this.panel14.TabIndex = 1;
            // 
            // butViewResult
            // 
            this.butViewResult.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butViewResult.Dock = System.Windows.Forms.DockStyle.Left;
            this.butViewResult.Image = global::Home4English.Properties.Resources.ViewResult;
            this.butViewResult.Location = new System.Drawing.Point(0, 0);
            this.butViewResult.Name = "butViewResult";
            this.butViewResult.Size = new System.Drawing.Size(124, 32);
            this.butViewResult.TabIndex = 0;
            this.butViewResult.TabStop = false;
            this.butViewResult.Click += new System.EventHandler(this.butViewResult_Click);
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.panel10);
            this.panel12.Controls.Add(this.pictureBox18);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel12.Location = new System.Drawing.Point(0, 29);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(157, 523);
            this.panel12.TabIndex = 10;
            // 
            // panel10
            // 
            this.panel10.BackgroundImage = global::Home4English.Properties.Resources.MiddleBarBackground;
            this.panel10.Controls.Add(this.butTranslateExample);
            this.panel10.Controls.Add(this.butFillgap);
            this.panel10.Controls.Add(this.butUnitListenRepeat);
            this.panel10.Controls.Add(this.butListenExercise);
            this.panel10.Controls.Add(this.butUnitListen);
            this.panel10.Controls.Add(this.butUnitGrammar);
            this.panel10.Controls.Add(this.butUnitVocabulary);
            this.panel10.Controls.Add(this.butUnitIntroduction);
            this.panel10.Controls.Add(this.wbBanner);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(0, 22);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(157, 501);
            this.panel10.TabIndex = 10;
            // 
            // butTranslateExample
            // 
            this.butTranslateExample.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butTranslateExample.Image = global::Home4English.Properties.Resources.UnitTranslateExample;
            this.butTranslateExample.Location = new System.Drawing.Point(0, 237);
            this.butTranslateExample.Name = "butTranslateExample";
            this.butTranslateExample.Size = new System.Drawing.Size(157, 34);
            this.butTranslateExample.TabIndex = 0;
            this.butTranslateExample.TabStop = false;
            this.butTranslateExample.Click += new System.EventHandler(this.butTranslateExample_Click);
            // 
            // butFillgap
            // 
            this.butFillgap.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butFillgap.Image = global::Home4English.Properties.Resources.UnitFillgap;
            this.butFillgap.Location = new System.Drawing.Point(0, 169);
            this.butFillgap.Name = "butFillgap";
            this.butFillgap.Size = new System.Drawing.Size(157, 34);
            this.butFillgap.TabIndex = 0;
            this.butFillgap.TabStop = false;
            this.butFillgap.Click += new System.EventHandler(this.butFillgap_Click);
            // 
            // butUnitListenRepeat
            // 
            this.butUnitListenRepeat.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butUnitListenRepeat.Image = global::Home4English.Properties.Resources.UnitListenRepeat;
            this.butUnitListenRepeat.Location = new System.Drawing.Point(0, 203);
            this.butUnitListenRepeat.Name = "butUnitListenRepeat";
            this.butUnitListenRepeat.Size = new System.Drawing.Size(157, 34);
            this.butUnitListenRepeat.TabIndex = 0;
            this.butUnitListenRepeat.TabStop = false;
            this.butUnitListenRepeat.Click += new System.EventHandler(this.butUnitListenRepeat_Click);
            // 
            // butListenExercise
            // 
            this.butListenExercise.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butListenExercise.Image = global::Home4English.Properties.Resources.UnitListenExercise;
            this.butListenExercise.Location = new System.Drawing.Point(0, 101);
            this.butListenExercise.Name = "butListenExercise";
            this.butListenExercise.Size = new System.Drawing.Size(157, 34);
            this.butListenExercise.TabIndex = 0;
            this.butListenExercise.TabStop = false;
            this.butListenExercise.Click += new System.EventHandler(this.butListenExercise_Click);
            // 
            // butUnitListen
            // 
            this.butUnitListen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butUnitListen.Image = global::Home4English.Properties.Resources.UnitListen;
            this.butUnitListen.Location = new System.Drawing.Point(0, 135);
            this.butUnitListen.Name = "butUnitListen";
            this.butUnitListen.Size = new System.Drawing.Size(157, 34);
            this.butUnitListen.TabIndex = 0;
            this.butUnitListen.TabStop = false;
            this.butUnitListen.Click += new System.EventHandler(this.butUnitListen_Click);
            // 
            // butUnitGrammar
            // 
            this.butUnitGrammar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butUnitGrammar.Image = global::Home4English.Properties.Resources.UnitGrammar;
            this.butUnitGrammar.Location = new System.Drawing.Point(0, 67);
            this.butUnitGrammar.Name = "butUnitGrammar";
            this.butUnitGrammar.Size = new System.Drawing.Size(157, 34);
            this.butUnitGrammar.TabIndex = 0;
            this.butUnitGrammar.TabStop = false;
            this.butUnitGrammar.Click += new System.EventHandler(this.butUnitGrammar_Click);
            // 
            // butUnitVocabulary
            // 
            this.butUnitVocabulary.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butUnitVocabulary.Image = global::Home4English.Properties.Resources.UnitVocabulary;
            this.butUnitVocabulary.Location = new System.Drawing.Point(0, 34);
            this.butUnitVocabulary.Name = "butUnitVocabulary";
            this.butUnitVocabulary.Size = new System.Drawing.Size(157, 33);
            this.butUnitVocabulary.TabIndex = 0;
            this.butUnitVocabulary.TabStop = false;
            this.butUnitVocabulary.Click += new System.EventHandler(this.butUnitVocabulary_Click);
            // 
            // butUnitIntroduction
            // 
            this.butUnitIntroduction.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butUnitIntroduction.Image = global::Home4English.Properties.Resources.UnitIntroductionSelected;
            this.butUnitIntroduction.Location = new System.Drawing.Point(0, 0);
            this.butUnitIntroduction.Name = "butUnitIntroduction";
            this.butUnitIntroduction.Size = new System.Drawing.Size(157, 34);
            this.butUnitIntroduction.TabIndex = 0;
            this.butUnitIntroduction.TabStop = false;
            this.butUnitIntroduction.Click += new System.EventHandler(this.butUnitIntroduction_Click);
            // 
            // wbBanner
            // 
            this.wbBanner.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.wbBanner.Location = new System.Drawing.Point(-15, 255);
            this.wbBanner.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbBanner.Name = "wbBanner";
            this.wbBanner.ScrollBarsEnabled = false;
            this.wbBanner.Size = new System.Drawing.Size(170, 268);
            this.wbBanner.TabIndex = 1;
            // 
            // pictureBox18
            // 
            this.pictureBox18.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox18.Image = global::Home4English.Properties.Resources.MiddleBarTop;
            this.pictureBox18.Location = new System.Drawing.Point(0, 0);
            this.pictureBox18.Name = "pictureBox18";
            this.pictureBox18.Size = new System.Drawing.Size(157, 22);
            this.pictureBox18.TabIndex = 9;
            this.pictureBox18.TabStop = false;
            // 
            // panel9
            // 
            this.panel9.BackgroundImage = global::Home4English.Properties.Resources.Horizontal;
            this.panel9.Controls.Add(this.pictureBox20);
            this.panel9.Controls.Add(this.pictureBox19);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel9.Location = new System.Drawing.Point(0, 25);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(624, 4);
            this.panel9.TabIndex = 6;
            // 
            // pictureBox20
            // 
            this.pictureBox20.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox20.Location = new System.Drawing.Point(568, 0);
            this.pictureBox20.Name = "pictureBox20";
            this.pictureBox20.Size = new System.Drawing.Size(56, 4);
            this.pictureBox20.TabIndex = 1;
            this.pictureBox20.TabStop = false;
            // 
            // pictureBox19
            // 
            this.pictureBox19.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox19.Image = global::Home4English.Properties.Resources.HorizontalSpaceLeft;
            this.pictureBox19.Location = new System.Drawing.Point(0, 0);
            this.pictureBox19.Name = "pictureBox19";
            this.pictureBox19.Size = new System.Drawing.Size(6, 4);
            this.pictureBox19.TabIndex = 0;
            this.pictureBox19.TabStop = false;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.lblUnitPath);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(624, 25);
            this.panel8.TabIndex = 5;
            // 
            // lblUnitPath
            // 
            this.lblUnitPath.AutoSize = true;
            this.lblUnitPath.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnitPath.ForeColor = System.Drawing.Color.FromArgb(51, 176, 0);
            this.lblUnitPath.Location = new System.Drawing.Point(4, 3);
            this.lblUnitPath.Name = "lblUnitPath";
            this.lblUnitPath.Size = new System.Drawing.Size(318, 18);
            this.lblUnitPath.TabIndex = 0;
            this.lblUnitPath.Text = "Pre-Intermediate >> I love you >> Giới thiệu";
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.pictureBox17);
            this.panel11.Controls.Add(this.pictureBox16);
            this.panel11.Controls.Add(this.pictureBox15);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel11.Location = new System.Drawing.Point(0, 613);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(624, 45);
            this.panel11.TabIndex = 7;
            // 
            // pictureBox17
            // 
            this.pictureBox17.BackgroundImage = global::Home4English.Properties.Resources.FooterScale;
            this.pictureBox17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox17.Location = new System.Drawing.Point(237, 0);
            this.pictureBox17.Name = "pictureBox17";
            this.pictureBox17.Size = new System.Drawing.Size(197, 45);
            this.pictureBox17.TabIndex = 5;
            this.pictureBox17.TabStop = false;
            // 
            // pictureBox16
            // 
            this.pictureBox16.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox16.Image = global::Home4English.Properties.Resources.FooterRight;
            this.pictureBox16.Location = new System.Drawing.Point(434, 0);
            this.pictureBox16.Name = "pictureBox16";
            this.pictureBox16.Size = new System.Drawing.Size(190, 45);
            this.pictureBox16.TabIndex = 4;
            this.pictureBox16.TabStop = false;
            // 
            // pictureBox15
            // 
            this.pictureBox15.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox15.Image = global::Home4English.Properties.Resources.FooterLeft;
            this.pictureBox15.Location = new System.Drawing.Point(0, 0);
            this.pictureBox15.Name = "pictureBox15";
            this.pictureBox15.Size = new System.Drawing.Size(237, 45);
            this.pictureBox15.TabIndex = 3;
            this.pictureBox15.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pictureBox5);
            this.panel3.Controls.Add(this.pictureBox4);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.pictureBox3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(624, 61);
            this.panel3.TabIndex = 2;
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackgroundImage = global::Home4English.Properties.Resources.TopCenterBackground;
            this.pictureBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox5.Location = new System.Drawing.Point(265, 0);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(89, 61);
            this.pictureBox5.TabIndex = 6;
            this.pictureBox5.TabStop = false;
            this.pictureBox5.DoubleClick += new System.EventHandler(this.pictureBox13_Click);
            this.pictureBox5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox4.Image = global::Home4English.Properties.Resources.TopCenter1;
            this.pictureBox4.Location = new System.Drawing.Point(354, 0);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(38, 61);
            this.pictureBox4.TabIndex = 5;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.DoubleClick += new System.EventHandler(this.pictureBox13_Click);
            this.pictureBox4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.pictureBox6);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(392, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(232, 61);
            this.panel4.TabIndex = 4;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel7);
            this.panel6.Controls.Add(this.pictureBox11);
            this.panel6.Controls.Add(this.pictureBox10);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(232, 32);
            this.panel6.TabIndex = 2;
            // 
            // panel7
            // 
            this.panel7.BackgroundImage = global::Home4English.Properties.Resources.ControlBarBackground;
            this.panel7.Controls.Add(this.pictureBox13);
            this.panel7.Controls.Add(this.pictureBox14);
            this.panel7.Controls.Add(this.pictureBox12);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(167, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(65, 19);
            this.panel7.TabIndex = 5;
            this.panel7.DoubleClick += new System.EventHandler(this.pictureBox13_Click);
            this.panel7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.panel7.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.panel7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // pictureBox13
            // 
            this.pictureBox13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox13.Image = global::Home4English.Properties.Resources.Maximine;
            this.pictureBox13.Location = new System.Drawing.Point(23, 0);
            this.pictureBox13.Name = "pictureBox13";
            this.pictureBox13.Size = new System.Drawing.Size(19, 19);
            this.pictureBox13.TabIndex = 3;
            this.pictureBox13.TabStop = false;
            this.pictureBox13.Click += new System.EventHandler(this.pictureBox13_Click);
            // 
            // pictureBox14
            // 
            this.pictureBox14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox14.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox14.Image = global::Home4English.Properties.Resources.CloseWindow;
            this.pictureBox14.Location = new System.Drawing.Point(46, 0);
            this.pictureBox14.Name = "pictureBox14";
            this.pictureBox14.Size = new System.Drawing.Size(19, 19);
            this.pictureBox14.TabIndex = 4;
            this.pictureBox14.TabStop = false;
            this.pictureBox14.Click += new System.EventHandler(this.pictureBox14_Click);
            // 
            // pictureBox12
            // 
            this.pictureBox12.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox12.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox12.Image = global::Home4English.Properties.Resources.Minimize;
            this.pictureBox12.Location = new System.Drawing.Point(0, 0);
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.Size = new System.Drawing.Size(19, 19);
            this.pictureBox12.TabIndex = 2;
            this.pictureBox12.TabStop = false;
            this.pictureBox12.Click += new System.EventHandler(this.pictureBox12_Click);
            // 
            // pictureBox11
            // 
            this.pictureBox11.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pictureBox11.Image = global::Home4English.Properties.Resources.ControlBarBottom1;
            this.pictureBox11.Location = new System.Drawing.Point(167, 19);
            this.pictureBox11.Name = "pictureBox11";
            this.pictureBox11.Size = new System.Drawing.Size(65, 13);
            this.pictureBox11.TabIndex = 1;
            this.pictureBox11.TabStop = false;
            this.pictureBox11.DoubleClick += new System.EventHandler(this.pictureBox13_Click);
            this.pictureBox11.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox11.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox11.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // pictureBox10
            // 
            this.pictureBox10.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox10.Image = global::Home4English.Properties.Resources.ControlBarBeside;
            this.pictureBox10.Location = new System.Drawing.Point(0, 0);
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.Size = new System.Drawing.Size(167, 32);
            this.pictureBox10.TabIndex = 0;
            this.pictureBox10.TabStop = false;
            this.pictureBox10.DoubleClick += new System.EventHandler(this.pictureBox13_Click);
            this.pictureBox10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox10.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox10.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.pictureBox9);
            this.panel5.Controls.Add(this.pictureBox8);
            this.panel5.Controls.Add(this.picOnOff);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 32);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(232, 20);
            this.panel5.TabIndex = 1;
            // 
            // pictureBox9
            // 
            this.pictureBox9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox9.Image = global::Home4English.Properties.Resources.Help;
            this.pictureBox9.Location = new System.Drawing.Point(155, 0);
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.Size = new System.Drawing.Size(77, 20);
            this.pictureBox9.TabIndex = 2;
            this.pictureBox9.TabStop = false;
            this.pictureBox9.Click += new System.EventHandler(this.pictureBox9_Click);
            // 
            // pictureBox8
            // 
            this.pictureBox8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox8.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox8.Image = global::Home4English.Properties.Resources.Contact;
            this.pictureBox8.Location = new System.Drawing.Point(81, 0);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(74, 20);
            this.pictureBox8.TabIndex = 1;
            this.pictureBox8.TabStop = false;
            this.pictureBox8.Click += new System.EventHandler(this.pictureBox8_Click);
            // 
            // picOnOff
            // 
            this.picOnOff.Cursor = System.Windows.Forms.Cursors.Default;
            this.picOnOff.Dock = System.Windows.Forms.DockStyle.Left;
            this.picOnOff.Image = global::Home4English.Properties.Resources.HocOffline;
            this.picOnOff.Location = new System.Drawing.Point(0, 0);
            this.picOnOff.Name = "picOnOff";
            this.picOnOff.Size = new System.Drawing.Size(81, 20);
            this.picOnOff.TabIndex = 0;
            this.picOnOff.TabStop = false;
            // 
            // pictureBox6
            // 
            this.pictureBox6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pictureBox6.Image = global::Home4English.Properties.Resources.ControlBarBottom;
            this.pictureBox6.Location = new System.Drawing.Point(0, 52);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(232, 9);
            this.pictureBox6.TabIndex = 0;
            this.pictureBox6.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox3.Image = global::Home4English.Properties.Resources.TopVersion103;
            this.pictureBox3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(265, 61);
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.DoubleClick += new System.EventHandler(this.pictureBox13_Click);
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            this.pictureBox3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // panelViewUnitList
            // 
            this.panelViewUnitList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelViewUnitList.Location = new System.Drawing.Point(0, 0);
            this.panelViewUnitList.Name = "panelViewUnitList";
            this.panelViewUnitList.Size = new System.Drawing.Size(624, 658);
            this.panelViewUnitList.TabIndex = 3;
            // 
            // tvHeThongDaiLy
            // 
            this.tvHeThongDaiLy.AllowDrop = true;
            this.tvHeThongDaiLy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tvHeThongDaiLy.FullRowSelect = true;
            this.tvHeThongDaiLy.ItemHeight = 22;
            this.tvHeThongDaiLy.Location = new System.Drawing.Point(0, 60);
            this.tvHeThongDaiLy.Name = "tvHeThongDaiLy";
            nodeMienBac.Name = "ndMienBac";
            nodeMienBac.Text = "Miền Bắc";
            nodeMienTrung.Name = "ndMienTrung";
            nodeMienTrung.Text = "Miền Trung";
            nodeMienNam.Name = "ndMienNam";
            nodeMienNam.Text = "Miền Nam";
            nodeRoot.ForeColor = System.Drawing.Color.Green;
            nodeRoot.Name = "root";
            nodeRoot.NodeFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            nodeRoot.Text = "HỆ THỐNG ĐẠI LÝ";
            this.tvHeThongDaiLy.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            nodeRoot});
            this.tvHeThongDaiLy.ShowNodeToolTips = true;
            this.tvHeThongDaiLy.Size = new System.Drawing.Size(220, 553);
            this.tvHeThongDaiLy.TabIndex = 0;
            this.tvHeThongDaiLy.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tvHeThongDaiLy_MouseDoubleClick);
            // 
            // btnTriThucMoi
            // 
            this.btnTriThucMoi.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnTriThucMoi.Image = global::Home4English.Properties.Resources.Trithucmoi;
            this.btnTriThucMoi.Location = new System.Drawing.Point(8, 297);
            this.btnTriThucMoi.Name = "btnTriThucMoi";
            this.btnTriThucMoi.Size = new System.Drawing.Size(118, 29);
            this.btnTriThucMoi.TabIndex = 3;
            this.btnTriThucMoi.TabStop = false;
            this.btnTriThucMoi.Click += new System.EventHandler(this.btnTriThucMoi_Click);
            // 
            // btnTinKhuyenMai
            // 
            this.btnTinKhuyenMai.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnTinKhuyenMai.Image = global::Home4English.Properties.Resources.Tinkhuyenmai;
            this.btnTinKhuyenMai.Location = new System.Drawing.Point(8, 237);
            this.btnTinKhuyenMai.Name = "btnTinKhuyenMai";
            this.btnTinKhuyenMai.Size = new System.Drawing.Size(118, 29);
            this.btnTinKhuyenMai.TabIndex = 3;
            this.btnTinKhuyenMai.TabStop = false;
            this.btnTinKhuyenMai.Click += new System.EventHandler(this.btnTinKhuyenMai_Click);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::Home4English.Properties.Resources.LeftBackground;
            this.panel1.Controls.Add(this.btnQuanLyBaiHoc);
            this.panel1.Controls.Add(this.btnHocBaiCu);
            this.panel1.Controls.Add(this.btnPreIntermediate);
            this.panel1.Controls.Add(this.btnIntermediate);
            this.panel1.Controls.Add(this.btnElementary);
            this.panel1.Controls.Add(this.btnAgentSystem);
            this.panel1.Controls.Add(this.btnHoiDap);
            this.panel1.Controls.Add(this.pictureBox22);
            this.panel1.Controls.Add(this.btnTriThucMoi);
            this.panel1.Controls.Add(this.butICard);
            this.panel1.Controls.Add(this.btnTinKhuyenMai);
            this.panel1.Controls.Add(this.butUpdate);
            this.panel1.Controls.Add(this.butGuidle);
            this.panel1.Controls.Add(this.butIntroduction);
            this.panel1.Controls.Add(this.pictureBox21);
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(136, 658);
            this.panel1.TabIndex = 0;
            // 
            // btnQuanLyBaiHoc
            // 
            this.btnQuanLyBaiHoc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnQuanLyBaiHoc.Image = global::Home4English.Properties.Resources.QuanLyBaiHoc;
            this.btnQuanLyBaiHoc.Location = new System.Drawing.Point(8, 207);
            this.btnQuanLyBaiHoc.Name = "btnQuanLyBaiHoc";
            this.btnQuanLyBaiHoc.Size = new System.Drawing.Size(118, 29);
            this.btnQuanLyBaiHoc.TabIndex = 10;
            this.btnQuanLyBaiHoc.TabStop = false;
            this.btnQuanLyBaiHoc.Click += new System.EventHandler(this.btnQuanLyBaiHoc_Click);
            // 
            // btnHocBaiCu
            // 
            this.btnHocBaiCu.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHocBaiCu.Image = global::Home4English.Properties.Resources.Hocbaicu;
            this.btnHocBaiCu.Location = new System.Drawing.Point(7, 500);
            this.btnHocBaiCu.Name = "btnHocBaiCu";
            this.btnHocBaiCu.Size = new System.Drawing.Size(118, 29);
            this.btnHocBaiCu.TabIndex = 9;
            this.btnHocBaiCu.TabStop = false;
            this.btnHocBaiCu.Click += new System.EventHandler(this.btnHocBaiCu_Click_1);
            // 
            // btnPreIntermediate
            // 
            this.btnPreIntermediate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPreIntermediate.Image = global::Home4English.Properties.Resources.Pre_Intermediate;
            this.btnPreIntermediate.Location = new System.Drawing.Point(7, 440);
            this.btnPreIntermediate.Name = "btnPreIntermediate";
            this.btnPreIntermediate.Size = new System.Drawing.Size(118, 29);
            this.btnPreIntermediate.TabIndex = 8;
            this.btnPreIntermediate.TabStop = false;
            this.btnPreIntermediate.Click += new System.EventHandler(this.btnPreIntermediate_Click);
            // 
            // btnIntermediate
            // 
            this.btnIntermediate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnIntermediate.Image = global::Home4English.Properties.Resources.Intermediate;
            this.btnIntermediate.Location = new System.Drawing.Point(7, 470);
            this.btnIntermediate.Name = "btnIntermediate";
            this.btnIntermediate.Size = new System.Drawing.Size(118, 29);
            this.btnIntermediate.TabIndex = 7;
            this.btnIntermediate.TabStop = false;
            this.btnIntermediate.Click += new System.EventHandler(this.btnIntermediate_Click);
            // 
            // btnElementary
            // 
            this.btnElementary.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnElementary.Image = global::Home4English.Properties.Resources.Elementary;
            this.btnElementary.Location = new System.Drawing.Point(8, 410);
            this.btnElementary.Name = "btnElementary";
            this.btnElementary.Size = new System.Drawing.Size(118, 29);
            this.btnElementary.TabIndex = 3;
            this.btnElementary.TabStop = false;
            this.btnElementary.Click += new System.EventHandler(this.btnElementary_Click);
            // 
            // btnAgentSystem
            // 
            this.btnAgentSystem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAgentSystem.Image = global::Home4English.Properties.Resources.Hethongdaily;
            this.btnAgentSystem.Location = new System.Drawing.Point(8, 357);
            this.btnAgentSystem.Name = "btnAgentSystem";
            this.btnAgentSystem.Size = new System.Drawing.Size(118, 29);
            this.btnAgentSystem.TabIndex = 5;
            this.btnAgentSystem.TabStop = false;
            this.btnAgentSystem.Click += new System.EventHandler(this.btnAgentSystem_Click);
            // 
            // btnHoiDap
            // 
            this.btnHoiDap.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHoiDap.Image = global::Home4English.Properties.Resources.Hoidaptrongngay;
            this.btnHoiDap.Location = new System.Drawing.Point(8, 267);
            this.btnHoiDap.Name = "btnHoiDap";
            this.btnHoiDap.Size = new System.Drawing.Size(118, 29);
            this.btnHoiDap.TabIndex = 6;
            this.btnHoiDap.TabStop = false;
            this.btnHoiDap.Click += new System.EventHandler(this.btnHoiDap_Click);
            // 
            // pictureBox22
            // 
            this.pictureBox22.Image = global::Home4English.Properties.Resources.SelectUnit;
            this.pictureBox22.Location = new System.Drawing.Point(-1, 387);
            this.pictureBox22.Name = "pictureBox22";
            this.pictureBox22.Size = new System.Drawing.Size(136, 22);
            this.pictureBox22.TabIndex = 4;
            this.pictureBox22.TabStop = false;
            // 
            // butICard
            // 
            this.butICard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butICard.Image = global::Home4English.Properties.Resources.ButtonICard;
            this.butICard.Location = new System.Drawing.Point(8, 327);
            this.butICard.Name = "butICard";
            this.butICard.Size = new System.Drawing.Size(118, 29);
            this.butICard.TabIndex = 3;
            this.butICard.TabStop = false;
            this.butICard.Click += new System.EventHandler(this.butICard_Click);
            // 
            // butUpdate
            // 
            this.butUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butUpdate.Image = global::Home4English.Properties.Resources.ButtonUpdate;
            this.butUpdate.Location = new System.Drawing.Point(8, 177);
            this.butUpdate.Name = "butUpdate";
            this.butUpdate.Size = new System.Drawing.Size(118, 29);
            this.butUpdate.TabIndex = 3;
            this.butUpdate.TabStop = false;
            this.butUpdate.Click += new System.EventHandler(this.butUpdate_Click);
            // 
            // butGuidle
            // 
            this.butGuidle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butGuidle.Image = global::Home4English.Properties.Resources.ButtonGuidle;
            this.butGuidle.Location = new System.Drawing.Point(8, 147);
            this.butGuidle.Name = "butGuidle";
            this.butGuidle.Size = new System.Drawing.Size(118, 29);
            this.butGuidle.TabIndex = 3;
            this.butGuidle.TabStop = false;
            this.butGuidle.Click += new System.EventHandler(this.butGuidle_Click);
            // 
            // butIntroduction
            // 
            this.butIntroduction.Cursor = System.Windows.Forms.Cursors.Hand;
            this.butIntroduction.Image = global::Home4English.Properties.Resources.ButtonIntroduction;
            this.butIntroduction.Location = new System.Drawing.Point(8, 117);
            this.butIntroduction.Name = "butIntroduction";
            this.butIntroduction.Size = new System.Drawing.Size(118, 29);
            this.butIntroduction.TabIndex = 3;
            this.butIntroduction.TabStop = false;
            this.butIntroduction.Click += new System.EventHandler(this.butIntroduction_Click);
            // 
            // pictureBox21
            // 
            this.pictureBox21.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox21.Image = global::Home4English.Properties.Resources.Home4English;
            this.pictureBox21.Location = new System.Drawing.Point(0, 86);
            this.pictureBox21.Name = "pictureBox21";
            this.pictureBox21.Size = new System.Drawing.Size(136, 30);
            this.pictureBox21.TabIndex = 2;
            this.pictureBox21.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pictureBox2.Image = global::Home4English.Properties.Resources.LeftBottom;
            this.pictureBox2.Location = new System.Drawing.Point(0, 538);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(136, 120);
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox1.Image = global::Home4English.Properties.Resources.LeftTop;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(136, 86);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox13_Click);
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuShow,
            this.toolStripSeparator4,
            this.mnuUpdateLocal,
            this.toolStripMenuItem3,
            this.menuTrayExit});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(210, 82);
            // 
            // menuShow
            // 
            this.menuShow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.menuShow.Name = "menuShow";
            this.menuShow.Size = new System.Drawing.Size(209, 22);
            this.menuShow.Text = "Hiện giao diện học tập";
            this.menuShow.Click += new System.EventHandler(this.menuShow_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(206, 6);
            // 
            // mnuUpdateLocal
            // 
            this.mnuUpdateLocal.Name = "mnuUpdateLocal";
            this.mnuUpdateLocal.Size = new System.Drawing.Size(209, 22);
            this.mnuUpdateLocal.Text = "Cập nhật bài học";
            this.mnuUpdateLocal.Click += new System.EventHandler(this.mnuUpdateLocal_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(206, 6);
            // 
            // menuTrayExit
            // 
            this.menuTrayExit.Name = "menuTrayExit";
            this.menuTrayExit.Size = new System.Drawing.Size(209, 22);
            this.menuTrayExit.Text = "Thoát";
            this.menuTrayExit.Click += new System.EventHandler(this.menuTrayExit_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon1.BalloonTipText = "Sunrise Learning - Home4English";
            this.notifyIcon1.BalloonTipTitle = "Sunrise Learning - Home4English";
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Sunrise Learning - Home4English";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // timerNetworkDetect
            // 
            this.timerNetworkDetect.Enabled = true;
            this.timerNetworkDetect.Interval = 10000;
            this.timerNetworkDetect.Tick += new System.EventHandler(this.timerNetworkDetect_Tick);
            // 
            // frmHome4English
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 658);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmHome4English";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.frmHome4English_Load);
            this.panel2.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.panelStudy.ResumeLayout(false);
            this.panelStudyContent.ResumeLayout(false);
            this.panelViewResult.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.butViewResult)).EndInit();
            this.panel12.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.butTranslateExample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.butFillgap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.butUnitListenRepeat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.butListenExercise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.butUnitListen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.butUnitGrammar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.butUnitVocabulary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.butUnitIntroduction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox18)).EndInit();
            this.panel9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox19)).EndInit();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox15)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOnOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnTriThucMoi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnTinKhuyenMai)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnQuanLyBaiHoc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHocBaiCu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPreIntermediate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnIntermediate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnElementary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAgentSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnHoiDap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.butICard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.butUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.butGuidle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.butIntroduction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion
	}
}
