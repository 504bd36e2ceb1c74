namespace SYRAVIO.DalvoLin.Base
{
    /// <summary>
    /// 提供执行命令接口.
    /// </summary>
    public interface IExecuteCommand
    {
        /// <summary>
        /// 执行一个命令
        /// </summary>
        bool ExecuteCommand(int CommandID);
    }

}
