using System;
using System.IO;
using System.Windows.Forms;
using Frame;
using PWBaseAddin.ActionClasses;
using PWBaseAddin.BaseClasses;
using PWBaseAddin.Controls;
using PWBaseAddin.HelperClasses;
using PWID.Enumerations;
using PWID.Interfaces;
using MT_IOA_Starter;
using Xunit;

namespace Tests
{
    /// <summary> The base library's jobs, driven by the starter add-in inside the stand-in frame.</summary>
    public class LibraryTests
    {
        /// <summary>
        /// Searches the catalogue by exact name over positions 1 to Count, because the collection
        /// is 1-based, and gives null when no entry matches.
        /// </summary>
        private static IPACTwareCatalogueNode Catalogue(clsTestFrame t, string name)
        {
            IPACTwareCatalogueNodeCollection catalogue = t.Addin.GetDeviceCatalogueCollection();
            for (int i = 1; i <= catalogue.Count; i++)
            {
                if (catalogue.Item(i).Name == name)
                {
                    return catalogue.Item(i);
                }
            }
            return null;
        }

        /// <summary>
        /// A null parent adds the device at the top of the project. An unknown name gives a null
        /// catalogue node, which the action refuses, so the success assert fails here instead of in
        /// the test.
        /// </summary>
        private static IPACTwareProjectNode AddDevice(clsTestFrame t, IPACTwareProjectNode parent, string name)
        {
            clsActionAddDevice action = new clsActionAddDevice(t.Addin, parent, Catalogue(t, name));
            Assert.Equal(enumActionState.DONESUCCESS, clsTestFrame.Run(action));
            return action.NewDevice;
        }

        /// <summary>
        /// Both the error state and the exact text must match, so a changed message in the library
        /// breaks these tests.
        /// </summary>
        private static void AssertError(string errortext, clsBaseAction action)
        {
            Assert.Equal(enumActionState.DONEERROR, clsTestFrame.Run(action));
            Assert.Equal(errortext, action.ErrorText);
        }

        [Fact]
        public void NewProject_EmptiesTheProject()
        {
            using (clsTestFrame t = new clsTestFrame())
            {
                AddDevice(t, null, "Brarivik USB Interface");
                Assert.Equal(enumActionState.DONESUCCESS, clsTestFrame.Run(new clsActionNewProject(t.Addin)));
                Assert.Equal(0, t.Addin.GetProjectNodeCollection().Count);
            }
        }

        [Fact]
        public void LoadProject_OpensTheFile_AMissingFileIsRefused()
        {
            string file = Path.GetTempFileName();
            // Each line names a catalogue device, and the nodes are expected in line order as
            // top-level nodes.
            File.WriteAllLines(file, new string[] { "Brarivik USB Interface", "Brarivik I/O Station" });
            using (clsTestFrame t = new clsTestFrame())
            {
                Assert.Equal(enumActionState.DONESUCCESS, clsTestFrame.Run(new clsActionLoadProject(t.Addin, file)));
                IPACTwareProjectNodeCollection nodes = t.Addin.GetProjectNodeCollection();
                Assert.Equal(2, nodes.Count);
                // Position 2 of the 1-based collection holds the second line's device.
                Assert.Equal("Brarivik I/O Station", nodes.Item(2).CatalogueObject.Name);

                // Opening a file that does not exist is refused, so the nodes loaded just before
                // are not replaced.
                AssertError("Project does not exist!", new clsActionLoadProject(t.Addin, file + ".missing"));
            }
            File.Delete(file);
        }

