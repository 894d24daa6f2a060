// Stand-in for the host frame program (not here): its main window, which is also its UI kernel,
// GUI-thread invoker, kernel and action interface. It loads the add-ins, shows their menus, the
// project's nodes and the windows that the add-ins ask for.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using PWID.Enumerations;
using PWID.Interfaces;

namespace Frame
{
    public class frmFrame : Form, IPACTwareUIKernel, IPACTwareGUIThreadInvoker, IPACTwareKernel, IPACTwareAction
    {
        private readonly clsFrameCatalogue m_Catalogue;
        private readonly clsFrameProject m_Project;
        private readonly List<IPACTwareAddinKernel> m_Addins = new List<IPACTwareAddinKernel>();

        private MenuStrip mnuMain;
        private ToolStripMenuItem mnuCatalogue;
        private ToolStripMenuItem mnuProgram;
        private ToolStripMenuItem mnuInfo;
        private ToolStripMenuItem mnuWindow;
        private TreeView tvProject;
        private TabControl tabDocked;

        /// <param name="cataloguefile"> The device catalogue's text file.</param>
        public frmFrame(string cataloguefile)
        {
            InitializeComponent();
            m_Catalogue = new clsFrameCatalogue(cataloguefile);
            m_Project = new clsFrameProject(this, m_Catalogue);
            m_Project.Changed += new EventHandler(Project_Changed);
            AddAddin(new clsTopologyScanAddin());
            CreateHandle();
        }

        /// <summary> Creates each add-in class of the assembly and hands it the UI kernel.</summary>
        public void LoadAddins(string file)
        {
            foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
            {
                if (!type.IsAbstract && typeof(IPACTwareAddinKernel).IsAssignableFrom(type))
                {
                    AddAddin((IPACTwareAddinKernel)Activator.CreateInstance(type));
                }
            }
        }

        private void AddAddin(IPACTwareAddinKernel addin)
        {
            addin.UIKernel = this;
            m_Addins.Add(addin);
        }

        /// <summary> Asks each add-in for its device catalogue and program menus; adds its Info entry.</summary>
        public void BuildMenus()
        {
            foreach (IPACTwareAddinKernel addin in m_Addins)
            {
                AddMenuItems(mnuCatalogue, addin, addin.GetMenu(PACTwareEnumMenuTyp.DeviceCatalogue, null));
                AddMenuItems(mnuProgram, addin, addin.GetMenu(PACTwareEnumMenuTyp.Program, null));
                ToolStripMenuItem info = new ToolStripMenuItem(((IPACTwareInfomation)addin).Name, null, new EventHandler(Info_Click));
                info.Tag = addin;
                mnuInfo.DropDownItems.Add(info);
            }
        }

        private void AddMenuItems(ToolStripMenuItem parent, IPACTwareAddinKernel addin, IPACTwareMenu menu)
        {
            for (int i = 1; i <= menu.Count; i++)
            {
                IPACTwareMenuItem item = menu.Item(i);
                ToolStripMenuItem entry = new ToolStripMenuItem(item.Caption, null, new EventHandler(MenuItem_Click));
                entry.Checked = item.Checked;
                entry.Enabled = item.Enabled;
                entry.Tag = new object[] { addin, item };
                parent.DropDownItems.Add(entry);
            }
        }

        private void MenuItem_Click(object sender, EventArgs e)
        {
            object[] tag = (object[])((ToolStripMenuItem)sender).Tag;
            IPACTwareMenuItem item = (IPACTwareMenuItem)tag[1];
            OpenAddinWindow((IPACTwareAddinKernel)tag[0], item.UiTyp, item.UiTypInfo, PACTwareEnumWindowDisplayTyp.Floating);
        }

        private void Info_Click(object sender, EventArgs e)
        {
            OpenAddinWindow((IPACTwareAddinKernel)((ToolStripMenuItem)sender).Tag, PACTwareEnumUserinterfaceType.About, "",
                PACTwareEnumWindowDisplayTyp.Modal);
        }

        private void CloseWindow_Click(object sender, EventArgs e)
        {
            if (tabDocked.SelectedTab != null)
            {
                ((clsFrameWindow)tabDocked.SelectedTab.Tag).CloseDocked();
            }
        }

