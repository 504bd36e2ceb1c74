/*
 * A borderless, topmost, 260 by 70 pop-up that shows one task at a time at the bottom right of the
 * primary screen. The constructor builds the close button, the caption label and a panel that
 * ScrollShowInfo fills, then starts a 30 ms timer whose every tick calls ThreadLableScroll until
 * the form closes. RefreshShowInfo stores the task whose ObjTag a caption click later hands to the
 * server.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYRAVIO.VALBETOR.UI.AutoHintWindow
{
    /// <summary>
    /// The pop-up at the bottom right of the screen: the task's caption, time and type, the
    /// scrolling items and a close button.
    /// </summary>
    internal class FrmAutoShow : Form
    {
        /// <summary>
        /// The close button; AutoHintManager sets its image from the server's file.
        /// </summary>
        internal PictureBox picClose;
        private Label lblCaption;
        private Panel panShow;
        private Timer m_Timer;
        private ScrollShowInfo m_ScrollShowInfo;
        private TaskNode m_Task;

        public FrmAutoShow(AutoHintManager Manager)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.BackColor = SystemColors.Info;
            this.Size = new Size(260, 70);
            Rectangle Area = Screen.PrimaryScreen.WorkingArea;
            // The working area leaves out the taskbar, so with an area ending at (1920, 1040) the
            // form goes to (1660, 970).
            this.Location = new Point(Area.Right - this.Width, Area.Bottom - this.Height);

            picClose = new PictureBox();
            // A 16 by 16 box 4 px in from the top right corner; the caption below ends 8 px short
            // of it.
            picClose.SetBounds(this.Width - 20, 4, 16, 16);
            picClose.Cursor = Cursors.Hand;
            picClose.Click += new EventHandler(picClose_Click);
            picClose.Paint += new PaintEventHandler(picClose_Paint);

            lblCaption = new Label();
            lblCaption.BackColor = Color.Transparent;
            lblCaption.SetBounds(4, 4, picClose.Left - 8, 20);
            lblCaption.Cursor = Cursors.Hand;
            lblCaption.Click += new EventHandler(lblCaption_Click);

            panShow = new Panel();
            // The item panel spans the full width from y 30 to 60, leaving 10 px below it.
            panShow.SetBounds(0, 30, this.Width, 30);
            this.Controls.AddRange(new Control[] { picClose, lblCaption, panShow });
            m_ScrollShowInfo = new ScrollShowInfo(panShow, Manager);

            m_Timer = new Timer();
            // Scrolling speed follows this interval: at 30 ms ThreadLableScroll runs about 33
            // times a second.
            m_Timer.Interval = 30;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
            m_Timer.Start();
            // Stopping the timer on close ends the scroll calls once the form is gone.
            this.Closed += new EventHandler(FrmAutoShow_Closed);
        }

        /// <summary>
        /// Shows the task's caption, time and type and starts its items from the first.
        /// </summary>
        public void RefreshShowInfo(TaskNode Task)
        {
            m_Task = Task;
            lblCaption.Text = Task.Caption + "  " + Task.TimeString + "  " + Task.TaskType;
            m_ScrollShowInfo.Refesh();
            m_ScrollShowInfo.Eanble = true;
            // Show is called only when hidden, so a later refresh reuses the open window.
            if (!this.Visible)
                this.Show();
        }

        private void m_Timer_Tick(object sender, EventArgs e)
        {
            m_ScrollShowInfo.ThreadLableScroll();
        }

        private void FrmAutoShow_Closed(object sender, EventArgs e)
        {
            m_Timer.Stop();
        }

        private void picClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void picClose_Paint(object sender, PaintEventArgs e)
        {
            // Without an image file the button is a plain cross.
            if (picClose.Image == null)
            {
                // The two diagonals from 3 to 12 form a cross inside the 16 px box.
                e.Graphics.DrawLine(SystemPens.ControlText, 3, 3, 12, 12);
                e.Graphics.DrawLine(SystemPens.ControlText, 12, 3, 3, 12);
            }
        }

        private void lblCaption_Click(object sender, EventArgs e)
        {
            TaskNode.Server.ShowTaskData(m_Task.ObjTag);
        }
    }
}
