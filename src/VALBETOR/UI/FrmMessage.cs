using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYRAVIO.VALBETOR.UI
{
    /// <summary>
    /// The modal message box behind ShowMessageWraper: an image, the text, the buttons and, for
    /// GetMessageMore, a check box.
    /// </summary>
    /// <remarks>
    /// Tags asked of IDialogInfoOption:
    ///     GetFont / GetColor: "MessageText" for the text and the check box
    ///     GetLableText: "MessageOK", "MessageCancel", "MessageYes", "MessageNo" for the buttons
    /// ImgBackground, when not null, is the dialog's background.
    /// </remarks>
    internal class FrmMessage : Form
    {
        private const int cMargin = 12;
        private const int cTextWidth = 300;

        private CheckBox m_chkMore;

        private FrmMessage(IDialogInfoOption Info, Image Img, string Text, string CheckText)
        {
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            if (Info.ImgBackground != null)
                this.BackgroundImage = Info.ImgBackground;

            int nLeft = cMargin;
            int nTop = cMargin;
            if (Img != null)
            {
                PictureBox pic = new PictureBox();
                pic.BackColor = Color.Transparent;
                pic.Image = Img;
                pic.SetBounds(cMargin, cMargin, Img.Width, Img.Height);
                this.Controls.Add(pic);
                nLeft = pic.Right + cMargin;
                nTop = pic.Bottom;
            }

            Label lblText = new Label();
            lblText.BackColor = Color.Transparent;
            lblText.Font = Info.GetFont("MessageText");
            lblText.ForeColor = Info.GetColor("MessageText");
            lblText.MaximumSize = new Size(cTextWidth, 0);
            lblText.AutoSize = true;
            lblText.Text = Text;
            lblText.Location = new Point(nLeft, cMargin);
            this.Controls.Add(lblText);
            nTop = Math.Max(nTop, lblText.Bottom) + cMargin;

            if (!string.IsNullOrEmpty(CheckText))
            {
                m_chkMore = new CheckBox();
                m_chkMore.BackColor = Color.Transparent;
                m_chkMore.Font = lblText.Font;
                m_chkMore.ForeColor = lblText.ForeColor;
                m_chkMore.AutoSize = true;
                m_chkMore.Text = CheckText;
                m_chkMore.Location = new Point(nLeft, nTop);
                this.Controls.Add(m_chkMore);
                nTop = m_chkMore.Bottom + cMargin;
            }
            this.ClientSize = new Size(Math.Max(nLeft + cTextWidth, lblText.Right) + cMargin, nTop);
        }

        /// <summary>
        /// Lays the buttons out in a row below the text, right-aligned, the first one the default,
        /// and shows the dialog modally.
        /// </summary>
        private DialogResult ShowWithButtons(IDialogInfoOption Info, string[] Tags, DialogResult[] Results)
        {
            int nTop = this.ClientSize.Height;
            int nRight = this.ClientSize.Width - cMargin;
            Button btn = null;
            for (int i = Tags.Length - 1; i >= 0; i--)
            {
                btn = new Button();
                btn.Text = Info.GetLableText(Tags[i]);
                btn.DialogResult = Results[i];
                btn.Location = new Point(nRight - btn.Width, nTop);
                nRight = btn.Left - cMargin;
                this.Controls.Add(btn);
            }
            this.AcceptButton = btn;
            this.ClientSize = new Size(this.ClientSize.Width, nTop + btn.Height + cMargin);
            return this.ShowDialog();
        }

        /// <summary>
        /// Shows the text with one OK button.
        /// </summary>
        public static void ShowMessage(IDialogInfoOption Info, Image Img, string Text)
        {
            using (FrmMessage frm = new FrmMessage(Info, Img, Text, null))
                frm.ShowWithButtons(Info, new string[] { "MessageOK" }, new DialogResult[] { DialogResult.OK });
        }

        /// <summary>
        /// Shows the text with OK and Cancel; true for OK.
        /// </summary>
        public static bool GetMessageOK(IDialogInfoOption Info, Image Img, string Text)
        {
            using (FrmMessage frm = new FrmMessage(Info, Img, Text, null))
                return frm.ShowWithButtons(Info, new string[] { "MessageOK", "MessageCancel" }
                    , new DialogResult[] { DialogResult.OK, DialogResult.Cancel }) == DialogResult.OK;
        }

        /// <summary>
        /// Shows the text with Yes and No; true for Yes.
        /// </summary>
        public static bool GetMessageYes(IDialogInfoOption Info, Image Img, string Text)
        {
            using (FrmMessage frm = new FrmMessage(Info, Img, Text, null))
                return frm.ShowWithButtons(Info, new string[] { "MessageYes", "MessageNo" }
                    , new DialogResult[] { DialogResult.Yes, DialogResult.No }) == DialogResult.Yes;
        }

        /// <summary>
        /// Shows the text with Yes, No and Cancel, and a check box carrying CheckText when it is
        /// not null or empty. Returns 1 for Yes, 2 for No, 0 for Cancel (or the dialog closed),
        /// plus 4 when the box is ticked: a ticked box with No gives 6.
        /// </summary>
        public static int GetMessageMore(IDialogInfoOption Info, Image Img, string Text, string CheckText)
        {
            using (FrmMessage frm = new FrmMessage(Info, Img, Text, CheckText))
            {
                DialogResult Result = frm.ShowWithButtons(Info, new string[] { "MessageYes", "MessageNo", "MessageCancel" }
                    , new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel });
                int nRet = Result == DialogResult.Yes ? 1 : (Result == DialogResult.No ? 2 : 0);
                if (frm.m_chkMore != null && frm.m_chkMore.Checked)
                    nRet += 4;
                return nRet;
            }
        }
    }
}
