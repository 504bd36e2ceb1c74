/*
 * Tests ShowMessageWraper's message dialogs, with the test class acting as its IDialogInfoOption
 * and text source. Each test calls AnswerNextDialog before the blocking dialog call. A timer
 * running inside the dialog's message loop then records the shown texts into m_Shown and clicks a
 * button. The test then compares the returned choices and the recorded texts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYRAVIO.VALBETOR.UI;
using Xunit;

namespace SYRAVIO.Tests
{
    public class MessageTests : IDialogInfoOption
    {
        private ShowMessageWraper m_Wraper;
        /// <summary>
        /// Texts of labels and check boxes, in the order the dialogs showed them. xUnit builds a
        /// new instance for each test, so each test starts with an empty list.
        /// </summary>
        private List<string> m_Shown = new List<string>();

        public MessageTests()
        {
            // The wrapper looks up message texts through GetText and gets two blank 32 by 32
            // bitmaps.
            m_Wraper = new ShowMessageWraper(this, new ShowMessageWraper.dgtGetMessageText(GetText)
                , new Bitmap(32, 32), new Bitmap(32, 32));
        }

        Image IDialogInfoOption.ImgBackground { get { return null; } }
        string IDialogInfoOption.PicturePath { get { return ""; } }
        ShowMessageWraper IDialogInfoOption.MessageBox { get { return m_Wraper; } }
        Color IDialogInfoOption.GetColor(string Tag) { return Color.Black; }
        Font IDialogInfoOption.GetFont(string Tag) { return SystemFonts.DefaultFont; }
        string IDialogInfoOption.GetPicCaption(string Tag) { return Tag; }
        /// <summary>
        /// Returns the tag unchanged; AnswerNextDialog finds buttons by tag names such as
        /// MessageYes, relying on captions that equal their tags.
        /// </summary>
        string IDialogInfoOption.GetLableText(string Tag) { return Tag; }

        private string GetText(string GroupName, string Key)
        {
            if (GroupName == "MessageInfo" && Key == "1") return "Delete the task?";
            if (GroupName == "MessageInfo" && Key == "2") return "Saved {n} files";
            if (GroupName == "CheckInfo" && Key == "1") return "Always do this";
            // An unknown group or key yields null; the first test then expects the dialog to show
            // the key number itself.
            return null;
        }

        /// <summary>
        /// While the next dialog is open, records its label and check box texts, ticks the box if
        /// asked, and clicks the button whose caption is ButtonTag.
        /// </summary>
        private void AnswerNextDialog(string ButtonTag, bool Tick)
        {
            // Started before the modal call. Since that call blocks, the ticks are delivered by
            // the dialog's own message loop, polling every 50 ms until a modal form is open.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form frm in Application.OpenForms)
                    if (frm.Modal)
                    {
                        // Stopped at once so this timer answers only one dialog; each call creates
                        // its own timer.
                        timer.Stop();
                        Button answer = null;
                        foreach (Control ctl in frm.Controls)
                        {
                            if (ctl is Label || ctl is CheckBox)
                                m_Shown.Add(ctl.Text);
                            if (ctl is CheckBox)
                                ((CheckBox)ctl).Checked = Tick;
                            if (ctl is Button && ctl.Text == ButtonTag)
                                answer = (Button)ctl;
                        }
                        answer.PerformClick();
                        return;
                    }
            };
            timer.Start();
        }

        [Fact]
        public void YesNoDialogReturnsTheChoiceAndShowsTheLookedUpText()
        {
            AnswerNextDialog("MessageYes", false);
            // GetMessageYes returns only after the timer clicks, so each answer lines up with the
            // AnswerNextDialog call before it.
            Assert.True(m_Wraper.GetMessageYes(1));
            AnswerNextDialog("MessageNo", false);
            Assert.False(m_Wraper.GetMessageYes(1));
            AnswerNextDialog("MessageNo", false);
            // Key 1023 has no text in GetText, so the recorded label is expected to read 1023.
            Assert.False(m_Wraper.GetMessageYes(1023));
            AnswerNextDialog("MessageOK", false);
            // Key 2 gives "Saved {n} files"; replacing {n} with 3 is expected to show "Saved 3
            // files".
            m_Wraper.ShowMessage(2, "{n}", "3");

            Assert.Equal(new string[] { "Delete the task?", "Delete the task?", "1023", "Saved 3 files" }, m_Shown.ToArray());
        }

        [Fact]
        public void MoreDialogShowsCheckTextAndReportsTickedNo()
        {
            AnswerNextDialog("MessageNo", true);
            // No with the box ticked is expected to return 6, and the CheckInfo key 1 text is
            // expected right after the message text.
            Assert.Equal(6, m_Wraper.GetMessageMore(1));
            Assert.Equal(new string[] { "Delete the task?", "Always do this" }, m_Shown.ToArray());
        }
    }
}
