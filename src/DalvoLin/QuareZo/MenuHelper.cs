using System;
using System.Windows.Forms;
using System.Drawing;

namespace SYRAVIO.DalvoLin.QuareZo
{
    /// <summary>
    /// Measures and paints one owner-drawn menu item: the image from the ImageList at the left and
    /// the caption in the menu font beside it, or a line across the row for a separator ("-").
    /// </summary>
    internal class MenuHelper
    {
        private const int cMargin = 4;
        private const int cSeperatorHeight = 8;

        /// <summary>
        /// A "&amp;" in the caption underlines the next letter, as in a system-drawn menu.
        /// </summary>
        private static readonly StringFormat m_Format = new StringFormat();

        private MenuItem m_Item;
        private Graphics m_Graphics;
        private ImageList m_Images;

        static MenuHelper()
        {
            m_Format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
        }

        public MenuHelper(MenuItem Item, Graphics G, ImageList Images)
        {
            m_Item = Item;
            m_Graphics = G;
            m_Images = Images;
        }

        /// <summary>
        /// The item's caption is "-".
        /// </summary>
        public bool IsSeperator()
        {
            return m_Item.Text == "-";
        }

        /// <summary>
        /// A thin row for a separator; otherwise the taller of the caption and the image, with a
        /// margin above and below.
        /// </summary>
        public int CalcHeight()
        {
            if (IsSeperator())
                return cSeperatorHeight;
            return Math.Max(SystemInformation.MenuFont.Height, ImageSize.Height) + cMargin;
        }

        /// <summary>
        /// Room for the image and the caption, with a margin on either side of each.
        /// </summary>
        public int CalcWidth()
        {
            SizeF TextSize = m_Graphics.MeasureString(m_Item.Text, SystemInformation.MenuFont, PointF.Empty, m_Format);
            return ImageSize.Width + (int)Math.Ceiling(TextSize.Width) + cMargin * 4;
        }

        /// <summary>
        /// Fills the row with the highlight colour when selected, with the menu colour otherwise.
        /// </summary>
        public void DrawBackground(Rectangle Bounds, bool Selected)
        {
            m_Graphics.FillRectangle(Selected ? SystemBrushes.Highlight : SystemBrushes.Menu, Bounds);
        }

        /// <summary>
        /// Draws a line across the middle of the row.
        /// </summary>
        public void DrawSeperator(Rectangle Bounds)
        {
            int y = Bounds.Top + Bounds.Height / 2;
            m_Graphics.DrawLine(SystemPens.ControlDark, Bounds.Left + cMargin, y, Bounds.Right - cMargin, y);
        }

        /// <summary>
        /// Draws the image ImageIndex of the list at the left, when it is a valid index, and the
        /// caption right of it: in the highlight text colour when selected, grey when disabled.
        /// </summary>
        public void DrawMenu(Rectangle Bounds, bool Selected, int ImageIndex)
        {
            Size ImgSize = ImageSize;
            if (m_Images != null && ImageIndex >= 0 && ImageIndex < m_Images.Images.Count)
                m_Images.Draw(m_Graphics, Bounds.Left + cMargin, Bounds.Top + (Bounds.Height - ImgSize.Height) / 2, ImageIndex);

            Color TextColor = SystemColors.MenuText;
            if (!m_Item.Enabled)
                TextColor = SystemColors.GrayText;
            else if (Selected)
                TextColor = SystemColors.HighlightText;

            Font MenuFont = SystemInformation.MenuFont;
            using (Brush TextBrush = new SolidBrush(TextColor))
            {
                m_Graphics.DrawString(m_Item.Text, MenuFont, TextBrush
                    , Bounds.Left + ImgSize.Width + cMargin * 2
                    , Bounds.Top + (Bounds.Height - MenuFont.Height) / 2, m_Format);
            }
        }

        private Size ImageSize
        {
            get { return m_Images == null ? Size.Empty : m_Images.ImageSize; }
        }
    }
}