        [Fact]
        public void AddDevice_AtTheTopAndBelowAParent_NoCatalogueNodeIsAnError()
        {
            using (clsTestFrame t = new clsTestFrame())
            {
                IPACTwareProjectNode top = AddDevice(t, null, "Brarivik Ethernet Interface");
                IPACTwareProjectNode child = AddDevice(t, top, "Brarivik I/O Station");
                // Only one node is at the top because the second device was added below the first.
                Assert.Equal(1, t.Addin.GetProjectNodeCollection().Count);
                Assert.Same(top, t.Addin.GetProjectNodeCollection().Item(1));
                Assert.Same(child, top.Childs.Item(1));
                Assert.Equal("Brarivik I/O Station", child.CatalogueObject.Name);

                // A null catalogue node is refused before anything is added.
                AssertError("No catalogue node defined", new clsActionAddDevice(t.Addin, top, null));
            }
        }

        [Fact]
        public void ConnectNode_BringsTheNodeOnline_AnOnlineNodeSucceeds()
        {
            using (clsTestFrame t = new clsTestFrame())
            {
                IPACTwareProjectNode node = AddDevice(t, null, "Brarivik USB Interface");
                Assert.Equal(enumActionState.DONESUCCESS, clsTestFrame.Run(new clsActionConnectNode(t.Addin, node)));
                Assert.Equal(PACTwareEnumNodeOnlineState.Online, node.OnlineState);
                // Connecting a node that is already online still counts as a success.
                Assert.Equal(enumActionState.DONESUCCESS, clsTestFrame.Run(new clsActionConnectNode(t.Addin, node, false)));
            }
        }

        [Fact]
        public void UploadNode_SucceedsOnline_AnOfflineNodeHasNoConnection()
        {
            using (clsTestFrame t = new clsTestFrame())
            {
                IPACTwareProjectNode node = AddDevice(t, null, "Brarivik USB Interface");
                // Uploading a node that is still offline is refused with this text.
                AssertError("No Connection", new clsActionUploadNode(t.Addin, node));
                clsTestFrame.Run(new clsActionConnectNode(t.Addin, node));
                Assert.Equal(enumActionState.DONESUCCESS, clsTestFrame.Run(new clsActionUploadNode(t.Addin, node)));
            }
        }

        [Fact]
        public void ScanSubDevices_GivesTheDeviceFoundBelowAConnectedNode()
        {
            using (clsTestFrame t = new clsTestFrame())
            {
                IPACTwareProjectNode node = AddDevice(t, null, "Brarivik Ethernet Interface");
                AssertError("No Connection", new clsActionScanSubDevices(t.Addin, node));
                clsTestFrame.Run(new clsActionConnectNode(t.Addin, node));
                clsActionScanSubDevices scan = new clsActionScanSubDevices(t.Addin, node);
                Assert.Equal(enumActionState.DONESUCCESS, clsTestFrame.Run(scan));
                // Once the interface is connected, the scan names the device found below it but
                // does not add it.
                Assert.Equal("Brarivik I/O Station", scan.NewDeviceName);

                IPACTwareProjectNode station = AddDevice(t, node, "Brarivik I/O Station");
                clsTestFrame.Run(new clsActionConnectNode(t.Addin, station));
                // The station gets its own connection here, so this error comes from the scan
                // finding nothing below it.
                AssertError("OnScanSubDevices found no device", new clsActionScanSubDevices(t.Addin, station));
            }
        }

        [Fact]
        public void OpenAddinUI_FloatingAndModal_AnUnknownAddinIsRefused()
        {
            using (clsTestFrame t = new clsTestFrame())
            {
                Assert.Equal(enumActionState.DONESUCCESS, clsTestFrame.Run(new clsActionOpenAddinUI(t.Addin,
                    clsTopologyScanAddin.CADDIN_ID, PACTwareEnumUserinterfaceType.Unknown, "", false)));
                // A floating window is shown with the frame as its owner, so it is the frame's
                // first owned form. Closing it lets the next part start without it.
                Form floating = clsTestFrame.Find<ctrlTopologyScan>(t.Frame.OwnedForms[0]).FindForm();
                Assert.False(floating.Modal);
                floating.Close();

                // ShowDialog blocks until the dialog closes, so the handler that records Modal and
                // closes the form has to be registered before the action runs.
                bool shown = false;
                clsTestFrame.WhenShown(delegate(Form f) { return clsTestFrame.Find<ctrlTopologyScan>(f) != null; },
                    delegate(Form f) { shown = f.Modal; f.Close(); });
                Assert.Equal(enumActionState.DONESUCCESS, clsTestFrame.Run(new clsActionOpenAddinUI(t.Addin,
                    clsTopologyScanAddin.CADDIN_ID, PACTwareEnumUserinterfaceType.Unknown, "", true)));
                Assert.True(shown);

                AssertError("No addin defined", new clsActionOpenAddinUI(t.Addin, "{00000000-0000-0000-0000-000000000000}",
                    PACTwareEnumUserinterfaceType.Unknown, "", false));
            }
        }

