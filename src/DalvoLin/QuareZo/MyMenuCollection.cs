/*
 * Builds a WinForms main menu and four context menus from text entries that an IMenuToolBarSetting
 * returns for consecutive IDs, and sends each click back to that setting as a CommandID. LoadMenu
 * walks IDs until it reaches an empty entry, recursing for submenus. Each item is either
 * owner-drawn through MenuHelper with the shared image list or given a Popup handler. On popup,
 * MainMenuItem_Popup asks the setting for a comma-delimited list of CommandIDs to disable, and
 * SetMenuEnable applies that list to the children.
 */
using System;
using System.Windows.Forms;

namespace SYRAVIO.DalvoLin.QuareZo
{
    public class MyMenuCollection
    {
        private IMenuToolBarSetting m_Setting;
        private ImageList m_MenuImageList;
        private MainMenu m_mainMenu;
        private ContextMenu m_ContextMenuDataClass;
        private ContextMenu m_ContextMenuTask;
        private ContextMenu m_ContextMenuBrowseTab;
        private ContextMenu m_ContextMenuNotifyIcon;

        /// <summary>
        /// Start IDs are 1 for the main menu bar, 201 for task, 401 for data class, 5001 for browse
        /// tab and 5100 for notify icon. Each range must end with an empty entry, or loading runs
        /// on into the next range.
        /// </summary>
        public MyMenuCollection(ImageList MenuImageList, IMenuToolBarSetting Setting)
        {
            m_Setting = Setting;
            m_MenuImageList = MenuImageList;
            m_mainMenu = new MainMenu();
            LoadMenu(Setting, m_mainMenu.MenuItems, 1, true);

            m_ContextMenuTask = new ContextMenu();
            LoadMenu(Setting, m_ContextMenuTask.MenuItems, 201, true);
            m_ContextMenuTask.Popup += new EventHandler(MainMenuItem_Popup);

            m_ContextMenuDataClass = new ContextMenu();
            LoadMenu(Setting, m_ContextMenuDataClass.MenuItems, 401, true);
            m_ContextMenuDataClass.Popup += new EventHandler(MainMenuItem_Popup);

            m_ContextMenuBrowseTab = new ContextMenu();
            LoadMenu(Setting, m_ContextMenuBrowseTab.MenuItems, 5001, true);
            m_ContextMenuBrowseTab.Popup += new EventHandler(MainMenuItem_Popup);

            m_ContextMenuNotifyIcon = new ContextMenu();
            // This menu is not owner-drawn, so every item here gets the Popup handler. The menu
            // itself has no Popup handler, so its top-level items keep the enabled state they were
            // built with.
            LoadMenu(Setting, m_ContextMenuNotifyIcon.MenuItems, 5100, false);

        }

        private void OnMeasureItem(object sender, MeasureItemEventArgs e)
        {
            MenuItem objItem = (MenuItem)sender;

            MenuHelper helper = new MenuHelper(objItem, e.Graphics, m_MenuImageList);
            e.ItemHeight = helper.CalcHeight();
            e.ItemWidth = helper.CalcWidth();
        }

        private void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            MenuItem objItem = (MenuItem)sender;

            MenuHelper helper = new MenuHelper(objItem, e.Graphics, m_MenuImageList);
            bool selected = ((e.State & DrawItemState.Selected) > 0);
            helper.DrawBackground(e.Bounds, selected);
            if (helper.IsSeperator())
                helper.DrawSeperator(e.Bounds);
            else
            {
                // Every item LoadMenu builds is a MyMenuItem, separators included; ImageIndex -1
                // means there is no usable image index.
                MyMenuItem myItem = sender as MyMenuItem;
                helper.DrawMenu(e.Bounds, selected, myItem.ImageIndex);
            }
        }

        #region public Region Interface

        /// <summary>
        /// Gets The MainMenu
        /// </summary>
        public MainMenu mainMenu
        {
            get { return m_mainMenu; }
        }

