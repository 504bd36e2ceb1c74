/*
 * Shows the library at work in one form. The form hosts its menus, owner-drawn list, left tabs,
 * message boxes and pop-up hint window, answers each part's questions from fixed tables, and
 * writes what comes back to the console. The constructor fills the menu and text tables before it
 * creates any part that asks for them. ExecuteCommand receives menu clicks and menu pop-ups: it
 * shows the message boxes, adds or removes hint tasks and loads the favorites.
 * GetEnableMenuCommandIDs reads m_FirstTaskAdded, which ExecuteCommand keeps up to date, to grey
 * out the removal item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SYRAVIO.DalvoLin.QuareZo;
using SYRAVIO.VALBETOR.UI;
using SYRAVIO.VALBETOR.UI.AutoHintWindow;

namespace SYRAVIO.Example
{
    /// <summary>
    /// The host of every part of the library: it answers what each part asks of its caller and
    /// prints to the console what each part hands back.
    /// </summary>
    public class FrmExample : Form, IMenuToolBarSetting, IIEFavoritesServer, ILeftTabControl
        , ILeftTabControlSetting, IDialogInfoOption, IAutoHintWindowServer
    {
        /// <summary>
        /// Command of the Favorites menu. A menu pop-up first calls ExecuteCommand with the menu's
        /// own command, as MenuTests checks, so opening this menu reaches the CommandFavorites
        /// case, which fills it with the favorites.
        /// </summary>
        private const int CommandFavorites = 6100;
        /// <summary>
        /// Tags that identify the two hint tasks. RemoveTask must get the same object that
        /// AddNewTask got, and SetDataTag and ShowTaskData hand it back.
        /// </summary>
        private static readonly object m_FirstTask = "first task";
        private static readonly object m_SecondTask = "second task";

        private Dictionary<int, string> m_MenuEntries = new Dictionary<int, string>();
        private Dictionary<string, string> m_Texts = new Dictionary<string, string>();
        private ImageList m_Images = new ImageList();
        private MyMenuCollection m_Menus;
        private ShowMessageWraper m_Messages;
        private AutoHintManager m_Hints;
        /// <summary>
        /// Set by command 106 and cleared by command 108; while it is false, "Remove first task" is
        /// greyed out.
        /// </summary>
        private bool m_FirstTaskAdded = false;

        public FrmExample()
        {
            // caption|CommandID|submenu start ID|image index
            m_MenuEntries[1] = "&Demo|100|11";
            // The Favorites menu's submenu starts at entry 31, which holds its only item.
            m_MenuEntries[2] = "F&avorites|" + CommandFavorites + "|31";
            // Image index 0 is the SteelBlue square added to m_Images below.
            m_MenuEntries[11] = "Show &message|101|99999|0";
            m_MenuEntries[12] = "Ask &OK or Cancel|102|99999|1";
            m_MenuEntries[13] = "Ask &Yes or No|103|99999";
            m_MenuEntries[14] = "Ask Yes, No or Cancel, with a &check box|104|99999";
            m_MenuEntries[15] = "Message with &no text|105|99999";
            // An entry of "-" becomes a separator, which MenuHelper draws as a line across the
            // row.
            m_MenuEntries[16] = "-";
            m_MenuEntries[17] = "Add &task|106|99999|0";
            m_MenuEntries[18] = "Add &second task|107|99999";
            m_MenuEntries[19] = "&Remove first task|108|99999";
            m_MenuEntries[20] = "-";
            // The Demo submenu runs from 11 through 21 and there is no entry 22, just as
            // MenuTests' Tools submenu of entries 11 to 14 has no entry 15.
            m_MenuEntries[21] = "E&xit|109|99999";
            m_MenuEntries[31] = "Add to Favorites|8000|99999";
            // Entries 201, 401, 5001 and 5100 head the task, data, browse-tab and notify-icon
            // context menus, as MenuTests checks for the same IDs.
            m_MenuEntries[201] = "Run task|201|99999|0";
            m_MenuEntries[202] = "Stop task|202|99999";
            m_MenuEntries[401] = "Browse data|401|99999";
            m_MenuEntries[5001] = "Close tab|5001|99999";
            m_MenuEntries[5100] = "Restore|5100|99999";

            // Keys have the form "group|key", as GetMessageText builds them; message 42 (command
            // 105) has no entry.
            m_Texts["MessageInfo|1"] = "Hello from {name}.";
            m_Texts["MessageInfo|2"] = "Save the changes?";
            m_Texts["MessageInfo|3"] = "Delete the task?";
            m_Texts["MessageInfo|4"] = "Overwrite the file?";
            // The only check-box text, used with message 4 by command 104.
            m_Texts["CheckInfo|4"] = "Do this for every file";

            // Index 0 and index 1 of this list are used by the menu image indexes and by the
            // favorites folder and page indexes.
            m_Images.Images.Add(BlankImage(16, Color.SteelBlue));
            m_Images.Images.Add(BlankImage(16, Color.Goldenrod));

            this.Text = "SYRAVIO example";
            this.ClientSize = new Size(420, 300);
            m_Menus = new MyMenuCollection(m_Images, this);
            this.Menu = m_Menus.mainMenu;

            MyListBox list = new MyListBox(new Color[] { Color.Black, Color.LightSteelBlue, Color.PaleGreen });
            list.Dock = DockStyle.Fill;
            list.Items.Add(new ListRow("Nightly backup", false, 0));
            list.Items.Add(new ListRow("Copying files", true, 40));
            list.Items.Add(new ListRow("Mail check", false, 0));
            list.ContextMenu = m_Menus.ContextMenuTask;
            list.CanInvokeSelecetChanged = true;
            list.SelectedIndexChanged += new EventHandler(list_SelectedIndexChanged);
            this.Controls.Add(list);

            Panel panTabs = new Panel();
            panTabs.Dock = DockStyle.Top;
            panTabs.ContextMenu = m_Menus.ContextMenuBrowseTab;
            this.Controls.Add(panTabs);
            new LeftTabControl(this, this, panTabs);

            m_Messages = new ShowMessageWraper(this, new ShowMessageWraper.dgtGetMessageText(GetMessageText)
                , BlankImage(32, Color.SteelBlue), BlankImage(32, Color.Goldenrod));
            m_Hints = new AutoHintManager(this);
            this.Closed += new EventHandler(FrmExample_Closed);
        }

        /// <summary>
        /// Returns a Size by Size square of one colour; only the Graphics is disposed here, and the
        /// bitmap belongs to the caller.
        /// </summary>
        private static Image BlankImage(int Size, Color Fill)
        {
            Bitmap bmp = new Bitmap(Size, Size);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(Fill);
            return bmp;
        }

        /// <summary>
        /// Returns null when the table has no "group|key" entry.
        /// </summary>
        private string GetMessageText(string GroupName, string Key)
        {
            string text;
            return m_Texts.TryGetValue(GroupName + "|" + Key, out text) ? text : null;
        }

        private void list_SelectedIndexChanged(object sender, EventArgs e)
        {
            Console.WriteLine("SelectedIndexChanged: " + ((ListRow)((MyListBox)sender).SelectedItem).Text);
        }

        /// <summary>
        /// Shuts the hint manager down when the form closes, as AutoHintTests does at its end.
        /// </summary>
        private void FrmExample_Closed(object sender, EventArgs e)
        {
            m_Hints.Exit();
        }

        #region IMenuToolBarSetting, IIEFavoritesServer

        /// <summary>
        /// Unknown IDs give null.
        /// </summary>
        public string GetMenuInfo(int ID)
        {
            string entry;
            return m_MenuEntries.TryGetValue(ID, out entry) ? entry : null;
        }

        /// <summary>
        /// The returned list, delimited by commas, names the commands to grey out. MenuTests shows
        /// that every item is re-enabled unless it is listed. 100 is the Demo menu and -2 is the
        /// task context menu's pop-up.
        /// </summary>
        public string GetEnableMenuCommandIDs(int CommandID)
        {
            if (CommandID == 100)
                return m_FirstTaskAdded ? "," : ",108,";
            if (CommandID == -2)
                return ",202,";
            return ",";
        }

        /// <summary>
        /// Logs every call, pop-ups included, and returns true for all commands.
        /// </summary>
        public bool ExecuteCommand(int CommandID)
        {
            Console.WriteLine("ExecuteCommand: " + CommandID);
            switch (CommandID)
            {
                case 101:
                    // Message 1's text holds "{name}", and this call passes "{name}" and "the
                    // example" along with it.
                    m_Messages.ShowMessage(1, "{name}", "the example");
                    Console.WriteLine("ShowMessage returned");
                    break;
                case 102:
                    Console.WriteLine("GetMessageOk: " + m_Messages.GetMessageOk(2));
                    break;
                case 103:
                    Console.WriteLine("GetMessageYes: " + m_Messages.GetMessageYes(3));
                    break;
                case 104:
                    Console.WriteLine("GetMessageMore: " + m_Messages.GetMessageMore(4));
                    break;
                case 105:
                    m_Messages.ShowMessage(42);
                    Console.WriteLine("ShowMessage returned");
                    break;
                case 106:
                    // IDs, texts and URLs are parallel arrays. Clicking the second item reports ID
                    // 2 and URL "files" through SetDataTag.
                    m_Hints.AddNewTask(m_FirstTask, "Nightly backup", DateTime.Now.ToShortTimeString(), "Check"
                        , new int[] { 1, 2, 3 }, new string[] { "Disk almost full", "Two files skipped", "Log rotated" }
                        , new string[] { "disk", "files", "log" });
                    m_FirstTaskAdded = true;
                    break;
                case 107:
                    m_Hints.AddNewTask(m_SecondTask, "Mail check", DateTime.Now.ToShortTimeString(), "Notice"
                        , new int[] { 4, 5 }, new string[] { "Three new messages", "Mailbox 80% full" }
                        , new string[] { "inbox", "quota" });
                    break;
                case 108:
                    m_Hints.RemoveTask(m_FirstTask);
                    m_FirstTaskAdded = false;
                    break;
                case 109:
                    this.Close();
                    break;
                case CommandFavorites:
                    // GetMainMenuItemByCommandID returns the top-level item whose command is 6100,
                    // the one whose pop-up brought control here.
                    IEFavorites.LoadFavoritesMenu(m_Menus.GetMainMenuItemByCommandID(CommandFavorites), this);
                    break;
            }
            return true;
        }

        public void IEFavoritesCommand(string CommandUrl)
        {
            Console.WriteLine("IEFavoritesCommand: " + CommandUrl);
        }

        public string IEToFavText { get { return "Add to Favorites"; } }
        public string IEEditFavText { get { return "Organize Favorites"; } }
        public ImageList IEFavImageList { get { return m_Images; } }
        /// <summary>
        /// Favorite folders are drawn with image 0 and pages with image 1.
        /// </summary>
        public int IEFavDirImageIndex { get { return 0; } }
        public int IEFavPageImageIndex { get { return 1; } }

        #endregion

        #region ILeftTabControl, ILeftTabControlSetting, IDialogInfoOption

        public void TabChanged(int Index)
        {
            Console.WriteLine("TabChanged: " + Index);
        }

        /// <summary>
        /// "LeftTab1" names the first tab; every other tag gets "Data".
        /// </summary>
        public string GetPicCaption(string Tag)
        {
            return Tag == "LeftTab1" ? "Tasks" : "Data";
        }

        public Color GetColor(string Tag)
        {
            if (Tag == "LeftTabCaptionSelected") return Color.Navy;
            if (Tag == "LeftTabCaptionMouseIn") return Color.RoyalBlue;
            if (Tag == "LeftTabCaptionNotSelected") return Color.DimGray;
            return Color.Black;
        }

        /// <summary>
        /// Builds a new bold Font for each "LeftTabCaption" request; other tags share the form's
        /// font.
        /// </summary>
        public Font GetFont(string Tag)
        {
            return Tag == "LeftTabCaption" ? new Font(this.Font, FontStyle.Bold) : this.Font;
        }

        public string PicturePath
        {
            // Ends in a separator, the same way LeftTabControlTests builds the folder from which
            // it saves its tab pictures.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pictures") + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// With null, FrmMessage keeps its default background.
        /// </summary>
        public Image ImgBackground { get { return null; } }

        public ShowMessageWraper MessageBox { get { return m_Messages; } }

        /// <summary>
        /// FrmMessage asks these four tags for its buttons; any other tag comes back unchanged as
        /// its own text.
        /// </summary>
        public string GetLableText(string Tag)
        {
            switch (Tag)
            {
                case "MessageOK": return "OK";
                case "MessageCancel": return "Cancel";
                case "MessageYes": return "Yes";
                case "MessageNo": return "No";
            }
            return Tag;
        }

        #endregion

        #region IAutoHintWindowServer

        /// <summary>
        /// Called when an item link in the hint window is clicked, with the task's tag and that
        /// item's ID and URL.
        /// </summary>
        public void SetDataTag(object ObjTag, int InfoID, string Url)
        {
            Console.WriteLine("SetDataTag: " + ObjTag + ", " + InfoID + ", " + Url);
        }

        /// <summary>
        /// Called when a task's caption label is clicked.
        /// </summary>
        public void ShowTaskData(object ObjTag)
        {
            Console.WriteLine("ShowTaskData: " + ObjTag);
        }

        public string HintBackgroundImageFile { get { return ""; } }
        public string HintPicCloseImageFile { get { return ""; } }

        #endregion

        /// <summary>
        /// One row of the list box.
        /// </summary>
        private class ListRow : IDataMyListBoxItem
        {
            private string m_Text;
            private bool m_CanShowProgress;
            private float m_Progress;
            /// <summary>
            /// Each row gets its own new 16-pixel SteelBlue icon.
            /// </summary>
            private Image m_Icon = BlankImage(16, Color.SteelBlue);

            public ListRow(string Text, bool CanShowProgress, float Progress)
            {
                m_Text = Text;
                m_CanShowProgress = CanShowProgress;
                m_Progress = Progress;
            }

            public Image Icon { get { return m_Icon; } }
            public bool CanShowProgress { get { return m_CanShowProgress; } }
            public float Progress { get { return m_Progress; } }
            public string Text { get { return m_Text; } }
        }
    }
}
