/*
 * Runs the update form and the main window's version and network checks against the main service
 * or a LessonService on a port of the test's own. Afterwards the tests check the temp folder, the
 * messages shown and the lastupdate registry value.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Home4English.Tests
{
    public class UpdateTests
    {
        private static DateTime LastUpdate()
        {
            // Reads back the time written by Ui.SetLastUpdate or recorded by an update.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Global Education\\Home4English 1.0.3");
            return Convert.ToDateTime(key.GetValue("lastupdate"));
        }

        [Fact]
        public void UpdateDownloadsTheNewestLessonOfEachLevelAndKeepsThoseItHas()
        {
            Ui.UseService(Ui.MainService);
            Ui.ClearLessons();
            Ui.SetLastUpdate(DateTime.Now.AddDays(-5));
            Directory.CreateDirectory(Ui.TempFolder);
            // A lesson already present must be kept as is, while the leftover .h4etmp file must be
            // gone after the update.
            File.WriteAllText(Path.Combine(Ui.TempFolder, "P261213.h4e"), "kept");
            File.WriteAllText(Path.Combine(Ui.TempFolder, "E261213.h4etmp"), "left by an interrupted update");
            Ui.Run(() => new frmUpdate().ShowDialog());
            foreach (string name in new[] { "E261213.h4e", "I261213.h4e" })
            {
                DataSet lesson = new DataSet();
                lesson.ReadXml(Path.Combine(Ui.TempFolder, name));
                // Each downloaded lesson must read as XML with eight unit parts and its media as
                // binary data.
                Assert.Equal(8, lesson.Tables["tbl_course_unit_part"].Rows.Count);
                Assert.IsType<byte[]>(lesson.Tables["tbl_course_module_media"].Rows[0]["media_data"]);
            }
            Assert.Equal("kept", File.ReadAllText(Path.Combine(Ui.TempFolder, "P261213.h4e")));
            Assert.Empty(Directory.GetFiles(Ui.TempFolder, "*tmp"));
            // A successful update records its time: within the last minute.
            Assert.True(LastUpdate() > DateTime.Now.AddMinutes(-1));
        }

        [Fact]
        public void APackageTheServiceCannotReadIsReportedAndLeavesNoPartialFile()
        {
            Ui.ClearLessons();
            Ui.SetLastUpdate(DateTime.Now.AddDays(-5));
            using (LessonService service = new LessonService(1868))
            {
                Ui.UseService(service.Url);
                // Removing a package from the server's folder makes that one download fail, and a
                // message must name the file.
                File.Delete(Path.Combine(service.Packages, "E261213.h4e"));
                var messages = Ui.Run(() => new frmUpdate().ShowDialog(), message => DialogResult.OK);
                Assert.Contains(messages, m => m.Contains("E261213.h4e"));
            }
            // No partial E file may remain, the other level must still arrive, and lastupdate must
            // keep the five-day-old value set above.
            Assert.False(File.Exists(Path.Combine(Ui.TempFolder, "E261213.h4e")));
            Assert.True(File.Exists(Path.Combine(Ui.TempFolder, "I261213.h4e")));
            Assert.True(LastUpdate() < DateTime.Now.AddDays(-4));
        }

        [Fact]
        public void WithNoServiceTheUpdateTellsTheLearnerAndEnds()
        {
            // Nothing listens on this port, so the update must report that it cannot connect.
            Ui.UseService("http://localhost:1869/WeeklyLesson.asmx");
            var messages = Ui.Run(() => new frmUpdate().ShowDialog(), message => DialogResult.OK);
            Assert.Contains(messages, m => m.Contains("Không thể kết nối"));
        }

        [Fact]
        public void TheNetworkIndicatorFollowsTheService()
        {
            using (LessonService service = new LessonService(1867))
            {
                Ui.UseService(service.Url);
                Ui.Run(() =>
                {
                    frmHome4English form = new frmHome4English();
                    // The tick handler is called directly; the form is never shown.
                    Ui.Click(form, "timerNetworkDetect_Tick");
                    Assert.Equal("Quý khách đang học tập Online", Ui.Get<ToolTip>(form, "toolTip1").GetToolTip(Ui.Get<PictureBox>(form, "picOnOff")));
                    // Stops the server mid-test; the using block's Dispose then finds the process
                    // exited and does nothing.
                    service.Dispose();
                    Ui.Click(form, "timerNetworkDetect_Tick");
                    Assert.Equal("Quý khách đang học tập Offline", Ui.Get<ToolTip>(form, "toolTip1").GetToolTip(Ui.Get<PictureBox>(form, "picOnOff")));
                    form.Dispose();
                });
            }
        }

        [Fact]
        public void AnOlderProgramVersionIsToldToUpdateAndCloses()
        {
            Ui.SetLastUpdate(DateTime.Now);
            frmHome4English form = null;
            // The server reports version 1.0.4, so the running program counts as older.
            using (LessonService service = new LessonService(1866, "1.0.4"))
            {
                Ui.UseService(service.Url);
                var messages = Ui.Run(() =>
                {
                    form = new frmHome4English();
                    form.Show();
                }, message => DialogResult.OK);
                Assert.Equal(new[] { "WARNING: Quý khách vui lòng cập nhật phiên bản mới nhất của phần mềm Home4English!" }, messages);
            }
            // Once the warning is answered OK, the window must have been disposed.
            Assert.True(form.IsDisposed);
        }
    }
}
