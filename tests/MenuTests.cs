/*
 * Tests the menu collection, command routing, owner drawing and the favorites folder walk. The
 * test class is both the menu setting and the favorites server, and it records every call in
 * m_Calls so that order can be checked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SYRAVIO.DalvoLin.QuareZo;
using Xunit;

namespace SYRAVIO.Tests
{
    public class MenuTests : IMenuToolBarSetting, IIEFavoritesServer
    {
        private Dictionary<int, string> m_Entries = new Dictionary<int, string>();
        private List<string> m_Calls = new List<string>();
        private ImageList m_Images = new ImageList();

        public MenuTests()
        {
            // Entry 1 carries command 6100, and its submenu starts at 11; entries 11 to 14 become
            // its four items because there is no entry 15.
            m_Entries[1] = "Tools|6100|11";
            m_Entries[11] = "Open|12|99999|0";
            m_Entries[12] = "-";
            m_Entries[13] = "Close|112|99999";
            m_Entries[14] = "Save|15|99999";
            m_Entries[201] = "Run task|20|99999";
            m_Entries[401] = "Edit data|40|99999";
            m_Entries[5001] = "Close tab|50|99999";
            m_Entries[5100] = "Restore|51|99999";
            Bitmap red = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(red))
                g.Clear(Color.Red);
            m_Images.Images.Add(red);
        }

        string IMenuToolBarSetting.GetMenuInfo(int ID)
        {
            string s;
            return m_Entries.TryGetValue(ID, out s) ? s : null;
        }

        string IMenuToolBarSetting.GetEnableMenuCommandIDs(int CommandID)
        {
            m_Calls.Add("enable " + CommandID);
            // Greys out Open (12) and Save (15) in the Tools menu; other callers get an empty
            // list.
            return CommandID == 6100 ? ",12,15," : "";
        }

        /// <summary>
        /// ExecuteCommand belongs to IExecuteCommand, which one of the implemented interfaces takes
        /// in.
        /// </summary>
        bool SYRAVIO.DalvoLin.Base.IExecuteCommand.ExecuteCommand(int CommandID)
        {
            m_Calls.Add("exec " + CommandID);
            return true;
        }

        void IIEFavoritesServer.IEFavoritesCommand(string CommandUrl) { m_Calls.Add("url " + CommandUrl); }
        string IIEFavoritesServer.IEToFavText { get { return "Add"; } }
        string IIEFavoritesServer.IEEditFavText { get { return "Organize"; } }
        ImageList IIEFavoritesServer.IEFavImageList { get { return m_Images; } }
        /// <summary>
        /// A folder index of -1 is out of range, so MenuHelper.DrawMenu draws no image for folders.
        /// </summary>
        int IIEFavoritesServer.IEFavDirImageIndex { get { return -1; } }
        int IIEFavoritesServer.IEFavPageImageIndex { get { return 0; } }

        /// <summary>
        /// Measures the item and draws it selected; returns the drawn row.
        /// </summary>
        private static Bitmap MeasureAndDraw(MenuItem Item)
        {
            // The rows used here fit into 200 by 40.
            Bitmap bmp = new Bitmap(200, 40);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                MeasureItemEventArgs me = new MeasureItemEventArgs(g, 0);
                TestUI.Call(Item, typeof(MenuItem), "OnMeasureItem", me);
                // MenuHelper.CalcHeight gives at least the 16-pixel image height plus a margin of
                // 4.
                Assert.True(me.ItemWidth > 16 && me.ItemHeight >= 16, me.ItemWidth + "x" + me.ItemHeight);
                TestUI.Call(Item, typeof(MenuItem), "OnDrawItem", new DrawItemEventArgs(g, SystemFonts.MenuFont
                    , new Rectangle(0, 0, me.ItemWidth, me.ItemHeight), 0, DrawItemState.Selected));
            }
            return bmp;
        }

        [Fact]
        public void BuildsMenusAndRoutesCommands()
        {
            MyMenuCollection menus = new MyMenuCollection(m_Images, this);

            MenuItem tools = menus.GetMainMenuItemByCommandID(6100);
            Assert.Same(menus.mainMenu.MenuItems[0], tools);
            Assert.Equal(new string[] { "Open", "-", "Close", "Save" }, Texts(tools.MenuItems));
            Assert.Equal("Run task", menus.ContextMenuTask.MenuItems[0].Text);
            Assert.Equal("Edit data", menus.ContextMenuDataClass.MenuItems[0].Text);
            Assert.Equal("Close tab", menus.ContextMenuBrowseTab.MenuItems[0].Text);
            Assert.Equal("Restore", menus.ContextMenuNotifyIcon.MenuItems[0].Text);
            // The notify-icon menu is the only one checked to be drawn by the system.
            Assert.False(menus.ContextMenuNotifyIcon.MenuItems[0].OwnerDraw);

            tools.MenuItems[2].Enabled = false;
            TestUI.Call(tools, typeof(MenuItem), "OnPopup", EventArgs.Empty);
            // A pop-up runs the menu's own command before it asks which items to grey out.
            Assert.Equal(new string[] { "exec 6100", "enable 6100" }, m_Calls.ToArray());
            Assert.False(tools.MenuItems[0].Enabled);
            // Close was disabled by hand, but 112 is not in the returned list, so the pop-up
            // enables it again.
            Assert.True(tools.MenuItems[2].Enabled);
            Assert.False(tools.MenuItems[3].Enabled);

            m_Calls.Clear();
            tools.MenuItems[2].PerformClick();
            TestUI.Call(menus.ContextMenuDataClass, typeof(ContextMenu), "OnPopup", EventArgs.Empty);
            TestUI.Call(menus.ContextMenuTask, typeof(ContextMenu), "OnPopup", EventArgs.Empty);
            TestUI.Call(menus.ContextMenuBrowseTab, typeof(ContextMenu), "OnPopup", EventArgs.Empty);
            // Clicking Close runs its command. The data, task and browse-tab context menus ask
            // with -1, -2 and -3 and run no command.
            Assert.Equal(new string[] { "exec 112", "enable -1", "enable -2", "enable -3" }, m_Calls.ToArray());

            Bitmap row = MeasureAndDraw(tools.MenuItems[0]);
            // DrawMenu puts the 16-pixel image 4 pixels in from the left, so x 10 is inside the
            // red image. Pixel (1, 1) lies in the margin, filled with the highlight colour because
            // the row is drawn selected.
            Assert.Equal(Color.Red.ToArgb(), row.GetPixel(10, 8).ToArgb());
            Assert.Equal(SystemColors.Highlight.ToArgb(), row.GetPixel(1, 1).ToArgb());
        }

        [Fact]
        public void FavoritesFolderWalkBuildsSubmenusAndPageItems()
        {
            // Mono names an entry by its full path where .NET names it alone, so the folder is
            // kept short enough that "Daily" is not cut.
            string dir = Path.Combine(Path.GetTempPath(), "fav" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Path.Combine(dir, "News"));
            File.WriteAllText(Path.Combine(dir, "News", "Daily.url"), "[InternetShortcut]\r\nURL=http://localhost/daily\r\n");
            // The name is longer than 36 characters, so the page's caption gets cut.
            File.WriteAllText(Path.Combine(dir, "A favourite page whose name runs on and on.url"), "URL=http://localhost/long\r\n");
            // A file that is not a link still becomes an item, with no URL.
            File.WriteAllText(Path.Combine(dir, "desktop.ini"), "[.ShellClassInfo]\r\n");
            // A file without a url line after a link file must not take that file's URL.
            FileSystemInfo[] entries = new FileSystemInfo[] { new DirectoryInfo(Path.Combine(dir, "News"))
                , new FileInfo(Path.Combine(dir, "A favourite page whose name runs on and on.url")), new FileInfo(Path.Combine(dir, "desktop.ini")) };

            // The constructor is not public, so it is found through reflection with the server as
            // its only argument.
            object fav = typeof(IEFavorites).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null
                , new Type[] { typeof(IIEFavoritesServer) }, null).Invoke(new object[] { this });
            MenuItem root = new MenuItem("Favorites");
            TestUI.Call(fav, typeof(IEFavorites), "GetDir", entries, root);

            // The folder becomes a submenu first, then come the page and the ini file in the given
            // order.
            Assert.Equal(3, root.MenuItems.Count);
            MenuItem news = root.MenuItems[0];
            MenuItem page = root.MenuItems[1];
            Assert.EndsWith("News", news.Text);
            Assert.EndsWith("desktop", root.MenuItems[2].Text);
            // The long page name comes back cut to 36 characters, the last three being dots.
            Assert.True(page.Text.Length == 36 && page.Text.EndsWith("..."), page.Text);
            MenuItem daily = (MenuItem)Assert.Single(news.MenuItems);
            Assert.EndsWith("Daily", daily.Text);

            daily.PerformClick();
            root.MenuItems[2].PerformClick();
            // The ini file, which has no URL line, reports an empty URL rather than the previous
            // file's.
            Assert.Equal(new string[] { "url http://localhost/daily", "url " }, m_Calls.ToArray());

            Bitmap row = MeasureAndDraw(daily);
            // Page items use image 0, the red square, at the same spot as the Open item.
            Assert.Equal(Color.Red.ToArgb(), row.GetPixel(10, 8).ToArgb());
            Directory.Delete(dir, true);
        }

        private static string[] Texts(Menu.MenuItemCollection Items)
        {
            List<string> texts = new List<string>();
            foreach (MenuItem item in Items)
                texts.Add(item.Text);
            return texts.ToArray();
        }
    }
}
