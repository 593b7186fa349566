/*
 * Covers studying a lesson in the main window: the static pages, each level's newest lesson, the
 * expiry of an old lesson, the part buttons and grading. Most tests first call PutCurrentLessons,
 * which empties the temp folder, makes a fresh backup folder and puts one lesson dated yesterday
 * for each of the three levels.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Home4English.Tests
{
    public class StudyTests
    {
        /// <summary>
        /// Set by PutCurrentLessons and read by tests that look for copies in the backup folder;
        /// sharing it works only because the assembly disables test parallelization.
        /// </summary>
        private static string backUp;

        private static void PutCurrentLessons()
        {
            Ui.ClearLessons();
            backUp = Ui.NewFolder("backup");
            Ui.SetBackUpFolder(backUp);
            foreach (string level in new[] { "E", "P", "I" })
            {
                // Dated one day back, each lesson counts as current, unlike the five-day-old
                // lesson in the expiry test.
                Ui.PutLesson(level + "261213", level + "261213", DateTime.Now.AddDays(-1));
            }
        }

        [Fact]
        public void TheStaticPagesShowTheirResourcePage()
        {
            // No lessons are set up: these pages must equal the program's resource strings
            // exactly.
            Ui.Run(() =>
            {
                frmHome4English form = Ui.OpenMainWindow();
                Ui.Click(form, "butIntroduction_Click");
                Assert.Equal(Ui.Resource("Intro103"), Ui.Page(form));
                Ui.Click(form, "butGuidle_Click");
                Assert.Equal(Ui.Resource("Guidle"), Ui.Page(form));
                Ui.Click(form, "pictureBox8_Click");
                Assert.Equal(Ui.Resource("ContactInfo"), Ui.Page(form));
                form.Dispose();
            });
        }

        [Fact]
        public void EachLevelShowsPartOneOfItsNewestLessonAndKeepsACopy()
        {
            PutCurrentLessons();
            // An extra Elementary lesson, E261206, made from the same sample, must not be the one
            // shown and must be gone from the temp folder by the end.
            Ui.PutLesson("E261213", "E261206", DateTime.Now.AddDays(-1));
            Ui.Run(() =>
            {
                frmHome4English form = Ui.OpenMainWindow();
                foreach (var level in new[] { Tuple.Create("btnElementary_Click", "Elementary >> Unit 12: My Family", "E261213.h4e", "Family is ..."), Tuple.Create("btnPreIntermediate_Click", "Pre-Intermediate >> Unit 12: Travelling", "P261213.h4e", "Ticket is ..."), Tuple.Create("btnIntermediate_Click", "Intermediate >> Unit 12: At Work", "I261213.h4e", "Meeting is ...") })
                {
                    Ui.Click(form, level.Item1);
                    Assert.Equal(level.Item2 + " >> Introduction", Ui.Get<Label>(form, "lblUnitPath").Text);
                    Assert.Contains(level.Item4, Ui.Page(form));
                    Assert.Contains("type=\"radio\"", Ui.Page(form));
                    // While a level is open the banner browser must carry a marquee, and the
                    // level's lesson file must have been copied into the backup folder.
                    Assert.Contains("<marquee", Ui.Page(form, "wbBanner"));
                    Assert.True(File.Exists(Path.Combine(backUp, level.Item3)));
                }
                form.Dispose();
            });
            Assert.False(File.Exists(Path.Combine(Ui.TempFolder, "E261206.h4e")));
        }

        [Fact]
        public void ALessonPastItsFourDaysIsDeletedAndTheLearnerAskedToUpdate()
        {
            PutCurrentLessons();
            // Overwrites the Elementary lesson with one dated five days back; opening that level
            // must delete the file and show one update warning.
            string expired = Ui.PutLesson("E261213", "E261213", DateTime.Now.AddDays(-5));
            var messages = Ui.Run(() =>
            {
                frmHome4English form = Ui.OpenMainWindow();
                Ui.Click(form, "btnElementary_Click");
                form.Dispose();
            });
            Assert.Equal(new[] { "WARNING: Quý khách vui lòng cập nhật bài học mới nhất!" }, messages);
            Assert.False(File.Exists(expired));
        }

        [Fact]
        public void EachPartButtonShowsItsPartAndOffersResultsOnlyForQuestions()
        {
            PutCurrentLessons();
            Ui.Run(() =>
            {
                frmHome4English form = Ui.OpenMainWindow();
                Ui.Click(form, "btnElementary_Click");
                // The third item says whether the results panel shows: true only for Introduction,
                // Grammar, Listening Exercise and Fill in the gaps.
                var parts = new[] { Tuple.Create("butUnitIntroduction_Click", "Introduction", true), Tuple.Create("butUnitVocabulary_Click", "Vocabulary", false), Tuple.Create("butUnitGrammar_Click", "Grammar", true), Tuple.Create("butListenExercise_Click", "Listening Exercise", true), Tuple.Create("butUnitListen_Click", "Listening", false), Tuple.Create("butFillgap_Click", "Fill in the gaps", true), Tuple.Create("butUnitListenRepeat_Click", "Listen and Repeat", false), Tuple.Create("butTranslateExample_Click", "Translate Examples", false) };
                foreach (var part in parts)
                {
                    Ui.Click(form, part.Item1);
                    Assert.Equal("Elementary >> Unit 12: My Family >> " + part.Item2, Ui.Get<Label>(form, "lblUnitPath").Text);
                    Assert.Equal(part.Item3, Ui.Get<Panel>(form, "panelViewResult").Visible);
                }
                // After the last button, Translate Examples, the page must hold this translation
                // line.
                Assert.Contains("family: nhà của tôi.", Ui.Page(form));
                form.Dispose();
            });
        }

        [Fact]
        public void ViewResultGradesTheAnswersSetInThePage()
        {
            PutCurrentLessons();
            string result = null;
            Ui.Run(() =>
            {
                frmHome4English form = Ui.OpenMainWindow();
                Ui.Click(form, "btnElementary_Click");
                // Answers are set in the live page's DOM: radio buttons are checked and the fill
                // gap gets a value, each picked by input name and value.
                HtmlElement[] inputs = Ui.Get<WebBrowser>(form, "wb").Document.GetElementsByTagName("input").Cast<HtmlElement>().ToArray();
                foreach (var answer in new[] { Tuple.Create("radABCD_1_", "A"), Tuple.Create("radCW_1_", "B"), Tuple.Create("radTF_1_", "B") })
                {
                    // Single throws unless exactly one input matches the name and value, so a
                    // change in the page's markup fails here first.
                    inputs.Single(i => i.Name == answer.Item1 && i.GetAttribute("value") == answer.Item2).SetAttribute("checked", "True");
                }
                inputs.Single(i => i.Name == "txtFillGap_1_").SetAttribute("value", "family");
                Ui.Click(form, "butViewResult_Click");
                result = Ui.Page(form);
                // Viewing results must hide the results panel and show the expected 3/5 score and
                // the no-answer note.
                Assert.False(Ui.Get<Panel>(form, "panelViewResult").Visible);
                form.Dispose();
            });
            Assert.Contains("Bài làm của bạn được <b>3/5</b>", result);
            Assert.Contains("Quý khách không có câu trả lời", result);
        }
    }
}
