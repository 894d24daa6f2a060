// Stand-in for the host frame program (not here): the device catalogue, read from a plain text
// file, and the project's nodes.
using System;
using System.Collections.Generic;
using System.IO;
using PWID.Enumerations;
using PWID.Interfaces;

namespace Frame
{
    internal class clsFrameCatalogueNode : IPACTwareCatalogueNode
    {
        private readonly string m_Id = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
        private readonly string m_Name;
        private readonly string m_ScanDeviceName;

        public clsFrameCatalogueNode(string name, string scandevicename)
        {
            m_Name = name;
            m_ScanDeviceName = scandevicename;
        }

        public string Id
        {
            get
            {
                return m_Id;
            }
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        /// <summary> The device that a scan finds below a node of this entry, "" for none.</summary>
        public string ScanDeviceName
        {
            get
            {
                return m_ScanDeviceName;
            }
        }
    }

    /// <summary> Lines "name" or "name|scan device name"; blank lines and lines with # are skipped.</summary>
    internal class clsFrameCatalogue : List<clsFrameCatalogueNode>, IPACTwareCatalogueNodeCollection
    {
        public clsFrameCatalogue(string file)
        {
            foreach (string line in File.ReadAllLines(file))
            {
                if ((line.Trim() != "") && !line.StartsWith("#"))
                {
                    string[] parts = line.Split('|');
                    Add(new clsFrameCatalogueNode(parts[0].Trim(), (parts.Length > 1) ? parts[1].Trim() : ""));
                }
            }
        }

        IPACTwareCatalogueNode IPACTwareCatalogueNodeCollection.Item(int index)
        {
            return this[index - 1];
        }

        public clsFrameCatalogueNode Find(string id, string name)
        {
            return Find(delegate(clsFrameCatalogueNode node) { return (node.Id == id) || (node.Name == name); });
        }
    }

    internal class clsFrameNode : IPACTwareProjectNode
    {
        private readonly string m_Id = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
        private readonly clsFrameCatalogueNode m_CatalogueNode;
        private readonly clsFrameNodeCollection m_Childs = new clsFrameNodeCollection();

        public clsFrameNode(clsFrameCatalogueNode cataloguenode)
        {
            m_CatalogueNode = cataloguenode;
            OnlineState = PACTwareEnumNodeOnlineState.Offline;
        }

        public string Id
        {
            get
            {
                return m_Id;
            }
        }

        public PACTwareEnumNodeOnlineState OnlineState { get; set; }

        public clsFrameNodeCollection Nodes
        {
            get
            {
                return m_Childs;
            }
        }

        IPACTwareProjectNodeCollection IPACTwareProjectNode.Childs
        {
            get
            {
                return m_Childs;
            }
        }

        public clsFrameCatalogueNode CatalogueNode
        {
            get
            {
                return m_CatalogueNode;
            }
        }

        IPACTwareCatalogueNode IPACTwareProjectNode.CatalogueObject
        {
            get
            {
                return m_CatalogueNode;
            }
        }

        public override string ToString()
        {
            return m_CatalogueNode.Name + " (" + OnlineState.ToString() + ")";
        }
    }

    internal class clsFrameNodeCollection : List<clsFrameNode>, IPACTwareProjectNodeCollection
    {
        IPACTwareProjectNode IPACTwareProjectNodeCollection.Item(int index)
        {
            return this[index - 1];
        }

        /// <summary> The node with the id in this collection or below it, null when none.</summary>
        public clsFrameNode FindNode(string id)
        {
            clsFrameNode ret = null;

            foreach (clsFrameNode node in this)
            {
                ret = (node.Id == id) ? node : node.Nodes.FindNode(id);
                if (ret != null)
                {
                    break;
                }
            }

            return ret;
        }
    }
}
