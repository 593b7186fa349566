/*
 * Exercises the lesson-folder form: each test fills folders with lesson files, points the
 * BackUpH4E setting at the old one, then drives the form's private click handlers inside Ui.Run.
 * ChooseAndSave presets the folder dialog, accepts it and saves. The tests then check which files
 * moved and what the setting holds afterwards.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Home4English.Tests
{
    public class LessonFolderTests
    {
        // Chooses newFolder in the folder dialog and saves it; beforeSave runs in between. Returns the messages shown.
        private static List<string> ChooseAndSave(string newFolder, Action beforeSave)
        {
            return Ui.Run(() =>
            {
                frmQuanLyBaiHoc form = new frmQuanLyBaiHoc();
                form.Show();
                // SelectedPath is preset before the dialog opens, so the dialog callback only has
                // to press OK for newFolder to become the choice.
                Ui.Get<FolderBrowserDialog>(form, "brDialogQuanLyBaiHoc").SelectedPath = newFolder;
                Ui.Click(form, "btnOpenDialog_Click");
                // Runs after the choice but before saving, so a test can change the disk in
                // between; any message box is answered Cancel because Ui.Run gets no answer
                // function.
                beforeSave();
                Ui.Click(form, "btnSave_Click");
            }, dialog: dialog => Ui.FindButton(dialog, "OK").PerformClick());
        }

        [Fact]
        public void SavingAChosenFolderMovesTheLessonsAndKeepsTheFolder()
        {
            string oldFolder = Ui.NewFolder("old");
            string newFolder = Ui.NewFolder("new");
            File.WriteAllText(Path.Combine(oldFolder, "E261213.h4e"), "lesson");
            File.WriteAllText(Path.Combine(oldFolder, "notes.txt"), "other");
            File.WriteAllText(Path.Combine(oldFolder, "E261206.h4e"), "lesson");
            // The new folder already holds E261206.h4e, so one moved name clashes, yet the test
            // still expects no message at all.
            File.WriteAllText(Path.Combine(newFolder, "E261206.h4e"), "lesson");
            Ui.SetBackUpFolder(oldFolder);
            var messages = ChooseAndSave(newFolder, () => { });
            Assert.Empty(messages);
            Assert.True(File.Exists(Path.Combine(newFolder, "E261213.h4e")));
            Assert.False(File.Exists(Path.Combine(oldFolder, "E261213.h4e")));
            // Only .h4e files move; the text file must stay in the old folder.
            Assert.True(File.Exists(Path.Combine(oldFolder, "notes.txt")));
            Assert.Equal(newFolder, ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["BackUpH4E"].Value);
        }

        [Fact]
        public void AFolderThatCannotBeSavedIsReported()
        {
            string oldFolder = Ui.NewFolder("old");
            string newFolder = Ui.NewFolder("new");
            File.WriteAllText(Path.Combine(oldFolder, "E261213.h4e"), "lesson");
            Ui.SetBackUpFolder(oldFolder);
            // Deleting the chosen folder after it was picked makes saving fail, which must bring
            // exactly one warning and leave the lesson where it was.
            var messages = ChooseAndSave(newFolder, () => Directory.Delete(newFolder));
            Assert.Equal(new[] { "WARNING: Không thể lưu thư mục bài học, xin quý khách vui lòng thử lại!" }, messages);
            Assert.True(File.Exists(Path.Combine(oldFolder, "E261213.h4e")));
        }

        [Fact]
        public void SavingWithNoFolderChosenMovesNothing()
        {
            string oldFolder = Ui.NewFolder("old");
            File.WriteAllText(Path.Combine(oldFolder, "E261213.h4e"), "lesson");
            Ui.SetBackUpFolder(oldFolder);
            Ui.Run(() =>
            {
                frmQuanLyBaiHoc form = new frmQuanLyBaiHoc();
                form.Show();
                // No path is preset and the dialog is cancelled, so saving afterwards must leave
                // both the lesson and the BackUpH4E setting as they were.
                Ui.Click(form, "btnOpenDialog_Click");
                Ui.Click(form, "btnSave_Click");
            }, dialog: dialog => Ui.FindButton(dialog, "Cancel").PerformClick());
            Assert.True(File.Exists(Path.Combine(oldFolder, "E261213.h4e")));
            Assert.Equal(oldFolder, ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["BackUpH4E"].Value);
        }
    }
}