        [Fact]
        public void OpenProjectNodeUI_OpensTheNodeWindow_ModalIsRefused()
        {
            using (clsTestFrame t = new clsTestFrame())
            {
                IPACTwareProjectNode node = AddDevice(t, null, "Brarivik USB Interface");
                Assert.Equal(enumActionState.DONESUCCESS, clsTestFrame.Run(new clsActionOpenProjectNodeUI(t.Addin, node,
                    PACTwareEnumUserinterfaceType.Auto, "", false)));
                Assert.Equal(1, clsTestFrame.Find<TabControl>(t.Frame).TabPages.Count);

                // When the last argument is true, a modal window is asked for, and node windows
                // refuse that with this text.
                AssertError("Modal windows currently not supported for Node Windows!", new clsActionOpenProjectNodeUI(t.Addin,
                    node, PACTwareEnumUserinterfaceType.Auto, "", true));
            }
        }

        [Fact]
        public void Menu_EntriesByIdAndPosition_ARepeatedIdIsRefused()
        {
            clsPWMenu menu = new clsPWMenu();
            clsPWMenuItem first = new clsPWMenuItem("First", false, true, null, null, PACTwareEnumUserinterfaceType.Unknown, "");
            clsPWMenuItem second = new clsPWMenuItem("Second", false, true, null, first, PACTwareEnumUserinterfaceType.Unknown, "");
            // Adding the same item twice is refused, and each item gets an id of its own.
            Assert.True(menu.AddMenuItem(first));
            Assert.True(menu.AddMenuItem(second));
            Assert.False(menu.AddMenuItem(first));
            Assert.NotEqual(first.Id, second.Id);

            IPACTwareMenu pwmenu = menu;
            Assert.Equal(2, pwmenu.Count);
            // Item takes either an id string or a 1-based position. Position 0, a position past
            // Count and an unknown id all give null.
            Assert.Same(second, pwmenu.Item(second.Id));
            Assert.Same(first, pwmenu.Item(1));
            Assert.Same(second, pwmenu.Item(2));
            Assert.Null(pwmenu.Item(0));
            Assert.Null(pwmenu.Item(3));
            Assert.Null(pwmenu.Item("no such id"));

            // Removing an item shifts the later items forward: second moves from position 2 to 1.
            // A second removal of the same item is refused.
            Assert.True(menu.RemoveMenuItem(first));
            Assert.False(menu.RemoveMenuItem(first));
            Assert.Same(second, pwmenu.Item(1));
        }

