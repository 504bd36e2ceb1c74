using System;

namespace SYRAVIO.VALBETOR.UI.AutoHintWindow
{

    /// <summary>
    /// Callback interface the pop-up uses to resolve task messages and open task data, plus the
    /// image files for the pop-up form.
    /// </summary>
    public interface IAutoHintWindowServer
    {

        /// <summary>
        /// 外部解释程序接口,用来告诉你从这个字符串开始的URL去查找对应ObjTag类,通常用类的名字,
        /// 也可用该类的GetHashCode的Hex.ToString()结果
        /// 如果URL是空字符串,表示是该检查类自己
        /// 如果URL是以"&lt;SElF&gt;"开头的字符串,表示返回的是不能转化成ITaskDataClass的类,
        /// 该类只具有【不可移动的静态文本处理能力】
        /// </summary>
        void SetDataTag(object ObjTag, int InfoID, String Url);

        /// <summary>
        /// 【浏览此类】
        /// </summary>
        void ShowTaskData(object ObjTag);

        /// <summary>
        /// 获取提示窗体背景图片文件名
        /// </summary>
        string HintBackgroundImageFile { get; }

        /// <summary>
        /// 获取提示窗体关闭按钮图片文件名
        /// </summary>
        string HintPicCloseImageFile { get; }
    }

}
