using System.Xml;

namespace SYRAVIO.DalvoLin.Base
{
    /// <summary>
    /// 类具有从XML装载属性的功能
    /// </summary>
    public interface ILoadFromXml
    {
        /// <summary>
        /// 从一个节点中装载类属性
        /// </summary>
        void LoadFromXml(XmlNode Node);
    }

}
