/*
 * Tests the pop-up hint window end to end. The test class is the server, so every click the window
 * reports lands in m_Calls. The pop-up is found among the open forms, its links among its nested
 * controls, and their clicks are raised by hand.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SYRAVIO.VALBETOR.UI.AutoHintWindow;
using Xunit;

namespace SYRAVIO.Tests
{
    public class AutoHintTests : IAutoHintWindowServer
    {
        private List<string> m_Calls = new List<string>();

        void IAutoHintWindowServer.SetDataTag(object ObjTag, int InfoID, string Url) { m_Calls.Add(ObjTag + "|" + InfoID + "|" + Url); }
        void IAutoHintWindowServer.ShowTaskData(object ObjTag) { m_Calls.Add("show " + ObjTag); }
        string IAutoHintWindowServer.HintBackgroundImageFile { get { return ""; } }
        string IAutoHintWindowServer.HintPicCloseImageFile { get { return ""; } }

        /// <summary>
        /// The hint window is taken to be the only visible top-most open form.
        /// </summary>
        private static Form PopUp()
        {
            foreach (Form frm in Application.OpenForms)
                if (frm.Visible && frm.TopMost)
                    return frm;
            return null;
        }

        /// <summary>
        /// Walks every level of child controls, because item links can sit inside nested panels.
        /// </summary>
        private static void FindLinks(Control Parent, List<LinkLabel> Links)
        {
            foreach (Control ctl in Parent.Controls)
            {
                if (ctl is LinkLabel)
                    Links.Add((LinkLabel)ctl);
                FindLinks(ctl, Links);
            }
        }

        [Fact]
        public void PopUpScrollsItemsReportsClicksAndClosesWithLastTask()
        {
            AutoHintManager manager = new AutoHintManager(this);
            string task = "backup";
            manager.AddNewTask(task, "Nightly backup", "02:00", "Check", new int[] { 7, 8 }
                , new string[] { "Disk almost full", "Two files skipped" }, new string[] { "disk", "files" });
            Form frm = PopUp();
            Assert.NotNull(frm);
            // Lets the window show its items before the links are searched.
            TestUI.Pump(500);

            List<LinkLabel> links = new List<LinkLabel>();
            FindLinks(frm, links);
            LinkLabel skipped = links.Find(delegate(LinkLabel l) { return l.Text == "Two files skipped"; });
            Assert.NotNull(links.Find(delegate(LinkLabel l) { return l.Text == "Disk almost full"; }));
            Assert.NotNull(skipped);
            List<Label> captions = new List<Label>();
            foreach (Control ctl in frm.Controls)
                if (ctl is Label && ctl.Text.Contains("Nightly backup"))
                    captions.Add((Label)ctl);
            // Only the form's direct controls are searched; exactly one of them carries the
            // caption.
            Assert.Single(captions);

            TestUI.Call(skipped, typeof(LinkLabel), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(skipped.Links[0]));
            TestUI.Call(captions[0], typeof(Control), "OnClick", EventArgs.Empty);
            // The second item was clicked, so its ID 8 and URL "files" come back with the task
            // tag; then the caption click reports the tag alone.
            Assert.Equal(new string[] { "backup|8|files", "show backup" }, m_Calls.ToArray());
            Assert.True(skipped.LinkVisited);

            manager.RemoveTask(task);
            TestUI.Pump(100);
            // Removing the only task closes the pop-up.
            Assert.Null(PopUp());

            manager.AddNewTask("mail", "Mail", "03:00", "Check", new int[] { 1 }, new string[] { "New mail" }, new string[] { "" });
            Form second = PopUp();
            Assert.NotNull(second);
            // A task added after that opens a new window rather than reusing the closed one.
            Assert.NotSame(frm, second);
            manager.Exit();
        }
    }
}