        /// <summary>
        /// Gets The MenuItem of Sub MainMenu
        /// </summary>
        public MenuItem GetMainMenuItemByCommandID(int CommandID)
        {
            // Searches only the top-level bar items and returns the first CommandID match, or null
            // if there is none. Each item must be a MyMenuItem or the cast throws.
            foreach (MenuItem item in m_mainMenu.MenuItems)
                if (((MyMenuItem)item).CommandID == CommandID)
                    return item;
            return null;
        }

        /// <summary>
        /// Gets The IDataModel ContexMemu
        /// </summary>
        public ContextMenu ContextMenuDataClass
        {
            get { return m_ContextMenuDataClass; }
        }

        /// <summary>
        /// Gets The ITask ContexMemu
        /// </summary>
        public ContextMenu ContextMenuTask
        {
            get { return m_ContextMenuTask; }
        }

        /// <summary>
        /// Gets The IBrowseTab ContexMemu
        /// </summary>
        public ContextMenu ContextMenuBrowseTab
        {
            get { return m_ContextMenuBrowseTab; }
        }

        /// <summary>
        /// Gets The NotifyIcon MenuCollection
        /// </summary>
        public ContextMenu ContextMenuNotifyIcon
        {
            get { return m_ContextMenuNotifyIcon; }
        }

        #endregion

        #region private Region Actions

        private void menu_Click(object sender, EventArgs e)
        {
            m_Setting.ExecuteCommand(((MyMenuItem)sender).CommandID);
        }

        /// <summary>
        /// Refreshes which children of the opening menu are enabled. For a submenu item, the
        /// disable list comes from GetEnableMenuCommandIDs with the item's own CommandID. For a
        /// context menu it comes from -1 (data class), -2 (task) or -3 (browse tab). Any other
        /// ContextMenu leaves the string empty, so all its children become enabled.
        /// </summary>
        private void MainMenuItem_Popup(object sender, EventArgs e)
        {
            //should sync with Setting.ExecuteCommand()' implement
            string EnableString = "";
            MyMenuItem msp = sender as MyMenuItem;
            Menu.MenuItemCollection SubItems = null;

            if (msp != null)
            {
                // Items with a CommandID above 6000 run their command on opening, before the
                // disable list is fetched, so the command can change what the setting then
                // reports.
                if (msp.CommandID > 6000)
                    m_Setting.ExecuteCommand(msp.CommandID);

                EnableString = m_Setting.GetEnableMenuCommandIDs(msp.CommandID);
                SubItems = msp.MenuItems;
            }
            else
            {
                ContextMenu cm = sender as ContextMenu;
                SubItems = cm.MenuItems;

                if (sender == m_ContextMenuDataClass)
                    EnableString = m_Setting.GetEnableMenuCommandIDs(-1);
                else if (sender == m_ContextMenuTask)
                    EnableString = m_Setting.GetEnableMenuCommandIDs(-2);
                else if (sender == m_ContextMenuBrowseTab)
                    EnableString = m_Setting.GetEnableMenuCommandIDs(-3);
            }

            SetMenuEnable(SubItems, EnableString);
        }


