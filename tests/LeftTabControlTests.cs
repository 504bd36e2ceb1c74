/*
 * Checks that the tab control loads its pictures from PicturePath, sizes the tab boxes to the
 * panel, and switches tabs on a click, reporting the change through TabChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using SYRAVIO.DalvoLin.QuareZo;
using Xunit;

namespace SYRAVIO.Tests
{
    public class LeftTabControlTests : ILeftTabControl, ILeftTabControlSetting
    {
        private List<int> m_Changed = new List<int>();
        private string m_Path;

        void ILeftTabControl.TabChanged(int Index) { m_Changed.Add(Index); }
        public string GetPicCaption(string Tag) { return Tag; }
        public Color GetColor(string Tag) { return Color.Black; }
        public Font GetFont(string Tag) { return SystemFonts.DefaultFont; }
        public string PicturePath { get { return m_Path; } }

        [Fact]
        public void SplitsWidthAndSwitchesTabOnClick()
        {
            m_Path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(m_Path);
            // Two tabs of five 10 by 24 JPEG pictures each, named "LT{tab}_{box}.jpg": red for tab
            // 0 and blue for tab 1.
            for (int tab = 0; tab < 2; tab++)
                for (int box = 0; box < 5; box++)
                    using (Bitmap bmp = new Bitmap(10, 24))
                    {
                        using (Graphics g = Graphics.FromImage(bmp))
                            g.Clear(tab == 0 ? Color.Red : Color.Blue);
                        bmp.Save(m_Path + "LT" + tab + "_" + box + ".jpg", ImageFormat.Jpeg);
                    }

            Panel pan = new Panel();
            LeftTabControl tabs = new LeftTabControl(this, this, pan);
            pan.Width = 120;

            // The panel takes the pictures' height of 24.
            Assert.Equal(24, pan.Height);
            // Building the control reports no tab change.
            Assert.Empty(m_Changed);
            Assert.Equal(50, pan.Controls[1].Width);
            // At a width of 120 the selected tab's box is 50 wide and the other tab's is 40.
            Assert.Equal(40, pan.Controls[3].Width);

            TestUI.Call(pan.Controls[3], typeof(Control), "OnClick", EventArgs.Empty);

            Assert.Equal(new int[] { 1 }, m_Changed.ToArray());
            Assert.Equal(1, tabs.SelectIndex);
            // After the click the two widths swap.
            Assert.Equal(40, pan.Controls[1].Width);
            Assert.Equal(50, pan.Controls[3].Width);
            Color left = ((Bitmap)((PictureBox)pan.Controls[0]).Image).GetPixel(5, 12);
            // JPEG changes colours slightly, so the blue of tab 1's pictures is checked with a
            // margin rather than exactly.
            Assert.True(left.B > 200 && left.R < 60, left.ToString());
        }
    }
}
