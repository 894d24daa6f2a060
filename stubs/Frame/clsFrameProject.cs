// Stand-in for the host frame program (not here): its project of device nodes. The requests
// do their work at once and complete later on the GUI thread.
using System;
using System.IO;
using PWID.Enumerations;
using PWID.Interfaces;

namespace Frame
{
    internal class clsFrameProject : IPACTwareProject
    {
        private readonly IPACTwareGUIThreadInvoker m_Invoker;
        private readonly clsFrameCatalogue m_Catalogue;
        private readonly clsFrameNodeCollection m_Nodes = new clsFrameNodeCollection();

        /// <summary> Raised when a node is added or removed or its online state changes.</summary>
        public event EventHandler Changed;

        public clsFrameProject(IPACTwareGUIThreadInvoker invoker, clsFrameCatalogue catalogue)
        {
            m_Invoker = invoker;
            m_Catalogue = catalogue;
        }

        public clsFrameNodeCollection Nodes
        {
            get
            {
                return m_Nodes;
            }
        }

        public IPACTwareProjectNodeCollection Childs
        {
            get
            {
                return m_Nodes;
            }
        }

        public void Clear()
        {
            m_Nodes.Clear();
            OnChanged();
        }

        /// <summary> A project file holds one catalogue name a line, a top-level node each; false
        /// when the file is missing or names an entry that the catalogue lacks.</summary>
        public bool Open(string file)
        {
            bool retok = File.Exists(file);

            if (retok)
            {
                m_Nodes.Clear();
                foreach (string line in File.ReadAllLines(file))
                {
                    clsFrameCatalogueNode cataloguenode = m_Catalogue.Find(null, line.Trim());
                    if (cataloguenode != null)
                    {
                        m_Nodes.Add(new clsFrameNode(cataloguenode));
                    }
                    else if (line.Trim() != "")
                    {
                        retok = false;
                    }
                }
                OnChanged();
            }

            return retok;
        }

        public IPACTwareProjectNode GetProjectNode(string id)
        {
            return m_Nodes.FindNode(id);
        }

        public IAsyncResult BeginAddProjectNodeFromCatalogue(string invokeid, string parentid, string catalogueid,
            bool triggersetdeviceaddress, AsyncCallback callback, object state)
        {
            string newid = "";
            clsFrameCatalogueNode cataloguenode = m_Catalogue.Find(catalogueid, null);
            clsFrameNode parent = m_Nodes.FindNode(parentid);

            if ((cataloguenode != null) && ((parentid == "") || (parent != null)))
            {
                clsFrameNode node = new clsFrameNode(cataloguenode);
                ((parent != null) ? parent.Nodes : m_Nodes).Add(node);
                newid = node.Id;
                OnChanged();
            }

            return clsFrameAsyncResult.Post(m_Invoker, newid, callback, state);
        }

        public string EndAddProjectNodeFromCatalogue(IAsyncResult result)
        {
            return (string)clsFrameAsyncResult.End(result);
        }

        public IAsyncResult BeginConnectNode(string invokeid, string nodeid, bool withchilds, bool verbose,
            AsyncCallback callback, object state)
        {
            clsFrameNode node = m_Nodes.FindNode(nodeid);

            if (node != null)
            {
                node.OnlineState = PACTwareEnumNodeOnlineState.Online;
                OnChanged();
            }

            return clsFrameAsyncResult.Post(m_Invoker, node != null, callback, state);
        }

        public bool EndConnectNode(IAsyncResult result)
        {
            return (bool)clsFrameAsyncResult.End(result);
        }

        /// <summary> Succeeds for an online node.</summary>
        public IAsyncResult BeginUploadNode(string invokeid, string nodeid, bool withchilds, bool verbose,
            AsyncCallback callback, object state)
        {
            clsFrameNode node = m_Nodes.FindNode(nodeid);

            return clsFrameAsyncResult.Post(m_Invoker,
                (node != null) && (node.OnlineState == PACTwareEnumNodeOnlineState.Online), callback, state);
        }

        public bool EndUploadNode(IAsyncResult result)
        {
            return (bool)clsFrameAsyncResult.End(result);
        }

        /// <summary> Finds the device that the catalogue assigns to the online node's entry.</summary>
        public IAsyncResult BeginScanSubDevices(string invokeid, string nodeid, AsyncCallback callback, object state)
        {
            string devicename = "";
            clsFrameNode node = m_Nodes.FindNode(nodeid);

            if ((node != null) && (node.OnlineState == PACTwareEnumNodeOnlineState.Online))
            {
                devicename = node.CatalogueNode.ScanDeviceName;
            }

            return clsFrameAsyncResult.Post(m_Invoker, devicename, callback, state);
        }

        public string EndScanSubDevices(IAsyncResult result)
        {
            return (string)clsFrameAsyncResult.End(result);
        }

        private void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }
}