        /// <summary>
        /// Reads GetMenuInfo(StartID), GetMenuInfo(StartID+1) and so on until an entry is null or
        /// empty, appending one item per entry. Example: "File|100|10|2" makes File with CommandID
        /// 100 and image 2, and loads its children from ID 10 on; "Exit|109|99999" has no submenu.
        /// A non-separator entry needs at least three fields with the second and third numeric, or
        /// the index or Convert.ToInt32 throws.
        /// </summary>
        private void LoadMenu(IMenuToolBarSetting Setting, Menu.MenuItemCollection Items, int StartID, bool OwnerDraw)
        {
            for (int nID = StartID; ; nID++)
            {
                //菜单条的字符串格式：菜单标题|CommandID|子菜单起始ID|图片索引，标题为"-"则为分隔条,
                // 子菜单起始ID小于99999时装载子菜单
                string MenuData = Setting.GetMenuInfo(nID);
                if (MenuData == null || MenuData.Length == 0) break;

                if (MenuData.Length > 0)
                {
                    String[] SplitLine = MenuData.Split('|');
                    MyMenuItem objItem = new MyMenuItem(SplitLine[0]);

                    // A "-" caption is a separator: it keeps CommandID 0, loads no submenu and
                    // gets no Click handler, but still goes through the owner-draw choice below.
                    if (SplitLine[0] != "-")
                    {
                        objItem.CommandID = Convert.ToInt32(SplitLine[1]);
                        int SubID = Convert.ToInt32(SplitLine[2]);
                        if (SplitLine.Length > 3)
                        {
                            try
                            {
                                objItem.ImageIndex = Convert.ToInt32(SplitLine[3]);
                            }
                            catch
                            {
                            }
                        }

                        // Any SubID below 99999 loads a submenu starting at that ID; 99999 or
                        // above means none. A SubID leading back into an ancestor's range would
                        // make the recursion never end.
                        if (SubID < 99999) LoadMenu(Setting, objItem.MenuItems, SubID, OwnerDraw);

                        objItem.Click += new EventHandler(menu_Click);
                    }

                    // Items are owner-drawn only when the caller asked for it and the list did not
                    // start at ID 1, so the main menu bar stays system-drawn. Owner-drawn items
                    // get no Popup handler, so MainMenuItem_Popup does not refresh their children.
                    if (StartID > 1 && OwnerDraw)
                    {
                        objItem.OwnerDraw = true;
                        objItem.MeasureItem += new MeasureItemEventHandler(OnMeasureItem);
                        objItem.DrawItem += new DrawItemEventHandler(OnDrawItem);
                    }
                    else
                    {
                        objItem.Popup += new EventHandler(MainMenuItem_Popup);
                    }


                    Items.Add(objItem);
                }
            }
        }

        class MyMenuItem : MenuItem
        {
            private int m_CommandID;
            private int m_ImageIndex = -1;

            public MyMenuItem(string Text) : base(Text)
            {
            }

            public int ImageIndex
            {
                get { return m_ImageIndex; }
                set { m_ImageIndex = value; }
            }

            public int CommandID
            {
                get { return m_CommandID; }
                set { m_CommandID = value; }
            }
        }

        /// <summary>
        /// 根据以逗号分隔的命令ID串设置菜单条的使能，
        /// 串中包含的CommandID对应的菜单条不可用
        /// </summary>
        public static void SetMenuEnable(Menu.MenuItemCollection SubItems, string EnableString)
        {
            foreach (MenuItem cs in SubItems)
            {
                MyMenuItem myItem = cs as MyMenuItem;
                // Matches IDs wrapped in commas, so the string must begin and end with a comma.
                // For example, ",101,205," disables 101 and 205 and enables the rest, while
                // "101,205" disables nothing. The wrapping also keeps 10 from matching inside 101.
                if (myItem != null) cs.Enabled = EnableString.IndexOf("," + myItem.CommandID + ",") == -1;
            }
        }

        #endregion

        public void SetVisibleMainMenu(int CommandID, bool Value)
        {
            foreach (MenuItem item in m_mainMenu.MenuItems)
                if (((MyMenuItem)item).CommandID == CommandID)
                {
                    item.Visible = Value;
                    break;
                }
        }

        /// <summary>
        /// 设置菜单的使能与否
        /// </summary>
        /// <param name="MenuItems"> 菜单集合</param>
        /// <param name="CommandID"> 需要设置的命令</param>
        /// <param name="bEnalbe"> 使能与否</param>
        public void SetMenuItemEnalbe(Menu.MenuItemCollection MenuItems,int CommandID,bool bEnalbe)
        {
            // Looks only at the direct items of the given collection, skips items not built by
            // LoadMenu and stops at the first match. A later popup refresh may overwrite the state
            // set here.
            foreach ( MenuItem item in MenuItems ) 
            {
                MyMenuItem myItem = item as MyMenuItem;
                if (myItem != null && myItem.CommandID == CommandID)
                {
                    item.Enabled = bEnalbe;
                    break;
                }
            }
        }
    }

}
