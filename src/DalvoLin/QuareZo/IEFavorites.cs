/*
 * Fills a WinForms menu with entries from the current user's Favorites folder, below two fixed
 * command items. LoadFavoritesMenu clears the target menu, adds the two commands and a separator,
 * then hands the folder listing to GetDir. GetDir walks the listing recursively, so each subfolder
 * becomes a submenu. Each favorite file is scanned for a "url=" line, and the URL is stored on its
 * menu item so a click can pass it to the server interface. The server also supplies the item
 * texts, the image list and the image indices that the owner-drawn items use when measuring and
 * painting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace SYRAVIO.DalvoLin.QuareZo
{
    /// <summary>
    /// IEæ”¶è—?
    /// </summary>
    public class IEFavorites
    {
        #region Index
        public class Index
        {
            /// <summary>
            /// The command IDs passed to ExecuteCommand by the two items above the favorites.
            /// </summary>
            public const int CommandIEToFav = 8000;
            public const int CommandIEEditFav = 8001;
            public const int CommandIEGoFav = 8002;
        }
        #endregion

        /// <summary>
        /// Supplies the texts, images and command targets. It is set once by the constructor and
        /// shared by every handler of one loaded menu.
        /// </summary>
        IIEFavoritesServer m_IServer;

        private IEFavorites(IIEFavoritesServer IServer)
        {
            this.m_IServer = IServer;
        }

        /// <summary>
        /// IEæ”¶è—èœå•çš„åŠ ï¿½?
        /// </summary>
        /// <param name="me">è¦åŠ åˆ°çš„èœå•</param>
        public static void LoadFavoritesMenu(MenuItem me, IIEFavoritesServer IServer)
        {
            // Each load creates a new instance. The event handlers added below reference it, so it
            // lives as long as the menu items do.
            IEFavorites IEFav = new IEFavorites(IServer);
            // Clearing first lets the menu be rebuilt on every call without duplicating entries.
            me.MenuItems.Clear();
            MenuItem MI = new MenuItem(
                IServer.IEToFavText);
            MI.Click += new EventHandler(IEFav.addToFavorites_Click);
            me.MenuItems.Add(MI);

            MI = new MenuItem(
                IServer.IEEditFavText);
            MI.Click += new EventHandler(IEFav.editToFavorites_Click);
            me.MenuItems.Add(MI);

            MI = new MenuItem("-");
            me.MenuItems.Add(MI);

            //è¯»å–ç›®å½•
            DirectoryInfo di = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Favorites));
            // The listing holds both files and subfolders; GetDir tells them apart by their exact
            // runtime type.
            FileSystemInfo[] fileinfo = di.GetFileSystemInfos();
            IEFav.GetDir(fileinfo, me);

        }

        private void GetDir(FileSystemInfo[] myFavDir, MenuItem me)
        {
            string favoriteUrl = "";
            string favoriteDescription = "";
            string filecontent = "";

            string urlSearchPattern = "url=";
            string descriptionSearchPattern = "description=";

            if (myFavDir == null)
            {
                throw new ArgumentException("myFavDir");
            }

            foreach (FileSystemInfo i in myFavDir)
            {
                // This is an exact type comparison, so only DirectoryInfo and FileInfo entries get
                // an item and any other type is skipped.
                if (i.GetType() == typeof(DirectoryInfo))	//åˆ¤æ–­æ˜¯å¦ä¸ºæ–‡ä»¶ç³»ç»Ÿç›®å½?
                {
                    // Folder items get the folder image, a null URL and no Click handler, so they
                    // only open their submenu.
                    MyMenuItem MI = new MyMenuItem(i.ToString()
                        , m_IServer.IEFavDirImageIndex, null);
                    MI.OwnerDraw = true;
                    MI.MeasureItem += new MeasureItemEventHandler(this.OnMeasureItem);
                    MI.DrawItem += new DrawItemEventHandler(this.OnDrawItem);
                    me.MenuItems.Add(MI);
                    DirectoryInfo fulldir = (DirectoryInfo)i;
                    // The item just added is the last one in me, so the subfolder's entries become
                    // its submenu and the nesting follows the folder tree.
                    GetDir(fulldir.GetFileSystemInfos(), me.MenuItems[me.MenuItems.Count - 1]);		//é€’å½’è°ƒç”¨è‡ªå·±ï¼Œå®Œæˆæ‰€æœ‰çš„ç›®å½•å…¨éƒ¨è¯»æ–?
                }
                if (i.GetType() == typeof(FileInfo))	//åˆ¤æ–­æ˜¯å¦ä¸ºæ–‡ä»¶ç³»ç»Ÿæ–‡ä»?
                {
                    // Each file is read line by line with the default ANSI code page. Lines are
                    // matched case-insensitively, and the last "url=" line wins. A file without one
                    // gets an empty URL, not the previous file's.
                    favoriteUrl = "";
                    StreamReader read = new StreamReader(i.FullName, System.Text.Encoding.Default);
                    String wenjian = i.ToString();
                    filecontent = read.ReadLine();
                    while (filecontent != null)
                    {
                        // Only the copy used for the test is lowercased, and the URL is cut from
                        // the original line, so its case is kept: "URL=Abc" yields "Abc".
                        if (filecontent.ToLower().StartsWith(urlSearchPattern))
                        {
                            favoriteUrl = filecontent.Substring(urlSearchPattern.Length);
                        }
                        else if (filecontent.ToLower().StartsWith(descriptionSearchPattern))
                        {
                            favoriteDescription = filecontent.Substring(descriptionSearchPattern.Length);
                        }
                        filecontent = read.ReadLine();
                    }
                    read.Close();
                    int dotIndex = wenjian.LastIndexOf(".");
                    // The name is cut at its last dot, so "News.url" shows as "News". It is then
                    // shortened by Return_shortstring.
                    MyMenuItem MI = new MyMenuItem(Return_shortstring(dotIndex >= 0 ? wenjian.Substring(0, dotIndex) : wenjian, 20)
                        , m_IServer.IEFavPageImageIndex, favoriteUrl);
                    MI.Click += new EventHandler(this.mi_Click);
                    MI.OwnerDraw = true;
                    MI.MeasureItem += new MeasureItemEventHandler(this.OnMeasureItem);
                    MI.DrawItem += new DrawItemEventHandler(this.OnDrawItem);
                    me.MenuItems.Add(MI);
                }
            }
        }

        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            MenuHelper mh = new MenuHelper(mi, e.Graphics
                , m_IServer.IEFavImageList);
            bool IsSelected = (e.State & DrawItemState.Selected) > 0;
            mh.DrawBackground(e.Bounds, IsSelected);

            if (mh.IsSeperator())
                mh.DrawSeperator(e.Bounds);
            else
            {
                // Owner drawing is switched on only for MyMenuItem instances, so this cast finds
                // one whenever DrawMenu runs.
                MyMenuItem myMi = sender as MyMenuItem;
                mh.DrawMenu(e.Bounds, IsSelected, myMi.FavImageIndex);
            }
        }

        private void OnMeasureItem(object sender, MeasureItemEventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            MenuHelper mh = new MenuHelper(mi, e.Graphics
                , m_IServer.IEFavImageList);
            e.ItemHeight = mh.CalcHeight();
            e.ItemWidth = mh.CalcWidth();
        }

        /// <summary>
        /// Shortens src by a width estimate. Code points above 300 cost 5 units and all others cost
        /// 3, against a budget of totallen * 5 units.
        /// </summary>
        private string Return_shortstring(string src, int totallen)
        {
            if (src == null)
            {
                return string.Empty;
            }

            char[] charray = src.ToCharArray();

            int c_len = 0;

            for (int i = 0; i < charray.Length; i++)
            {
                if (charray[i] > 300)
                {
                    c_len = c_len + 5;
                }
                else
                {
                    c_len = c_len + 3;
                }

                // With totallen 20 the limit is 100 units. Plain text reaches it at the 34th char
                // (3 * 34 = 102), and wide text at the 20th (5 * 20 = 100).
                if (c_len >= totallen * 5)
                {
                    // The char that crossed the limit is dropped too, so 33 plain or 19 wide chars
                    // are kept before "...". A string that never reaches the limit, such as 33
                    // plain chars (99 units), is returned whole.
                    return src.Remove(i, src.Length - i)+"...";
                }
            }

            return src;
        }

        private void mi_Click(object sender, EventArgs e)
        {
            MyMenuItem myitem = (MyMenuItem)sender;
            // Passes the URL read from the file. It is empty when the file had no "url=" line.
            m_IServer.IEFavoritesCommand(myitem.CommandUrl);
        }

        /// <summary>
        /// æ·»åŠ æ”¶è—
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addToFavorites_Click(Object sender, EventArgs e)
        {
            m_IServer.ExecuteCommand(Index.CommandIEToFav);
        }
        /// <summary>
        /// ç®¡ç†æ”¶è—
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editToFavorites_Click(Object sender, EventArgs e)
        {
            m_IServer.ExecuteCommand(Index.CommandIEEditFav);
        }

        /// <summary>
        /// IEFavoritesçš„èœå•é¡¹
        /// </summary>
        private class MyMenuItem : MenuItem
        {
            /// <summary>
            /// Index into the server's IEFavImageList, used by OnDrawItem for this item.
            /// </summary>
            int m_FavImageIndex;
            string m_CommandUrl;

            public MyMenuItem(string Text, int FavImageIndex
                , string CommandUrl)
                : base(Text)
            {
                m_FavImageIndex = FavImageIndex;
                m_CommandUrl = CommandUrl;
            }

            public int FavImageIndex
            {
                get { return m_FavImageIndex; }
            }

            public string CommandUrl
            {
                get { return m_CommandUrl; }
            }
        }
    }
}