        [Fact]
        public void BaseControl_TheFrameInitialisesLocalisesAndUnloadsIt()
        {
            using (clsTestFrame t = new clsTestFrame())
            using (clsTestFrame.Registry(clsTestFrame.CIOA_KEY, "Release", "1.0"))
            {
                t.Frame.OpenAddinWindow(t.Addin, PACTwareEnumUserinterfaceType.Unknown, "", PACTwareEnumWindowDisplayTyp.Floating);
                ctrlSelComDTM control = clsTestFrame.Find<ctrlSelComDTM>(t.Frame);
                // The language is set only after initialisation ends. Control_Initialised calls
                // BeginSetLanguage with CurrentUICulture.LCID only when EndInitialise gives true,
                // so the test waits for a nonzero value.
                clsTestFrame.PumpUntil(delegate { return control.Language != 0; });
                Assert.Equal(System.Globalization.CultureInfo.CurrentUICulture.LCID, control.Language);
                Assert.Equal("I/O-ASSISTANT Starter", ((IPACTwareInfomation)control).Name);
                // The window's caption is the control's name, which the control sets through
                // IPACTwareWindow.BeginSetCaption. That call writes the text of the container
                // holding the control.
                Assert.Equal("I/O-ASSISTANT Starter", control.Parent.Text);

                ((ToolStripMenuItem)t.Frame.MainMenuStrip.Items[3]).DropDownItems[0].PerformClick();
                // Items[3] is the Window menu, and its first entry closes the selected docked tab.
                // CloseDocked removes the tab page and unloads the control, and the unload
                // callback disposes the container together with the control.
                clsTestFrame.PumpUntil(delegate { return control.IsDisposed; });
            }
        }

        [Fact]
        public void BaseControl_AnExceptionInInitialiseReachesTheCallerOfEnd()
        {
            IPACTwareControl control = new ctrlPWAddinAboutBox();
            // With a null window and a null source the initialisation fails, yet Begin returns
            // normally. The NullReferenceException comes out of EndInitialise instead.
            IAsyncResult result = control.BeginInitialise(null, null, PACTwareEnumUserinterfaceType.About, "", null, null);
            Assert.Throws<NullReferenceException>(delegate { control.EndInitialise(result); });
        }

        [Fact]
        public void AboutBox_ShowsVersionAndPathOfTheAddinAssembly()
        {
            using (clsTestFrame t = new clsTestFrame())
            {
                string version = null;
                string path = null;
                // The about box is modal and blocks OpenAddinWindow, so the handler reads its
                // fields and clicks OK from inside. It waits for txtPath because the path is
                // filled in after the form is shown.
                clsTestFrame.WhenShown(delegate(Form f) { return clsTestFrame.Find<ctrlPWAddinAboutBox>(f) != null; },
                    delegate(Form f)
                    {
                        TextBox txtPath = clsTestFrame.Child<TextBox>(f, "txtPath");
                        clsTestFrame.PumpUntil(delegate { return txtPath.Text != ""; });
                        path = txtPath.Text;
                        version = clsTestFrame.Child<TextBox>(f, "txtVersion").Text;
                        clsTestFrame.Child<Button>(f, "btOK").PerformClick();
                    });
                t.Frame.OpenAddinWindow(t.Addin, PACTwareEnumUserinterfaceType.About, "", PACTwareEnumWindowDisplayTyp.Modal);

                // The path and the version must belong to the base library's assembly, the one
                // holding clsPWAddin.
                Assert.Equal(typeof(clsPWAddin).Assembly.Location, path);
                Assert.Equal(typeof(clsPWAddin).Assembly.GetName().Version.ToString(), version);
            }
        }

        [Fact]
        public void Action_StartsOnlyOnce_AndNotAfterDispose()
        {
            using (clsTestFrame t = new clsTestFrame())
            {
                clsActionNewProject action = new clsActionNewProject(t.Addin);
                // While the first start is still running, a second start is refused.
                Assert.True(action.StartAction());
                Assert.False(action.StartAction());
                // The wait goes on until the state reaches DONESUCCESS or any later value. After
                // that, starting again is still refused.
                clsTestFrame.PumpUntil(delegate { return action.State >= enumActionState.DONESUCCESS; });
                Assert.False(action.StartAction());

                clsActionNewProject disposed = new clsActionNewProject(t.Addin);
                disposed.Dispose();
                // An action that was disposed before it started cannot be started.
                Assert.False(disposed.StartAction());
            }
        }
    }
}
