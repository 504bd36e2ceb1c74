/*
 * Turns numeric message IDs into dialog text through a lookup delegate and shows it with the
 * static FrmMessage dialogs, passing the dialog options and the question or information image.
 * Text comes from the "MessageInfo" group, keyed by the ID's decimal string. GetMessageMore also
 * fetches the "CheckInfo" text for the same ID.
 */
using System.Drawing;

namespace SYRAVIO.VALBETOR.UI
{

    /// <summary>
    /// 包装FrmMessageBox消息框类
    /// </summary>
    public class ShowMessageWraper : IGetMessage
    {

        /// <summary>
        /// 收到消息代理函数
        /// </summary>
        /// <param name="GroupName">
        /// 消息文本
        /// "MessageInfo"- 消息
        /// "CheckInfo"  -检查
        /// </param>
        public delegate string dgtGetMessageText(string GroupName, string Key);

        private Image imgQues;
        private Image imgInfo;
        private dgtGetMessageText m_funGetMessageText;
        private IDialogInfoOption m_IDlgInfo;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShowMessageWraper(IDialogInfoOption IDlgInfo, dgtGetMessageText funGetMessageText, Image imgQues, Image imgInfo)
        {
            this.imgInfo = imgInfo;
            this.imgQues = imgQues;
            m_funGetMessageText = funGetMessageText;
            m_IDlgInfo = IDlgInfo;
        }

        /// <summary>
        /// 信息框Ok纽   询问/是 返回OK   信息/是 返回OK  信息/否 返回OK
        /// </summary>
        public bool GetMessageOk(int MsgID)
        {
            // The Ok, Yes and More prompts use the question image; ShowMessage uses the
            // information image.
            return FrmMessage.GetMessageOK(m_IDlgInfo, imgQues, GetMessageByID(MsgID));
        }

        /// <summary>
        /// 信息框Yes纽
        /// </summary>
        public bool GetMessageYes(int MsgID)
        {
            return FrmMessage.GetMessageYes(m_IDlgInfo, imgQues, GetMessageByID(MsgID));
        }

        /// <summary>
        /// 获取消息 总是 是/否/取消
        /// </summary>
        public int GetMessageMore(int MsgID)
        {
            return FrmMessage.GetMessageMore(m_IDlgInfo, imgQues, GetMessageByID(MsgID),
                m_funGetMessageText("CheckInfo", MsgID.ToString()));
        }

        /// <summary>
        /// 显示一个信息框，参数直接输入文字
        /// </summary>
        public void ShowMessage(string Info)
        {
            FrmMessage.ShowMessage(m_IDlgInfo, imgInfo, Info);
        }
        /// <summary>
        /// 根据消息ID显示一个信息框
        /// </summary>
        public void ShowMessage(int MsgID)
        {
            ShowMessage(GetMessageByID(MsgID));
        }

        public void ShowMessage(int MsgID, string TemplateString, string Value)
        {
            // Replaces every occurrence of TemplateString in the looked-up text: "Cannot open %1"
            // with "%1" and "a.txt" gives "Cannot open a.txt". An empty TemplateString makes
            // Replace throw.
            ShowMessage(GetMessageByID(MsgID).Replace(TemplateString, Value));
        }

        /// <summary>
        /// 根据ID找出消息文本
        /// </summary>
        private string GetMessageByID(int MsgID)
        {
            string msg = m_funGetMessageText("MessageInfo", MsgID.ToString());
            // A null or empty lookup falls back to the ID itself, so ID 305 with no text shows
            // "305" rather than an empty box.
            if (string.IsNullOrEmpty(msg)) msg = MsgID.ToString();
            return msg;
        }

    }
}