        /// <summary> Opens the window that the add-in names for the type and type info, as the add-in
        /// asks (docked, floating or modal); the window's id, "" when the add-in names none.</summary>
        public string OpenAddinWindow(IPACTwareAddinKernel addin, PACTwareEnumUserinterfaceType typ, string typinfo,
            PACTwareEnumWindowDisplayTyp displaytyp)
        {
            string ret = "";
            string name = addin.GetUserInterfaceControlName(typ, typinfo, ref displaytyp);

            if (name != "")
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type type = assembly.GetType(name);
                    if (type != null)
                    {
                        ret = ShowControl((Control)Activator.CreateInstance(type), addin, typ, typinfo, displaytyp);
                        break;
                    }
                }
            }

            return ret;
        }

        private string ShowControl(Control control, IPACTwareDescriptor source, PACTwareEnumUserinterfaceType typ,
            string typinfo, PACTwareEnumWindowDisplayTyp displaytyp)
        {
            IPACTwareControl pwcontrol = control as IPACTwareControl;
            if (pwcontrol != null)
            {
                control.Size = pwcontrol.StandardSize;
            }

            clsFrameWindow window = new clsFrameWindow(this, control, displaytyp);
            if (pwcontrol != null)
            {
                pwcontrol.BeginInitialise(window, source, typ, typinfo, new AsyncCallback(Control_Initialised), pwcontrol);
            }
            window.Show(tabDocked);

            return window.Id;
        }

        private void Control_Initialised(IAsyncResult result)
        {
            IPACTwareControl pwcontrol = (IPACTwareControl)result.AsyncState;
            try
            {
                if (pwcontrol.EndInitialise(result))
                {
                    pwcontrol.BeginSetLanguage(CultureInfo.CurrentUICulture.LCID, new AsyncCallback(Control_LanguageSet), pwcontrol);
                }
            }
            catch (Exception ex)
            {
                MessageBox(ex.Message, "Initialise", PACTwareEnumMessageTypes.Info);
            }
        }

        private void Control_LanguageSet(IAsyncResult result)
        {
            ((IPACTwareControl)result.AsyncState).EndSetLanguage(result);
        }

        private void Project_Changed(object sender, EventArgs e)
        {
            tvProject.Nodes.Clear();
            AddTreeNodes(tvProject.Nodes, m_Project.Nodes);
            tvProject.ExpandAll();
        }

        private void AddTreeNodes(TreeNodeCollection treenodes, clsFrameNodeCollection nodes)
        {
            foreach (clsFrameNode node in nodes)
            {
                AddTreeNodes(treenodes.Add(node.ToString()).Nodes, node.Nodes);
            }
        }

        #region IPACTwareUIKernel

        public IPACTwareKernel PACTwareKernel
        {
            get
            {
                return this;
            }
        }

        public IPACTwareGUIThreadInvoker GUIThreadInvoker
        {
            get
            {
                return this;
            }
        }

        public IPACTwareAction Action
        {
            get
            {
                return this;
            }
        }

        public ReadOnlyCollection<IPACTwareAddinKernel> AddinCollection
        {
            get
            {
                return m_Addins.AsReadOnly();
            }
        }

        public IAsyncResult BeginShowWindow(string invokeid, IPACTwareAddinKernel addin,
            PACTwareEnumUserinterfaceType typ, string typinfo, AsyncCallback callback, object state)
        {
            return clsFrameAsyncResult.Post(this, OpenAddinWindow(addin, typ, typinfo, PACTwareEnumWindowDisplayTyp.Floating),
                callback, state, "ShowWindow");
        }

        public string EndShowWindow(IAsyncResult result)
        {
            return (string)clsFrameAsyncResult.End(result, "ShowWindow");
        }

        /// <summary> The modal window opens once the GUI thread gets to it; the request completes
        /// when it is closed.</summary>
        public IAsyncResult BeginShowModalWindow(string invokeid, IPACTwareAddinKernel addin,
            PACTwareEnumUserinterfaceType typ, string typinfo, AsyncCallback onrequestwindow,
            AsyncCallback callback, object state)
        {
            clsFrameAsyncResult result = new clsFrameAsyncResult(callback, state);
            BeginInvoke(new Action<clsFrameAsyncResult, IPACTwareAddinKernel, PACTwareEnumUserinterfaceType, string>(ShowModalWindow),
                result, addin, typ, typinfo);
            return result;
        }

        private void ShowModalWindow(clsFrameAsyncResult result, IPACTwareAddinKernel addin,
            PACTwareEnumUserinterfaceType typ, string typinfo)
        {
            result.Complete(OpenAddinWindow(addin, typ, typinfo, PACTwareEnumWindowDisplayTyp.Modal));
        }

        public string EndShowModalWindow(IAsyncResult result)
        {
            return (string)clsFrameAsyncResult.End(result);
        }

        public void MessageBox(string text, string caption, PACTwareEnumMessageTypes typ)
        {
            System.Windows.Forms.MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        #region IPACTwareKernel

        public IPACTwareProject Project
        {
            get
            {
                return m_Project;
            }
        }

        public IPACTwareCatalogueNodeCollection DeviceCatalogue
        {
            get
            {
                return m_Catalogue;
            }
        }

        #endregion

        #region IPACTwareAction

        public IAsyncResult BeginNewProject(string invokeid, string projectname, PACTwareEnumSaveMode savemode,
            AsyncCallback callback, object state)
        {
            m_Project.Clear();
            return clsFrameAsyncResult.Post(this, true, callback, state);
        }

        public bool EndNewProject(IAsyncResult result)
        {
            return (bool)clsFrameAsyncResult.End(result);
        }

        public IAsyncResult BeginOpenProject(string invokeid, string projectname, PACTwareEnumSaveMode savemode,
            AsyncCallback callback, object state)
        {
            return clsFrameAsyncResult.Post(this, m_Project.Open(projectname), callback, state);
        }

        public bool EndOpenProject(IAsyncResult result)
        {
            return (bool)clsFrameAsyncResult.End(result);
        }

        /// <summary> Opens a window for the node: docked in the display area, else floating.</summary>
        public IAsyncResult BeginDoProjectNodeAction(string invokeid, IPACTwareProjectNode node,
            PACTwareEnumUserinterfaceType typ, string typinfo, bool displayarea, AsyncCallback callback, object state)
        {
            Label view = new Label();
            view.Text = node.ToString();
            view.Size = new System.Drawing.Size(300, 100);
            string windowid = ShowControl(view, null, typ, typinfo,
                displayarea ? PACTwareEnumWindowDisplayTyp.Docked : PACTwareEnumWindowDisplayTyp.Floating);
            return clsFrameAsyncResult.Post(this, windowid, callback, state, "DoProjectNodeAction");
        }

        public string EndDoProjectNodeAction(IAsyncResult result)
        {
            return (string)clsFrameAsyncResult.End(result, "DoProjectNodeAction");
        }

        #endregion

        private void InitializeComponent()
        {
            this.mnuMain = new MenuStrip();
            this.mnuCatalogue = new ToolStripMenuItem("Device catalogue");
            this.mnuProgram = new ToolStripMenuItem("Program");
            this.mnuInfo = new ToolStripMenuItem("Info");
            this.mnuWindow = new ToolStripMenuItem("Window");
            this.tvProject = new TreeView();
            this.tabDocked = new TabControl();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuWindow.DropDownItems.Add("Close docked window", null, new EventHandler(CloseWindow_Click));
            this.mnuMain.Items.AddRange(new ToolStripItem[] { this.mnuCatalogue, this.mnuProgram, this.mnuInfo, this.mnuWindow });
            // 
            // tvProject
            // 
            this.tvProject.Dock = DockStyle.Left;
            this.tvProject.Width = 260;
            // 
            // tabDocked
            // 
            this.tabDocked.Dock = DockStyle.Fill;
            // 
            // frmFrame
            // 
            this.ClientSize = new System.Drawing.Size(760, 420);
            this.Controls.Add(this.tabDocked);
            this.Controls.Add(this.tvProject);
            this.Controls.Add(this.mnuMain);
            this.MainMenuStrip = this.mnuMain;
            this.Text = "Frame (stand-in)";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
