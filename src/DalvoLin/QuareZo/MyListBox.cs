using System;
using System.Windows.Forms;

using System.Drawing;

namespace SYRAVIO.DalvoLin.QuareZo
{
    /// <summary>
    /// ï¿½?ï¿½ï¿½ï¿½ï¿½Ø¼ï¿½Ä±í¿?
    /// </summary>
    public class MyListBox : System.Windows.Forms.ListBox
    {
        /// <summary>
        /// These index into TextColor, so the array needs at least three colours.
        /// </summary>
        private const int cColorText = 0;
        private const int cColorSelected = 1;
        private const int cColorProgress = 2;

        private Color[] m_TextColor;
        private bool IsChangeMessage = false;

        private bool m_CanInvokeSelecetChanged;

        public MyListBox(Color[] TextColor)
        {
            m_TextColor = TextColor;
            m_CanInvokeSelecetChanged = false;
            // OwnerDrawVariable makes OnMeasureItem run for every item.
            this.DrawMode = DrawMode.OwnerDrawVariable;
        }

        /// <summary>
        /// ÉùÃ÷ÊÇ·ñÄÜ¹»´¥·¢SelecetedChanged
        /// </summary>
        public bool CanInvokeSelecetChanged
        {
            set
            {
                m_CanInvokeSelecetChanged = value;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Message 0x0204 is passed on as 0x201, its key state naming the left button instead of
            // the right. The flag is set so OnSelectedIndexChanged does not raise the event for it,
            // and cleared once that message has been handled.
            if (m.Msg == 0x0204)
            {
                m.Msg = 0x201;
                m.WParam = (IntPtr)(((int)m.WParam & ~0x0002) | 0x0001);
                IsChangeMessage = true;
            }
            base.WndProc(ref m);
            IsChangeMessage = false;
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            // Rows are twice the default height, and GetMouseMoveTaskIndex assumes ItemHeight*2
            // per row.
            e.ItemHeight = e.ItemHeight * 2;
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
        {
            Brush b = ((e.State & DrawItemState.Selected) != 0 ? new SolidBrush(m_TextColor[cColorSelected]) : Brushes.White);
            e.Graphics.FillRectangle(b, e.Bounds);
            if (b != Brushes.White)
                b.Dispose();

            if (e.Index > -1)
            {
                IDataMyListBoxItem di = (IDataMyListBoxItem)this.Items[e.Index];
                Image img = di.Icon;
                e.Graphics.DrawImage(img, e.Bounds.Left
                    , e.Bounds.Top + (e.Bounds.Height - img.Height) / 2
                    , img.Width, img.Height);

                if (di.CanShowProgress)
                {
                    // Progress is a percentage of the control width minus the icon, and the bar
                    // starts right of the icon. With a width of 200, a 16 px icon and 50, the bar
                    // is 92 px. It is drawn before the text so the text stays on top.
                    int width = (int)((this.Width - img.Width) * (di.Progress / 100f));
                    Rectangle rect = new Rectangle(e.Bounds.X + img.Width, e.Bounds.Y, width, e.Bounds.Height - 1);
                    using (SolidBrush progressBrush = new SolidBrush(this.m_TextColor[cColorProgress]))
                        e.Graphics.FillRectangle(progressBrush, rect);
                }

                using (SolidBrush textBrush = new SolidBrush(m_TextColor[cColorText]))
                    e.Graphics.DrawString(di.Text
                    , e.Font, textBrush
                    , e.Bounds.Left + img.Width
                    , e.Bounds.Top + (e.Bounds.Height - img.Height) / 2
                    , StringFormat.GenericDefault);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // The flag is off while base raises the event, so a selection change made by a handler
            // does not raise it again.
            if (m_CanInvokeSelecetChanged && !IsChangeMessage)
            {
                this.CanInvokeSelecetChanged = false;
                base.OnSelectedIndexChanged(e);
                this.CanInvokeSelecetChanged = true;
            }
        }

        private int GetMouseMoveTaskIndex(System.Drawing.Point p)
        {
            int dy = 0;	//Òª½øÐÐÏÔÊ¾µÄ¾àÀë²î
            int FirstTaskIndex = 0;		//ÏÔÊ¾µÄµÚÒ»¸öÈÎÎñÔÚÊý×éÖÐµÄË÷ÒýÎÊÌâ
            if (this.Items.Count > 0)	//²ð·Ö£ºÊÇÖ¸ ÇÐÃæ¶ÏÊý¾Ý£¬±ØÐëÒªÓÐÊý¾Ý¡£·ñÔò²»»á½øÐÐÆäËûµÄ²Ù×÷
            {
                dy = this.GetItemRectangle(this.Items.Count - 1).Top;	//»ñÈ¡×îºóÒ»¸öÈÎÎñµÄ¾àÀë
                // This is the index of the first visible row. With 10 items, 30 px rows and the
                // last row's top at 120, it is 10 - 5 = 5.
                FirstTaskIndex = this.Items.Count - (dy / (this.ItemHeight * 2) + 1);
            }
            // The result is -1 at or above the top edge and below the last row. Otherwise y 45
            // with the first visible row at 5 gives 1 + 5 = 6.
            if (p.Y > this.ItemHeight * 2 * this.Items.Count || p.Y <= 0 || p.Y / (this.ItemHeight * 2) >= this.Items.Count)
                return -1;
            else
                return p.Y / (this.ItemHeight * 2) + FirstTaskIndex;
        }


    }
}
