namespace SYRAVIO.VALBETOR.UI
{
    /// <summary>
    /// 需要获取消息框用户选择的类实现此接口
    /// </summary>
    public interface IGetMessage
    {
        /// <summary>
        /// 获取消息框得信息
        /// </summary>
        bool GetMessageYes(int MsgID);

        /// <summary>
        /// 总是显示该信息
        /// </summary>
        int GetMessageMore(int MsgID);
    }
}
