/*
 * Scrolls a row of ten link labels leftward across a panel by one pixel per ThreadLableScroll
 * call. As each label leaves the left edge, it takes the next Infomation from the
 * AutoHintManager's current task. Labels are chained end to end, and the first follows the last.
 * When the task runs out of items, the manager is asked for the next task. Hovering pauses the
 * scroll, and clicking marks an item visited and reports it to the task.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace SYRAVIO.VALBETOR.UI.AutoHintWindow
{
    public class ScrollShowInfo
    {
        /// <summary>
        /// Gap in pixels between one label's right edge and the next label's left edge.
        /// </summary>
        const int m_cnLinkLabelDis = 4;
        const int m_cnMoveDis = 1;//移动距离

        #region --私有变量--

        Panel m_PanelParent;
        LinkLabel[] m_LinkLabelShows;
        int m_cnLinkLabelCount = 10;
        /// <summary>
        /// Index of the label most recently loaded with an item, or -1 before any load; it tells
        /// the trailing label apart from stale ones once the task has no more items.
        /// </summary>
        int m_nLastLabeIndex = -1;
        //禁用文字移动
        bool m_Enabled;
        //需要重创建
        bool m_bNeedRestTask = true;
        AutoHintManager m_ISSInfo;

        #endregion

        #region --构造函数--

        //////////////////////////////////////////////////
        //功能		创建类
        //输入		PanelParent[Panel] 父panel        
        //         ISSInfo[AutoHintManager] 信息源实例        
        //////////////////////////////////////////////////
        internal ScrollShowInfo(Panel PanelParent, AutoHintManager ISSInfo)
        {
            this.m_PanelParent = PanelParent;
            m_PanelParent.BackColor = Color.Transparent;
            m_ISSInfo = ISSInfo;
            //创建界面上的LinkLabel数
            m_LinkLabelShows = new LinkLabel[m_cnLinkLabelCount];
            //初始化Infos
            int LeftPnt = m_PanelParent.Width;
            for (int i = 0; i < m_cnLinkLabelCount; i++)
            {
                m_LinkLabelShows[i] = new LinkLabel();
                //background color 为父控件颜色，但是环境覆盖无效
                m_LinkLabelShows[i].BackColor = Color.Transparent;
                m_LinkLabelShows[i].AutoSize = true;
                m_LinkLabelShows[i].Visible = true;
               m_LinkLabelShows[i].Left = -1;
                //MouseEnter 停止滚动
                m_LinkLabelShows[i].MouseEnter += new EventHandler(LinkLabelShows_MouseEnter);
                //MouseLeave
                m_LinkLabelShows[i].MouseLeave += new EventHandler(LinkLabelShows_MouseLeave);
                //LinkClick
                m_LinkLabelShows[i].LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabel_LinkClicked);
            }
            m_PanelParent.Controls.AddRange(m_LinkLabelShows);
            // Labels start visible, but scrolling stays off until Eanble is set true.
            m_Enabled = false;
        }

        #endregion



        #region --线程实例 ss

        ////////////////////////////////////////////////
        ////功能		线程调用函数【该方法被线程调用】
        ////////////////////////////////////////////////
        internal void ThreadLableScroll()
        {

            //开启Tick
            if(Eanble)
            {
                #region --滚动每个控件--
                for (int i = 0; i < m_cnLinkLabelCount; i++)
                {
                    m_LinkLabelShows[i].Left -= m_cnMoveDis;
                    // A label is reloaded when a reset is pending or when its right edge has
                    // passed x=0; for example, Left -51 with Width 50 gives -1, so the label is
                    // recycled.
                    if (m_bNeedRestTask || IsLabelOutRange(m_LinkLabelShows[i]))
                    {
                        //获取下一条信息,从串行的下一组信息提供
                        Infomation info = m_ISSInfo.NowInfoTask.NextInfoShow;
                        m_LinkLabelShows[i].Tag = info;
                        if (info != null)
                        {
                            m_LinkLabelShows[i].Text = info.Text;
                            m_LinkLabelShows[i].LinkVisited = info.IsVisited;
                            // Chains the label behind its neighbour: a previous label at Left 100
                            // with Width 50 puts this one at 100 + 50 + 4 = 154. Label 0 follows
                            // the last label instead, or starts at the panel's right edge on a
                            // reset.
                            if (i == 0)
                                //第一个框，站在最后一个的右侧
                                m_LinkLabelShows[i].Left = m_bNeedRestTask ? (m_PanelParent.Width) : (m_LinkLabelShows[m_cnLinkLabelCount - 1].Left + m_LinkLabelShows[m_cnLinkLabelCount - 1].Width + m_cnLinkLabelDis);
                            else// 站在前一个的右侧
                                m_LinkLabelShows[i].Left = m_LinkLabelShows[i - 1].Left + m_LinkLabelShows[i - 1].Width + m_cnLinkLabelDis;
                            m_nLastLabeIndex = i;
                        }
                        else//一切都需要随环境而变，当任务都没有，而这个label存在时
                        {
                            // When the last-loaded label finds no item, the task is exhausted, so
                            // the manager advances to its next task and the rest of this pass is
                            // skipped; other empty labels are just blanked.
                            if (m_nLastLabeIndex == i)//当前活动label
                            {
                                //使用相同的任务,加载下一个信息包
                                m_ISSInfo.GetNextInfoTask();
                                break;
                            }
                            else//清空不需要的label
                            {
                                m_LinkLabelShows[i].Text = "";
                            }
                        }
                    }
                    // The reset flag only lasts for the first label processed, so a Refesh forces
                    // a reload of label 0 alone, and the others refill as they scroll out.
                    m_bNeedRestTask = false;
                }
                #endregion
            }

        }

        #endregion


        #region --私有函数--

        private void LinkLabelShows_MouseEnter(object sender, EventArgs e)
        {
            // Sets the field directly rather than Eanble, so hovering stops motion without hiding
            // or moving the labels.
            m_Enabled = false;
        }

        private void LinkLabelShows_MouseLeave(object sender, EventArgs e)
        {
            m_Enabled = true;
        }

        private void LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (sender is LinkLabel)
            {
                LinkLabel objSend = (LinkLabel)sender;
                if (objSend.Tag is Infomation)
                {
                    // The flag is stored on the item so that it survives later reloads, which copy
                    // IsVisited back into LinkVisited.
                    objSend.LinkVisited = ((Infomation)objSend.Tag).IsVisited = true;
                    m_ISSInfo.NowInfoTask.LinkLabelClick((Infomation)objSend.Tag);
                }
            }
        }

        private bool IsLabelOutRange(LinkLabel lbl)
        {
            // True only once the whole label lies left of the panel's origin.
            return lbl.Left + lbl.Width < 0;
        }

        #endregion



        #region --属性--

        public bool Eanble
        {
            set
            {
                m_Enabled = value;
                // Disabling hides every label and parks it 5 pixels past the panel's right edge;
                // enabling only shows the labels again.
                foreach (LinkLabel item in m_LinkLabelShows)
                {
                    item.Visible = value;
                    if (!value)
                        item.Left = m_PanelParent.Width + 5;
                }
            }

            get
            {
                return m_Enabled;
            }
        }

        internal void Refesh()
        {
            // Takes effect on the next scroll tick, which places label 0 back at the panel's right
            // edge.
            m_bNeedRestTask = true;
        }
        #endregion

    }

}
