// Stand-in for the host frame's interface assembly PWID (the frame is not here):
// the interfaces through which the frame and its add-ins meet, each with only the members
// that the add-ins call, and those that the frame calls on an add-in and on a control.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using PWID.Enumerations;

namespace PWID.Interfaces
{
    public interface IPACTwareDescriptor
    {
        string Id { get; }
        PACTwareEnumObjectTyp ObjectTyp { get; }
        string Version { get; }
    }

    public interface IPACTwareInfomation
    {
        string Company { get; }
        Icon CompanyIcon { get; }
        string Description { get; }
        Icon Icon { get; }
        string Name { get; }
    }

    /// <summary> Runs a delegate later on the frame's GUI thread.</summary>
    public interface IPACTwareGUIThreadInvoker
    {
        IAsyncResult BeginInvoke(Delegate method, params object[] args);
    }

    /// <summary> An add-in as the frame holds it: the frame hands it the UI kernel, asks it for
    /// its menus and for the control name of a window.</summary>
    public interface IPACTwareAddinKernel : IPACTwareDescriptor
    {
        IPACTwareUIKernel UIKernel { get; set; }
        IPACTwareMenu GetMenu(PACTwareEnumMenuTyp typ, IPACTwareProjectNode node);
        string GetUserInterfaceControlName(PACTwareEnumUserinterfaceType typ, string typinfo,
            ref PACTwareEnumWindowDisplayTyp windowdisplaytyp);
    }

    /// <summary> The frame's user interface; the same object is the GUI-thread invoker.</summary>
    public interface IPACTwareUIKernel
    {
        IPACTwareKernel PACTwareKernel { get; }
        IPACTwareGUIThreadInvoker GUIThreadInvoker { get; }
        IPACTwareAction Action { get; }
        ReadOnlyCollection<IPACTwareAddinKernel> AddinCollection { get; }
        IAsyncResult BeginShowWindow(string invokeid, IPACTwareAddinKernel addin,
            PACTwareEnumUserinterfaceType typ, string typinfo, AsyncCallback callback, object state);
        string EndShowWindow(IAsyncResult result);
        IAsyncResult BeginShowModalWindow(string invokeid, IPACTwareAddinKernel addin,
            PACTwareEnumUserinterfaceType typ, string typinfo, AsyncCallback onrequestwindow,
            AsyncCallback callback, object state);
        string EndShowModalWindow(IAsyncResult result);
        void MessageBox(string text, string caption, PACTwareEnumMessageTypes typ);
    }

    /// <summary> The frame's kernel; the same object is its IPACTwareAction.</summary>
    public interface IPACTwareKernel
    {
        IPACTwareProject Project { get; }
        IPACTwareCatalogueNodeCollection DeviceCatalogue { get; }
    }

    public interface IPACTwareAction
    {
        IAsyncResult BeginNewProject(string invokeid, string projectname, PACTwareEnumSaveMode savemode,
            AsyncCallback callback, object state);
        bool EndNewProject(IAsyncResult result);
        IAsyncResult BeginOpenProject(string invokeid, string projectname, PACTwareEnumSaveMode savemode,
            AsyncCallback callback, object state);
        bool EndOpenProject(IAsyncResult result);
        /// <summary> Opens a node's window; EndDoProjectNodeAction gives its window id.</summary>
        IAsyncResult BeginDoProjectNodeAction(string invokeid, IPACTwareProjectNode node,
            PACTwareEnumUserinterfaceType typ, string typinfo, bool displayarea,
            AsyncCallback callback, object state);
        string EndDoProjectNodeAction(IAsyncResult result);
    }

    public interface IPACTwareProject
    {
        IPACTwareProjectNodeCollection Childs { get; }
        IPACTwareProjectNode GetProjectNode(string id);
        IAsyncResult BeginAddProjectNodeFromCatalogue(string invokeid, string parentid, string catalogueid,
            bool triggersetdeviceaddress, AsyncCallback callback, object state);
        string EndAddProjectNodeFromCatalogue(IAsyncResult result);
        IAsyncResult BeginConnectNode(string invokeid, string nodeid, bool withchilds, bool verbose,
            AsyncCallback callback, object state);
        bool EndConnectNode(IAsyncResult result);
        IAsyncResult BeginUploadNode(string invokeid, string nodeid, bool withchilds, bool verbose,
            AsyncCallback callback, object state);
        bool EndUploadNode(IAsyncResult result);
        IAsyncResult BeginScanSubDevices(string invokeid, string nodeid, AsyncCallback callback, object state);
        /// <summary> Name of the device found below the node, "" when none.</summary>
        string EndScanSubDevices(IAsyncResult result);
    }

    public interface IPACTwareProjectNode
    {
        string Id { get; }
        PACTwareEnumNodeOnlineState OnlineState { get; }
        IPACTwareProjectNodeCollection Childs { get; }
        IPACTwareCatalogueNode CatalogueObject { get; }
    }

    /// <summary> 1-based.</summary>
    public interface IPACTwareProjectNodeCollection
    {
        int Count { get; }
        IPACTwareProjectNode Item(int index);
    }

    public interface IPACTwareCatalogueNode
    {
        string Id { get; }
        string Name { get; }
    }

    /// <summary> 1-based.</summary>
    public interface IPACTwareCatalogueNodeCollection
    {
        int Count { get; }
        IPACTwareCatalogueNode Item(int index);
    }

    public interface IPACTwareMenu
    {
        long Count { get; }
        /// <summary> By id (a string) or by 1-based position.</summary>
        IPACTwareMenuItem Item(object key);
    }

    public interface IPACTwareMenuItem
    {
        string Caption { get; }
        bool Checked { get; }
        bool Enabled { get; }
        IPACTwareMenuItem Parent { get; }
        PACTwareEnumUserinterfaceType UiTyp { get; }
        string UiTypInfo { get; }
    }

    public interface IPACTwareWindow
    {
        IAsyncResult BeginSetCaption(string invokeid, string caption, AsyncCallback callback, object state);
    }

    /// <summary> A control that the frame shows in one of its windows.</summary>
    public interface IPACTwareControl
    {
        IAsyncResult BeginInitialise(IPACTwareWindow wnd, IPACTwareDescriptor srcobj,
            PACTwareEnumUserinterfaceType typ, string typinfo, AsyncCallback callback, object state);
        bool EndInitialise(IAsyncResult asyncResult);
        IAsyncResult BeginSetLanguage(int languageid, AsyncCallback callback, object state);
        bool EndSetLanguage(IAsyncResult asyncResult);
        IAsyncResult BeginUnload(AsyncCallback callback, object state);
        bool EndUnload(IAsyncResult asyncResult);
        Size StandardSize { get; }
    }
}
