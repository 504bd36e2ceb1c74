namespace SYRAVIO.DalvoLin.Base
{
    /// <summary>
    /// 对于BASE层提供提取控件运行设置接口.
    /// </summary>
    public interface IReadSetting
    {
        /// <summary>
        /// 从配置中读取标志为Tag的分组Group的字符串
        /// </summary>
        string ReadString(string Group, string Tag);
    }

    /// <summary>
    /// 对于BASE层提供写入控件运行设置接口
    /// </summary>
    public interface IWriteSetting : IReadSetting
    {
        /// <summary>
        /// 把【Group分组】【Tag】=【Value】写入配置文件
        /// </summary>
        void WriteString(string Group, string Tag, string Value);
    }

}
