// Stand-in for the topology-scan add-in that the host frame holds (not here): its window lists
// the project's nodes.
using System.Windows.Forms;
using PWBaseAddin.BaseClasses;
using PWBaseAddin.BaseControls;
using PWID.Enumerations;
using PWID.Interfaces;

namespace Frame
{
    public class clsTopologyScanAddin : clsPWBaseAddin
    {
        public const string CADDIN_ID = "{626AE439-775D-46E1-AC37-260AED5E0561}";

        public clsTopologyScanAddin() : base(CADDIN_ID)
        {
            SetPACTwareInformation("Topology scan", "Topology scan (stand-in)", null, "", null);
        }

        protected override string GetUserInterfaceControlName(PACTwareEnumUserinterfaceType typ, string typinfo,
            ref PACTwareEnumWindowDisplayTyp windowdisplaytyp)
        {
            string ret = base.GetUserInterfaceControlName(typ, typinfo);

            if (typ == PACTwareEnumUserinterfaceType.Unknown)
            {
                ret = typeof(ctrlTopologyScan).ToString();
            }

            return ret;
        }
    }

    public class ctrlTopologyScan : ctrlPWBaseAddinControl
    {
        private readonly ListBox lstNodes = new ListBox();

        public ctrlTopologyScan()
        {
            lstNodes.Dock = DockStyle.Fill;
            Controls.Add(lstNodes);
            Size = new System.Drawing.Size(360, 200);
        }

        protected override bool OnControlInitialise()
        {
            AddNodes(SourceObject.GetProjectNodeCollection(), "");
            Caption = "Topology scan";
            return true;
        }

        private void AddNodes(IPACTwareProjectNodeCollection nodes, string indent)
        {
            for (int i = 1; i <= nodes.Count; i++)
            {
                lstNodes.Items.Add(indent + nodes.Item(i).ToString());
                AddNodes(nodes.Item(i).Childs, indent + "    ");
            }
        }
    }
}
