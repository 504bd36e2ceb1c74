using System;
using System.Collections;

namespace SYRAVIO.VALBETOR.UI.AutoHintWindow
{
    /// <summary>
    /// One task of the pop-up hint window: its caption, time, type and items, handed out one
    /// after another to the scrolling labels.
    /// </summary>
    internal class TaskNode
    {
        /// <summary>
        /// Set by AutoHintManager's constructor.
        /// </summary>
        public static IAutoHintWindowServer Server;
        public static ArrayList TaskNodeList;

        private object m_ObjTag;
        private string m_Caption;
        private string m_TimeString;
        private string m_TaskType;
        private Infomation[] m_Infos;
        private int m_nPosInfo = 0;

        public TaskNode(object ObjTag, string Caption, string TimeString, string TaskType, Infomation[] Infos)
        {
            m_ObjTag = ObjTag;
            m_Caption = Caption;
            m_TimeString = TimeString;
            m_TaskType = TaskType;
            m_Infos = Infos;
        }

        /// <summary>
        /// Adds a node for the given task to TaskNodeList.
        /// </summary>
        public static void SetTaskNode(object ObjTag, string Caption, string TimeString, string TaskType, Infomation[] Infos)
        {
            lock (TaskNodeList)
            {
                TaskNodeList.Add(new TaskNode(ObjTag, Caption, TimeString, TaskType, Infos));
            }
        }

        public object ObjTag
        {
            get { return m_ObjTag; }
        }

        public string Caption
        {
            get { return m_Caption; }
        }

        public string TimeString
        {
            get { return m_TimeString; }
        }

        public string TaskType
        {
            get { return m_TaskType; }
        }

        /// <summary>
        /// The next NextInfoShow starts again at the first item.
        /// </summary>
        public void ResetPosition()
        {
            m_nPosInfo = 0;
        }

        /// <summary>
        /// The next item of this task, or null once all were handed out.
        /// </summary>
        public Infomation NextInfoShow
        {
            get
            {
                if (m_nPosInfo >= m_Infos.Length)
                    return null;
                return m_Infos[m_nPosInfo++];
            }
        }

        /// <summary>
        /// Tells the server which item of this task was clicked.
        /// </summary>
        public void LinkLabelClick(Infomation Info)
        {
            Server.SetDataTag(m_ObjTag, Info.ID, Info.Url);
        }
    }
}
