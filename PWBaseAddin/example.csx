// Example of the base library, for Mono's csharp shell (see the README): the stand-in frame with
// the starter add-in loaded, and the library's actions run one after the other through that add-in.
using System.Windows.Forms;
using Frame;
using PWBaseAddin.ActionClasses;
using PWBaseAddin.BaseClasses;
using PWID.Interfaces;

frmFrame frame = new frmFrame("stubs/Frame/bin/catalogue.txt");
frame.LoadAddins("MT_IOA_Starter/bin/MT_IOA_Starter.dll");
clsPWBaseAddin addin = (clsPWBaseAddin)frame.AddinCollection[frame.AddinCollection.Count - 1];

Action<clsBaseAction> Run = delegate(clsBaseAction action)
{
    action.StartAction();
    while (action.State < enumActionState.DONESUCCESS)
    {
        Application.DoEvents();
        System.Threading.Thread.Sleep(10);
    }
    Console.WriteLine(action.GetType().Name + ": " + action.State + (action.ErrorText != "" ? " (" + action.ErrorText + ")" : ""));
};

Run(new clsActionNewProject(addin));
clsActionAddDevice add = new clsActionAddDevice(addin, null, addin.GetDeviceCatalogueCollection().Item(1));
Run(add);
Run(new clsActionUploadNode(addin, add.NewDevice));
Run(new clsActionConnectNode(addin, add.NewDevice));
clsActionScanSubDevices scan = new clsActionScanSubDevices(addin, add.NewDevice);
Run(scan);
Console.WriteLine("NewDeviceName: " + scan.NewDeviceName);
Run(new clsActionUploadNode(addin, add.NewDevice));
