/*
 * Keeps a rotating list of hint task nodes and shows one at a time in a FrmAutoShow popup that is
 * created on demand. The list and the server live in static fields of TaskNode, so the constructor
 * resets state shared by every manager. m_nPosShow is the index of the node on show, with -1
 * meaning none. GetNextInfoTask and NextInfoText advance it circularly, AddNewTask and RemoveTask
 * adjust it, and the popup closes when the list empties.
 */
using System;
using System.Collections;

namespace SYRAVIO.VALBETOR.UI.AutoHintWindow
{
    /// <summary>
    /// 任务管理类
    /// </summary>
    public class AutoHintManager
    {
        private FrmAutoShow m_frmShow;
        private int m_nPosShow;

        /// <summary>
        /// 构造函数
        /// </summary>
        public AutoHintManager(IAutoHintWindowServer server)
        {
            TaskNode.Server = server;
            TaskNode.TaskNodeList = new ArrayList();
            m_nPosShow = 0;
        }

        internal TaskNode NowInfoTask
        {
            get
            {
                // An index of -1 yields null. GetNextInfoTask reads this only after confirming the
                // list is not empty.
                return m_nPosShow > -1 ? TaskNode.TaskNodeList[m_nPosShow] as TaskNode : null;
            }
        }

        internal void GetNextInfoTask()
        {
            if (TaskNode.TaskNodeList.Count == 0)
            {
                if (m_frmShow != null) m_frmShow.Close();
                return;
            }

            // Advances circularly: with 3 nodes, index 2 advances to 0, and -1 also advances to 0.
            m_nPosShow++;
            if (m_nPosShow >= TaskNode.TaskNodeList.Count)
                m_nPosShow = 0;

            NowInfoTask.ResetPosition();
            // The form is built once and then reused. Its Closed handler clears the reference so
            // the next call builds a new one. Images are loaded only if the server's files exist.
            if (m_frmShow == null)
            {
                m_frmShow = new FrmAutoShow(this);
                if (System.IO.File.Exists(TaskNode.Server.HintPicCloseImageFile))
                    m_frmShow.picClose.Image = System.Drawing.Image.FromFile(TaskNode.Server.HintPicCloseImageFile);


                if (System.IO.File.Exists(TaskNode.Server.HintBackgroundImageFile))
                    m_frmShow.BackgroundImage = System.Drawing.Image.FromFile(TaskNode.Server.HintBackgroundImageFile);

                m_frmShow.Closed += new EventHandler(FrmAutoShow_Closed);
            }
            m_frmShow.RefreshShowInfo(NowInfoTask);
        }

        internal TaskNode NextInfoText
        {
            get
            {
                if (TaskNode.TaskNodeList.Count == 0) return null;

                // Uses the same circular advance as GetNextInfoTask but without touching the form,
                // so merely reading this property moves the shown position.
                m_nPosShow++;
                if (m_nPosShow == TaskNode.TaskNodeList.Count)
                    m_nPosShow = 0;

                TaskNode task = (TaskNode)TaskNode.TaskNodeList[m_nPosShow];
                task.ResetPosition();
                return task;
            }
        }

        private void FrmAutoShow_Closed(object sender, EventArgs e)
        {
            m_frmShow = null;
        }

        private int FindTask(object ObjTag)
        {
            for (int i = 0; i < TaskNode.TaskNodeList.Count; i++)
                if (((TaskNode)TaskNode.TaskNodeList[i]).ObjTag == ObjTag)
                    return i;
            return -1;
        }

        /// <summary>
        /// 增加一个任务节点
        /// </summary>
        /// <param name="ObjTag"> 任务节点Tag</param>
        /// <param name="Caption"> 任务节点标题</param>
        /// <param name="TimeString"> 任务节点的时间串</param>
        /// <param name="TaskType"> 任务类型</param>
        /// <param name="IDs"> 本任务节点包含的消息ID数组</param>
        /// <param name="Names"> 本任务节点包含的消息文本名字数组</param>
        /// <param name="Urls"> 本任务节点包含的消息管理对象查找Object的URL数组</param>
        public void AddNewTask(object ObjTag, string Caption, string TimeString, string TaskType,
            int[] IDs, String[] Names, String[] Urls)
        {
            // Tags are compared by reference, so adding the same object again replaces its node.
            // Names and Urls need at least IDs.Length entries.
            RemoveTask(ObjTag);

            Infomation[] infos = new Infomation[IDs.Length];
            for (int i = 0; i < IDs.Length; i++) infos[i] = new Infomation(IDs[i], Names[i], Urls[i]);

            TaskNode.SetTaskNode(ObjTag, Caption, TimeString, TaskType, infos);

            // Setting -1 means the next call advances to 0, so display restarts from the first
            // node in the list.
            m_nPosShow = -1;
            GetNextInfoTask();
        }

        /// <summary>
        /// 移除一个任务节点
        /// </summary>
        public void RemoveTask(object ObjTag)
        {
            lock (TaskNode.TaskNodeList)
            {
                for (int i = 0; i < TaskNode.TaskNodeList.Count; i++)
                    if (((TaskNode)TaskNode.TaskNodeList[i]).ObjTag == ObjTag)
                    {
                        TaskNode.TaskNodeList.RemoveAt(i);
                        // Removing the node on show steps back one and then advances, which shows
                        // the node that moved into slot i: with A,B,C showing B, removing B shows
                        // C. Removing the last node while it is shown wraps to 0, and emptying the
                        // list closes the popup. Removing an earlier node only shifts the index so
                        // the same node stays on show.
                        if (m_nPosShow == i)
                        {
                            m_nPosShow--;
                            GetNextInfoTask();

                        }
                        else if (m_nPosShow > i)
                            m_nPosShow--;

                        return;
                    }
            }
        }

        /// <summary>
        /// Only For System Exit
        /// </summary>
        public void Exit()
        {
            if (m_frmShow != null) m_frmShow.Close();
        }
    }
}
