/*
 * Drives the main window through its private handlers on Ui's UI thread, with lessons put in the
 * program's temp folder and the backup folder set in config. The tests cover opening an old unit
 * from the backup folder, the side pages, the dealer tree and the program's start. They assert on
 * labels, browser pages, tree nodes and the message texts Ui.Run returns, and OpenFile supplies
 * the answer to the file-open dialog.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Home4English.Tests
{
    public class MainWindowTests
    {
        // Answers the open dialog as a learner would: notes the folder it starts in, then opens file.
        private static Action<Form> OpenFile(string file, Action<string> startFolder)
        {
            return dialog =>
            {
                // The dialog is recognised by a child whose type name is MWFFileView, whose
                // CurrentFolder is read by reflection, public or not; Single throws if there is no
                // such child or more than one.
                Control view = dialog.Controls.Cast<Control>().Single(c => c.GetType().Name == "MWFFileView");
                startFolder((string) view.GetType().GetProperty("CurrentFolder", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(view));
                // The file name box is taken to be the only editable (DropDown style) combo box;
                // typing the full path there and pressing Open opens that file.
                dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                Ui.FindButton(dialog, "Open").PerformClick();
            };
        }

        [Fact]
        public void AnOldUnitOpensAtPartOneWhenAllThreeLevelsAreCurrent()
        {
            Ui.ClearLessons();
            string backUp = Ui.NewFolder("backup");
            Ui.SetBackUpFolder(backUp);
            foreach (string level in new[] { "E", "P", "I" })
            {
                // Every level gets a lesson dated now, the condition under which an old unit is
                // expected to open.
                Ui.PutLesson(level + "261213", level + "261213", DateTime.Now);
            }
            string oldUnit = Path.Combine(backUp, "P261129.h4e");
            // The old unit is the P261213 sample dated fourteen days back, saved as P261129 and
            // moved into the backup folder, where the dialog must start.
            File.Move(Ui.PutLesson("P261213", "P261129", DateTime.Now.AddDays(-14)), oldUnit);
            // Without Singleline, .* stops at the end of a line, so each match deletes from a part
            // 8 row to the end of its line, leaving a cut-down unit.
            File.WriteAllText(oldUnit, Regex.Replace(File.ReadAllText(oldUnit), "<tbl_course_unit_part><course_part_id>8<.*", ""));
            string startFolder = null;
            var messages = Ui.Run(() =>
            {
                frmHome4English form = Ui.OpenMainWindow();
                Ui.Click(form, "btnHocBaiCu_Click_1");
                Assert.Equal("Pre-Intermediate >> Unit 12: Travelling >> Introduction", Ui.Get<Label>(form, "lblUnitPath").Text);
                Assert.Contains("Ticket is ...", Ui.Page(form));
                Ui.Click(form, "butTranslateExample_Click");
                form.Dispose();
            }, dialog: OpenFile(oldUnit, folder => startFolder = folder));
            // Trailing separators are trimmed because the dialog's folder may end with one while
            // NewFolder's path does not.
            Assert.Equal(backUp.TrimEnd('/'), startFolder.TrimEnd('/'));
            // Over the whole run exactly one message box appears, the update warning, and the old
            // unit file is not moved or deleted.
            Assert.Equal(new[] { "WARNING: Quý khách vui lòng cập nhật bài học mới nhất!" }, messages);
            Assert.True(File.Exists(oldUnit));
        }

        [Fact]
        public void AnOldUnitIsRefusedUntilAllThreeLevelsAreUpdated()
        {
            Ui.ClearLessons();
            string backUp = Ui.NewFolder("backup");
            Ui.SetBackUpFolder(backUp);
            Ui.PutLesson("E261213", "E261213", DateTime.Now);
            Ui.PutLesson("P261213", "P261213", DateTime.Now);
            // The Intermediate lesson is five days old, so not every level is current and opening
            // an old unit must be refused with one warning.
            Ui.PutLesson("I261213", "I261213", DateTime.Now.AddDays(-5));
            string oldUnit = Path.Combine(backUp, "E261129.h4e");
            File.Move(Ui.PutLesson("E261213", "E261129", DateTime.Now.AddDays(-14)), oldUnit);
            var messages = Ui.Run(() =>
            {
                frmHome4English form = Ui.OpenMainWindow();
                Ui.Click(form, "btnHocBaiCu_Click_1");
                form.Dispose();
            }, dialog: OpenFile(oldUnit, folder => { }));
            Assert.Equal(new[] { "WARNING: Quý khách vui lòng cập nhật đầy đủ bài học mới nhất ở cả ba trình độ mới có thể học được bài cũ!" }, messages);
        }

        [Fact]
        public void TheSidePagesShowTheNewestLessonsEntryWithItsImage()
        {
            Ui.ClearLessons();
            Ui.Run(() =>
            {
                frmHome4English form = Ui.OpenMainWindow();
                Ui.Click(form, "btnTriThucMoi_Click");
                Assert.Equal(Ui.Resource("Welcome"), Ui.Page(form));
                // Before any lesson exists the page is the Welcome resource; lessons added
                // afterwards are picked up on the next click without reopening the window.
                Ui.PutLesson("E261213", "E261213", DateTime.Now);
                Ui.PutLesson("P261213", "P261206", DateTime.Now);
                // Each button's page must show the expected entry from the newest lessons and
                // reference a .png image.
                foreach (var page in new[] { Tuple.Create("btnTriThucMoi_Click", "Mỗi ngày một từ: family"), Tuple.Create("btnHoiDap_Click", "Hỏi: \"family\" nghĩa là gì?"), Tuple.Create("btnTinKhuyenMai_Click", "Giảm giá thẻ học tháng này"), Tuple.Create("butICard_Click", "Thẻ học Online 3 tháng") })
                {
                    Ui.Click(form, page.Item1);
                    Assert.Contains(page.Item2, Ui.Page(form));
                    Assert.Contains(".png\"", Ui.Page(form));
                }
                form.Dispose();
            });
        }

        [Fact]
        public void TheDealerListShowsTheRegionsCategoriesAndDealers()
        {
            Ui.ClearLessons();
            Ui.PutLesson("E261213", "E261213", DateTime.Now);
            Ui.Run(() =>
            {
                frmHome4English form = Ui.OpenMainWindow();
                TreeView tree = Ui.Get<TreeView>(form, "tvHeThongDaiLy");
                Ui.Click(form, "btnAgentSystem_Click");
                TreeNode root = tree.Nodes["root"];
                // Region nodes are looked up by Name under the node named root; the first dealer
                // under each region must carry the expected city.
                Assert.Equal(new[] { "Hà Nội", "Đà Nẵng", "TP. Hồ Chí Minh" }, new[] { "ndMienBac", "ndMienTrung", "ndMienNam" }.Select(n => root.Nodes[n].Nodes[0].Text));
                // Opening the list selects the first northern dealer and shows its details.
                Assert.Same(root.Nodes["ndMienBac"].Nodes[0], tree.SelectedNode);
                Assert.Contains("Nhà sách Tiến Thọ", Ui.Page(form, "wbAgentDetailInfo"));
                Assert.Contains("tientho@books.example", Ui.Page(form, "wbAgentDetailInfo"));

                // A left press with a click count of 2, passed straight to the double-click
                // handler, acts on whichever node is selected.
                MouseEventArgs doubleClick = new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0);
                tree.SelectedNode = root.Nodes["ndMienTrung"].Nodes[0];
                Ui.Call(form, "tvHeThongDaiLy_MouseDoubleClick", tree, doubleClick);
                Assert.Contains("Nhà sách Đà Nẵng", Ui.Page(form, "wbAgentDetailInfo"));
                Assert.Contains("Mở cửa cả tuần.", Ui.Page(form, "wbAgentDetailInfo"));
                // The previous dealer's details must be replaced, not appended.
                Assert.DoesNotContain("Tiến Thọ", Ui.Page(form, "wbAgentDetailInfo"));

                root.Nodes["ndMienNam"].Collapse();
                tree.SelectedNode = root.Nodes["ndMienNam"];
                Ui.Call(form, "tvHeThongDaiLy_MouseDoubleClick", tree, doubleClick);
                Assert.True(root.Nodes["ndMienNam"].IsExpanded);
                form.Dispose();
            });
        }

        [Fact]
        public void TheStartShowsTheWelcomeAsksForAnOldUpdateAndKeepsABackUpFolder()
        {
            Ui.ClearLessons();
            // With BackUpH4E empty, the program must choose a folder itself: one under
            // ProgramFolder that exists on disk.
            Ui.SetBackUpFolder("");
            Ui.UseService(Ui.MainService);
            // A last update three days old makes the start show the warning; once it is answered
            // OK, E261213.h4e must appear in the emptied temp folder, so an update ran.
            Ui.SetLastUpdate(DateTime.Now.AddDays(-3));
            frmHome4English first = null;
            var messages = Ui.Run(() =>
            {
                first = new frmHome4English();
                first.Show();
            }, message => DialogResult.OK);
            Assert.Equal(new[] { "WARNING: Quý khách vui lòng cập nhật bài học mới nhất!" }, messages);
            Assert.Equal("Sunrise Learning - Home4English 1.0.3", first.Text);
            Assert.Equal(Ui.Resource("Welcome"), Ui.Page(first));
            Assert.Equal("Quý khách đang học tập Online", Ui.Get<ToolTip>(first, "toolTip1").GetToolTip(Ui.Get<PictureBox>(first, "picOnOff")));
            Assert.True(File.Exists(Path.Combine(Ui.TempFolder, "E261213.h4e")));
            string backUp = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["BackUpH4E"].Value;
            Assert.StartsWith(Ui.ProgramFolder, backUp);
            Assert.True(Directory.Exists(backUp));

            // The update just made is recorded: the next start asks for none.
            messages = Ui.Run(() =>
            {
                // The second start must show no message, since the first one recorded a fresh
                // update.
                first.Dispose();
                new frmHome4English().Show();
            });
            Assert.Empty(messages);
            // Windows still open are disposed on the UI thread, where they were created.
            Ui.Run(() => Application.OpenForms.OfType<frmHome4English>().ToList().ForEach(f => f.Dispose()));
        }
    }
}
