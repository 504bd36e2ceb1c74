using System.Drawing;
using SYRAVIO.DalvoLin.Base;

namespace SYRAVIO.VALBETOR.UI
{
     /// <summary>
    /// 界面设置对话框信息选项接口
    /// </summary>
    public interface IDialogInfoOption
    {
        /// <summary>
        /// 获取窗体背景图片
        /// </summary>
        Image ImgBackground { get; }

        /// <summary>
        /// 获取资源路径
        /// </summary>
        string PicturePath { get; }

        /// <summary>
        /// 消息文本
        /// </summary>
        ShowMessageWraper MessageBox { get; }

        /// <summary>
        /// 根据Tag值返回指定颜色
        /// </summary>
        Color GetColor(string Tag);

        /// <summary>
        /// 根据Tag值返回指定字体
        /// </summary>
        Font GetFont(string Tag);

        /// <summary>
        /// 获取左边页签控件的图片标签
        /// </summary>
        string GetPicCaption(string Tag);

        /// <summary>
        /// 获取Label按钮标题
        /// </summary>
        string GetLableText(string Tag);
    }
    

}
