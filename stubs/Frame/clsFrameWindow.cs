// Stand-in for the host frame program (not here): one of its windows, holding a control docked
// (a tab page of the main window), floating or modal (a form of its own). A control that
// implements IPACTwareControl is unloaded when its window closes.
using System;
using System.Windows.Forms;
using PWID.Enumerations;
using PWID.Interfaces;

namespace Frame
{
    internal class clsFrameWindow : IPACTwareWindow
    {
        private readonly frmFrame m_Frame;
        private readonly Control m_Control;
        private readonly Control m_Container;
        private readonly PACTwareEnumWindowDisplayTyp m_DisplayTyp;
        private readonly string m_Id = "{" + Guid.NewGuid().ToString().ToUpper() + "}";

        public clsFrameWindow(frmFrame frame, Control control, PACTwareEnumWindowDisplayTyp displaytyp)
        {
            m_Frame = frame;
            m_Control = control;
            m_DisplayTyp = displaytyp;
            if (displaytyp == PACTwareEnumWindowDisplayTyp.Docked)
            {
                m_Container = new TabPage();
                m_Container.Tag = this;
            }
            else
            {
                Form form = new Form();
                form.ClientSize = control.Size;
                form.StartPosition = FormStartPosition.CenterParent;
                form.FormClosed += new FormClosedEventHandler(Form_FormClosed);
                m_Container = form;
            }
            control.Dock = DockStyle.Fill;
            m_Container.Controls.Add(control);
        }

        public string Id
        {
            get
            {
                return m_Id;
            }
        }

        /// <summary> Shows the window; a modal one returns once it is closed.</summary>
        public void Show(TabControl docktabs)
        {
            switch (m_DisplayTyp)
            {
                case PACTwareEnumWindowDisplayTyp.Docked:
                    docktabs.TabPages.Add((TabPage)m_Container);
                    docktabs.SelectedTab = (TabPage)m_Container;
                    break;
                case PACTwareEnumWindowDisplayTyp.Modal:
                    ((Form)m_Container).ShowDialog(m_Frame);
                    break;
                default:
                    ((Form)m_Container).Show(m_Frame);
                    break;
            }
        }

        /// <summary> Closes a docked window.</summary>
        public void CloseDocked()
        {
            m_Container.Parent.Controls.Remove(m_Container);
            Unload();
        }

        private void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            Unload();
        }

        private void Unload()
        {
            IPACTwareControl pwcontrol = m_Control as IPACTwareControl;
            if (pwcontrol != null)
            {
                pwcontrol.BeginUnload(new AsyncCallback(Control_Unloaded), pwcontrol);
            }
        }

        private void Control_Unloaded(IAsyncResult result)
        {
            ((IPACTwareControl)result.AsyncState).EndUnload(result);
            m_Container.Dispose();
        }

        IAsyncResult IPACTwareWindow.BeginSetCaption(string invokeid, string caption, AsyncCallback callback, object state)
        {
            m_Container.Text = caption;
            return clsFrameAsyncResult.Post(m_Frame, true, callback, state);
        }
    }
}
