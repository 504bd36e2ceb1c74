/*
 * Lays out a row of five picture boxes in a parent control as a two-tab selector. Boxes 1 and 3
 * are the clickable tabs and carry captions, while boxes 0, 2 and 4 sit around them at their
 * image's natural size. Selecting a tab reloads all five pictures for that tab, tells the main
 * form, and re-runs the layout, which gives the selected tab the larger share of the leftover
 * width. The constructor selects the first tab before sizing anything, because the heights are
 * taken from the loaded images.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace SYRAVIO.DalvoLin.QuareZo
{
    /// <summary>
    /// å·¦ç«¯çš„é€‰é¡¹å¡Control
    /// </summary>
    /// <remarks>
    /// Tagçš„æ ¼å¼ï¼š
    ///     å¯é€‰æ‹©çš„boxçš„tagæŒ‰é¡ºåºä¸ºï¼šLeftTab1,LeftTab2
    /// </remarks>
    public class LeftTabControl
    {
        #region Index
        public class Index
        {
            public const int ColorLeftPicButtonText = 2;
            public const int ColorLeftTabCaptionSelected = 3;
            public const int ColorLeftTabCaptionNotSelected = 4;
            public const int ColorLeftTabCaptionMouseIn = 5;
            public const int FontLeftTabCaption = 3;
        }
        #endregion

        /// <summary>
        /// m_Pics holds all five boxes in left-to-right order. m_PicSelects holds the same objects
        /// from indices 1 and 3, so a tab's position in it is the index passed to TabChanged and
        /// used in the picture file names.
        /// </summary>
        PictureBox[] m_Pics, m_PicSelects;
        ILeftTabControl m_MainFrm;
        ILeftTabControlSetting m_Setting;
        /// <summary>
        /// Read by pic_Paint to pick the selected caption colour.
        /// </summary>
        PictureBox m_PicNowSelected = null;
        /// <summary>
        /// Also decides which tab gets five ninths of the free width in PanParent_Resize.
        /// </summary>
        int m_SelectIndex = 0;

        #region å®šä¹‰pic
        public LeftTabControl(ILeftTabControl MainFrm
            , ILeftTabControlSetting Setting
            , Control PanParent)
        {
            m_Pics = new PictureBox[5];
            for (int i = 0; i < m_Pics.Length; i++)
            {
                m_Pics[i] = new PictureBox();
                m_Pics[i].Top = 0;
                m_Pics[i].Visible = true;
            }
            // The boxes are added to the parent before the first click, because picBtn_Click lays
            // out through m_Pics[0].Parent.
            PanParent.Controls.AddRange(m_Pics);

            m_PicSelects = new PictureBox[2] { m_Pics[1], m_Pics[3] };

            this.m_MainFrm = MainFrm;
            this.m_Setting = Setting;
            int n = 1;
            foreach (PictureBox picBtn in this.m_PicSelects)
            {
                // Tags become "LeftTab1" and "LeftTab2", and pic_Paint looks up the captions by
                // this tag.
                picBtn.Tag = "LeftTab" + n;
                n++;
                picBtn.MouseLeave += new EventHandler(this.picBtn_MouseLeave);
                picBtn.MouseEnter += new EventHandler(this.picBtn_MouseEnter);
                picBtn.Click += new EventHandler(this.picBtn_Click);
                picBtn.Paint += new PaintEventHandler(this.pic_Paint);
                picBtn.Cursor = Cursors.Hand;
            }

            // A null EventArgs loads the first tab's pictures without calling TabChanged. The
            // height lines below need m_Pics[0].Image to be set already.
            this.picBtn_Click(this.m_PicSelects[0], null);
            // The parent takes the first image's height, and every box is given that same height.
            PanParent.Height = m_Pics[0].Image.Height;
            foreach (PictureBox pic in m_Pics)
            {
                pic.Height = PanParent.Height;
            }
            PanParent.Height = m_Pics[0].Height;
            PanParent.Resize += new EventHandler(this.PanParent_Resize);
        }
        #endregion

        private void ChangePictureInPictureBox(PictureBox pic, int nTag)
        {
        }

        private void picBtn_MouseEnter(object sender, EventArgs e)
        {
            PictureBox pic = sender as PictureBox;
            if (pic != null && pic.Enabled)
                pic.Invalidate();
        }

        private void picBtn_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pic = sender as PictureBox;
            if (pic != null && pic.Enabled)
                pic.Invalidate();
        }

        public int SelectIndex
        {
            get { return m_SelectIndex; }
        }

        /// <summary>
        /// æŒ‰é’®çš„å•ï¿½?
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picBtn_Click(object sender, EventArgs e)
        {
            for (int m = 0; m < m_PicSelects.Length; m++)
            {
                if (m_PicSelects[m] == sender)
                {
                    m_PicNowSelected = m_PicSelects[m];

                    // Only real clicks notify the main form, since the constructor's call passes
                    // null.
                    if (e != null)
                        m_MainFrm.TabChanged(m);

                    #region æ”¹å˜é¡¹ç›®
                    //æ”¹å˜é¡¹ç›®æŒ‰é’®
                    for (int n = 0; n < m_Pics.Length; n++)
                    {
                        // The replaced picture is disposed once the new one is in, so its file is
                        // released.
                        Image oldImage = (n % 2 == 0 ? m_Pics[n].Image : m_Pics[n].BackgroundImage);
                        // Even boxes show the picture as Image at its natural size. Odd boxes, the
                        // tabs, use it as BackgroundImage so it spans whatever width the layout
                        // gives them. Files are named "LT" + tab + "_" + box, so box 3 loads
                        // LT1_3.jpg when the second tab is selected.
                        if (n % 2 == 0)
                        {
                            m_Pics[n].Image = Image.FromFile(m_Setting.PicturePath + "LT" + m.ToString() + "_" + n.ToString() + ".jpg");
                        }
                        else
                        {
                            m_Pics[n].BackgroundImage = Image.FromFile(m_Setting.PicturePath + "LT" + m.ToString() + "_" + n.ToString() + ".jpg");
                        }
                        if (oldImage != null)
                            oldImage.Dispose();
                    }
                    #endregion
                    this.m_SelectIndex = m;
                    // The layout is re-run because the width split depends on the m_SelectIndex
                    // just set.
                    this.PanParent_Resize(this.m_Pics[0].Parent, null);
                    break;
                }
            }
        }

        private void pic_Paint(object sender, PaintEventArgs e)
        {
            PictureBox pic = sender as PictureBox;
            if (pic != null)
            {
                string s = m_Setting.GetPicCaption(pic.Tag.ToString());
                SizeF CaptionSize = e.Graphics.MeasureString(s, m_Setting.GetFont("LeftTabCaption"));
                // Selected wins over hover. Hover is checked from the current cursor position,
                // which is why MouseEnter and MouseLeave only invalidate.
                string key = "LeftTabCaptionNotSelected";
                if (m_PicNowSelected == pic)
                    key = "LeftTabCaptionSelected";
                else if (pic.ClientRectangle.Contains(pic.PointToClient(Cursor.Position)))
                    key = "LeftTabCaptionMouseIn";
                // The caption is centred but clamped to 0, so a caption wider than the tab starts
                // at its left edge instead of being cut on both sides.
                float textX = (pic.Width - CaptionSize.Width) / 2;
                if (textX < 0)
                    textX = 0;
                using (SolidBrush brush = new SolidBrush(m_Setting.GetColor(key)))
                    e.Graphics.DrawString(s
                    , m_Setting.GetFont("LeftTabCaption")
                    , brush
                    , textX, (pic.Height - CaptionSize.Height) / 2);
            }
        }

        /// <summary>
        /// å½“å·¦ç«¯çš„æ¡†é«˜åº¦å˜åŒ–æ—¶åˆšæ›´æ–°å›¾ç‰‡ï¿½?
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PanParent_Resize(object sender, EventArgs e)
        {
            m_Pics[0].Size = m_Pics[0].Image.Size;
            m_Pics[2].Size = m_Pics[2].Image.Size;
            m_Pics[4].Size = m_Pics[4].Image.Size;

            // Free width is whatever the parent leaves after the three fixed boxes. A parent of
            // 300 with fixed widths 20, 10 and 20 leaves 250. With tab 0 selected, box 1 gets 250
            // * 5 / 9 = 138 and box 3 gets 112; with tab 1 selected, box 1 gets 111 and box 3 gets
            // 139.
            int nWidthRest = ((Control)sender).Width - (m_Pics[0].Width + m_Pics[2].Width + m_Pics[4].Width);
            m_Pics[1].Width = nWidthRest * (m_SelectIndex == 0 ? 5 : 4) / 9;
            // Taking the remainder rather than a second ratio means integer rounding never leaves
            // a gap.
            m_Pics[3].Width = nWidthRest - m_Pics[1].Width;

            for (int i = 0; i < m_Pics.Length; i++)
            {
                // Each box starts where the previous one ends, so the five boxes run on from the
                // parent's left edge.
                m_Pics[i].Left = (i == 0 ? 0 : m_Pics[i - 1].Left + m_Pics[i - 1].Width);
            }
            foreach (PictureBox btn in m_PicSelects)
            {
                btn.Invalidate();
            }
        }
    }
}
