using System;
using System.Windows.Forms;
using System.Drawing;

namespace SYRAVIO.DalvoLin.QuareZo
{
    /// <summary>
    /// Supplies per-index image arrays and CommandIDs; Index runs from 0 to ButtonCount - 1.
    /// </summary>
    internal interface ICreatePicButton3StatusArray
    {
        /// <summary>
        /// 根据索引号和返回图形、CommandID数组
        /// </summary>
        void GetPicButton3StatusInfo(int Index, out Image[] Images, out int CommandID);

        /// <summary>
        /// 获取含有图片个数
        /// </summary>
        int ButtonCount { get; }

    }


    /// <summary>
    /// 获取图片文本按钮组件
    /// </summary>
    internal interface ICreatePicTextButtonArray
    {
        /// <summary>
        /// 根据索引号返回文本、CommandID
        /// </summary>
        void GetPicTextButtonInfo(int Index, out string Caption, out int CommandID);
        /// <summary>
        /// Number of buttons; valid indexes run from 0 to this value minus 1.
        /// </summary>
        int ButtonCount { get; }
    }


    /// <summary>
    /// 提供一个标签
    /// </summary>
    public interface ILabelButtonListSetting
    {
        /// <summary>
        /// 返回标签的个数
        /// </summary>
        int LabelCount { get; }

        /// <summary>
        /// 获取按钮信息
        /// </summary>
        void GetButtonInfo(int Index, out string Caption, out int CommandID);

        /// <summary>
        /// 获取标签颜色
        /// </summary>
        Color GetColor(string Tag);

        /// <summary>
        /// 获取标签字体
        /// </summary>
        Font GetFont(string Tag);

    }

    /// <summary>
    /// 提供文本渲染字体颜色纯种
    /// </summary>
    public interface IPicTextSetting
    {
        /// <summary>
        /// One font for all text; colors are chosen per tag.
        /// </summary>
        Font GetFont();
        Color GetColor(string Tag);
    }

    /// <summary>
    /// 提供工具条按钮数组设置方法
    /// </summary>
    public interface IPicButtonArraySetting
    {

        /// <summary>
        /// 获取背景图片
        /// </summary>
        Image GetBackgroundImage(string Tag);

        /// <summary>
        /// 若是3状态按钮，获取3状态图片数组
        /// 若是图形按钮，也是返回同一个数组
        /// </summary>
        void GetPicButton3StatusInfo(string Tag, int Index, out Image[] Images, out int CommandID);

        /// <param name="Tag">Caption : Title</param>
        void GetPicTextButtonInfo(string Tag, int Index, out string Caption, out int CommandID);


        /// <summary>
        /// 返回Button的个数
        /// </summary>
        int GetButtonCount(string Tag);

        /// <summary>
        /// 返回主显示文本字体
        /// </summary>
        Font GetFont(string Tag);

        /// <summary>
        /// 返回文本颜色
        /// </summary>
        /// <param name="TagIndex">Caption Top Left</param>
        Color GetColor(string TagIndex);

    }

    /// <summary>
    /// 提供菜单服务
    /// </summary>
    public interface IMenuToolBarSetting : SYRAVIO.DalvoLin.Base.IExecuteCommand
    {
        /// <summary>
        /// 获取菜单信息
        /// </summary>
        String GetMenuInfo(int ID);

        /// <summary>
        /// 获取一个菜单里不可用的CommandID串（以逗号分隔）
        /// </summary>
        String GetEnableMenuCommandIDs(int CommandID);

    }

    /// <summary>
    /// 历史输入项列接口
    /// </summary>
    public interface IHistoryComboBox
    {

        /// <summary>
        /// 获取历史记录
        /// </summary>
        string[] GetComboxHistory();

        /// <summary>
        /// 设置历史
        /// </summary>
        void SetComboxHistory(string[] Value);
    }

    /// <summary>
    /// 提供IE收藏夹控件服务的命令接口
    /// </summary>
    public interface IIEFavoritesServer : SYRAVIO.DalvoLin.Base.IExecuteCommand
    {
        /// <summary>
        /// Runs a favorites command identified by a URL string.
        /// </summary>
        void IEFavoritesCommand(string CommandUrl);
        string IEToFavText { get; }
        string IEEditFavText { get; }
        /// <summary>
        /// The two image indexes below refer to this list, one for folders and one for pages.
        /// </summary>
        ImageList IEFavImageList { get; }
        int IEFavDirImageIndex { get; }
        int IEFavPageImageIndex { get; }
    }

    /// <summary>
    /// 提供一个数据条接口
    /// </summary>
    public interface IDataMyListBoxItem
    {

        /// <summary>
        /// A list item's icon, text and optional progress value, shown only when CanShowProgress is
        /// true.
        /// </summary>
        System.Drawing.Image Icon { get; }
        bool CanShowProgress { get; }
        float Progress { get; }
        string Text { get; }

    }

    /// <summary>
    /// 提供页面页签单击服务的接口
    /// </summary>
    public interface ILeftTabControl
    {
        /// <summary>
        /// 通知外部切换了页面
        /// </summary>
        void TabChanged(int Index);

    }

    /// <summary>
    /// 提供鼠标移动上去的主题提示
    /// </summary>
    public interface ILeftTabControlSetting
    {
        /// <summary>
        /// (资源图片目录，连接桌面URL,[标签索引])  标签索引可缺省
        /// </summary>
        String GetPicCaption(String Tag);

        /// <summary>
        /// Color and font are looked up by tag, as in the other theme interfaces here.
        /// </summary>
        System.Drawing.Color GetColor(string Tag);

        System.Drawing.Font GetFont(string Tag);

        /// <summary>
        /// 资源文件目录
        /// </summary>
        String PicturePath { get; }
    }
}
