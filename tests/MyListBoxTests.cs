/*
 * Tests MyListBox's mouse selection and progress drawing by calling its protected WndProc and
 * OnDrawItem through TestUI.Call. CreateList builds a 216 px wide list of five identical items on
 * a host form. Press sends synthetic button messages to one row. The tests check SelectedIndex,
 * the count of SelectedIndexChanged events, and pixels of a drawn row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYRAVIO.DalvoLin.QuareZo;
using Xunit;

namespace SYRAVIO.Tests
{
    public class MyListBoxTests
    {
        /// <summary>
        /// Every item reports a 16 by 16 icon and 50 percent progress with progress shown, so each
        /// index draws the same way.
        /// </summary>
        private class Item : IDataMyListBoxItem
        {
            public Image Icon { get { return new Bitmap(16, 16); } }
            public bool CanShowProgress { get { return true; } }
            public float Progress { get { return 50; } }
            public string Text { get { return ""; } }
        }

        private static MyListBox CreateList(Form Host)
        {
            // The third color, Lime, is the one the drawing test expects for the progress bar.
            MyListBox list = new MyListBox(new Color[] { Color.Black, Color.Blue, Color.Lime });
            list.SetBounds(0, 0, 216, 200);
            for (int i = 0; i < 5; i++)
                list.Items.Add(new Item());
            // The host form disposes the list along with itself at the end of each test's using
            // block.
            Host.Controls.Add(list);
            return list;
        }

        /// <summary>
        /// Sends a button-down and its button-up message to the middle of row Row.
        /// </summary>
        private static void Press(MyListBox List, int Down, int Row)
        {
            Rectangle r = List.GetItemRectangle(Row);
            // lParam packs y into the high word and x = 10 into the low word; a row with Top 26
            // and Height 13 gives y = 32, so lParam is (32 << 16) | 10.
            IntPtr pos = (IntPtr)(((r.Top + r.Height / 2) << 16) | 10);
            // wParam carries MK_LBUTTON (1) for WM_LBUTTONDOWN (0x201) and MK_RBUTTON (2) for
            // anything else, here WM_RBUTTONDOWN (0x204).
            int button = Down == 0x201 ? 1 : 2;
            TestUI.Call(List, typeof(MyListBox), "WndProc", Message.Create(List.Handle, Down, (IntPtr)button, pos));
            // Down + 1 is the matching button-up message, 0x202 or 0x205, sent with no buttons
            // held.
            TestUI.Call(List, typeof(MyListBox), "WndProc", Message.Create(List.Handle, Down + 1, IntPtr.Zero, pos));
            // Runs any messages the handlers posted before the test reads the selection.
            Application.DoEvents();
        }

        [Fact]
        public void RightClickSelectsSilentlyAndLeftClicksStillRaise()
        {
            using (Form host = new Form())
            {
                MyListBox list = CreateList(host);
                host.Show();
                int raised = 0;
                list.SelectedIndexChanged += delegate { raised++; };
                list.CanInvokeSelecetChanged = true;

                Press(list, 0x201, 1);
                Assert.Equal(1, list.SelectedIndex);
                Assert.Equal(1, raised);
                // A right click moves the selection to row 3, but the event count stays at 1.
                Press(list, 0x204, 3);
                Assert.Equal(3, list.SelectedIndex);
                Assert.Equal(1, raised);
                Press(list, 0x201, 0);
                Assert.Equal(0, list.SelectedIndex);
                Assert.Equal(2, raised);

                // With the flag off, a left click still changes the selection but raises no event.
                list.CanInvokeSelecetChanged = false;
                Press(list, 0x201, 2);
                Assert.Equal(2, list.SelectedIndex);
                Assert.Equal(2, raised);
            }
        }

        [Fact]
        public void ProgressFillsItsShareOfTheWidthRightOfTheIcon()
        {
            using (Form host = new Form())
            {
                MyListBox list = CreateList(host);
                Bitmap row = new Bitmap(216, 40);
                using (Graphics g = Graphics.FromImage(row))
                    TestUI.Call(list, typeof(MyListBox), "OnDrawItem"
                        , new DrawItemEventArgs(g, list.Font, new Rectangle(0, 0, 216, 40), 0, DrawItemState.None));

                // (216 - 16) * 50% = 100 px, starting right of the 16 px icon.
                Assert.Equal(Color.White.ToArgb(), row.GetPixel(15, 35).ToArgb());
                // The bar spans x = 16 through 115 inclusive, since 16 + 100 = 116 is the first
                // pixel past it; all checks use y = 35, near the row's bottom.
                Assert.Equal(Color.Lime.ToArgb(), row.GetPixel(16, 35).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), row.GetPixel(115, 35).ToArgb());
                Assert.Equal(Color.White.ToArgb(), row.GetPixel(116, 35).ToArgb());
            }
        }
    }
}
