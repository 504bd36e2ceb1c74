/*
 * Holds one hint item: its ID, display text, link URL, and whether the user has clicked it.
 */
using System.Windows.Forms;

namespace SYRAVIO.VALBETOR.UI.AutoHintWindow
{
    public class Infomation
    {
        public int ID;
        public string Text;
        public string Url;
        public bool IsVisited=false ;

        public Infomation(int ID, string Text, string Url)
        {
            this.ID = ID;
            this.Text = Text;
            this.Url = Url;
        }
    }
}
