/*
 * Drives the starter add-in end to end through clsTestFrame. Each test builds a fresh frame, then
 * sets or removes registry values for the length of a using block, and checks menus, docked
 * screens, dialogs and state-machine logs. Work on the GUI happens later, so tests pump messages
 * with PumpUntil. Dialogs are answered by WhenShown timers, which must be registered before the
 * call that opens the dialog, because modal dialogs block that call. The registry overrides sit
 * inside the frame's using and restore the old values when disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Frame;
using MT_IOA_Starter;
using PWID.Enumerations;
using PWID.Interfaces;
using Xunit;

namespace Tests
{
    /// <summary> The starter add-in's jobs, loaded by the stand-in frame.</summary>
    public class StarterTests
    {
        private static IPACTwareMenu Menu(clsTestFrame t, PACTwareEnumMenuTyp typ)
        {
            // The menu is fetched again on every call, so it reflects whatever registry values are
            // in force at that moment.
            return ((IPACTwareAddinKernel)t.Addin).GetMenu(typ, null);
        }

        private static string Open(clsTestFrame t, string typinfo)
        {
            // Tests read an empty result as no window docked, for example when only a message or
            // an external program resulted, and a non-empty one as a window opened in the frame.
            return t.Frame.OpenAddinWindow(t.Addin, PACTwareEnumUserinterfaceType.Unknown, typinfo, PACTwareEnumWindowDisplayTyp.Floating);
        }

        /// <summary> Runs the state machine to its end; its log lines, the last one its result.</summary>
        private static List<string> RunMachine(clsScanStateMachine machine)
        {
            // The handlers stay attached after this returns, so later events on the same machine
            // keep appending to the returned list.
            List<string> log = new List<string>();
            bool finished = false;
            machine.Log += delegate(object sender, string text) { log.Add(text); };
            // This fires on success and on failure alike; the outcome is read from the last log
            // line instead.
            machine.Finished += delegate(object sender, bool success) { finished = true; };
            machine.StartStateMachine();
            // The machine's steps run on the GUI thread, so without pumping, finished would never
            // become true.
            clsTestFrame.PumpUntil(delegate { return finished; });
            return log;
        }

        [Fact]
        public void Starter_LoadsWithItsTexts()
        {
            using (clsTestFrame t = new clsTestFrame())
            {
                IPACTwareInfomation info = t.Addin;
                Assert.Equal("I/O-ASSISTANT Starter", info.Name);
                Assert.Equal("Brarivik", info.Company);
            }
        }

        [Fact]
        public void ResourceServer_UnknownIdAndAFailedInitGiveEmptyText()
        {
            clsResourceServer rss = new clsResourceServer();
            // A database that cannot be opened makes Init return false, and lookups then yield an
            // empty string rather than throwing.
            Assert.False(rss.Init("missing.mdb"));
            Assert.Equal("", rss.getText("IDS_TITLE"));
            Assert.True(rss.Init("StarterRes.mdb"));
            // Even after a successful Init, an unknown ID still gives an empty string.
            Assert.Equal("", rss.getText("IDS_NO_SUCH_TEXT"));
        }

        [Fact]
        public void CatalogueMenuEntry_OnlyWhenTheAssistantIsInstalled()
        {
            using (clsTestFrame t = new clsTestFrame())
            {
                // A present Release value counts as the assistant being installed and yields
                // exactly one catalogue entry; removing the value removes the entry.
                using (clsTestFrame.Registry(clsTestFrame.CIOA_KEY, "Release", "1.0"))
                {
                    IPACTwareMenu menu = Menu(t, PACTwareEnumMenuTyp.DeviceCatalogue);
                    Assert.Equal(1, menu.Count);
                    Assert.Equal("Brarivik I/O-ASSISTANT Starter", menu.Item(1).Caption);
                }
                using (clsTestFrame.Registry(clsTestFrame.CIOA_KEY, "Release", null))
                {
                    Assert.Equal(0, Menu(t, PACTwareEnumMenuTyp.DeviceCatalogue).Count);
                }
            }
        }

        [Fact]
        public void ProgramMenuEntry_WhenInstalled_StartsTheSoftwareManagerFromItsFolder()
        {
            // InstallLocation is pointed at the test assembly's folder, so the add-in is expected
            // to start the executable found there.
            string folder = Path.GetDirectoryName(typeof(StarterTests).Assembly.Location);
            string program = Path.Combine(folder, "BrarivikSoftwareManager.exe");
            using (clsTestFrame t = new clsTestFrame())
            {
                using (clsTestFrame.Registry(clsTestFrame.CTSM_KEY, "InstallLocation", folder))
                {
                    IPACTwareMenu menu = Menu(t, PACTwareEnumMenuTyp.Program);
                    Assert.Equal(1, menu.Count);
                    // Starting an external program docks no window, hence the empty result.
                    Assert.Equal("", Open(t, menu.Item(1).UiTypInfo));

                    int pid = 0;
                    clsTestFrame.PumpUntil(delegate
                    {
                        // Scans every /proc entry's command line for the program path; entries
                        // that are not processes, or that vanish mid-read, throw and are skipped.
                        foreach (string dir in Directory.GetDirectories("/proc"))
                        {
                            try
                            {
                                if (File.ReadAllText(Path.Combine(dir, "cmdline")).Contains(program))
                                {
                                    pid = int.Parse(Path.GetFileName(dir));
                                }
                            }
                            catch (Exception) { }
                        }
                        return pid != 0;
                    });
                    // Ends the launched program so it does not outlive the test.
                    Process.GetProcessById(pid).Kill();
                }
                using (clsTestFrame.Registry(clsTestFrame.CTSM_KEY, "InstallLocation", null))
                {
                    Assert.Equal(0, Menu(t, PACTwareEnumMenuTyp.Program).Count);
                }
            }
        }

        [Fact]
        public void StarterEntry_OpensTheDockedScreen_WithoutTheAssistantOnlyAMessage()
        {
            using (clsTestFrame t = new clsTestFrame())
            {
                using (clsTestFrame.Registry(clsTestFrame.CIOA_KEY, "Release", "1.0"))
                {
                    Assert.NotEqual("", Open(t, ""));
                    // The screen must be docked inside a tab page of the frame, not shown as a
                    // separate window.
                    Assert.IsType<TabPage>(clsTestFrame.Find<ctrlSelComDTM>(t.Frame).Parent);
                }
                using (clsTestFrame.Registry(clsTestFrame.CIOA_KEY, "Release", null))
                {
                    string message = null;
                    // The handler is registered before Open because the message box is modal and
                    // Open does not return until the box is closed.
                    clsTestFrame.WhenShown(delegate(Form f) { return f.Text == "Brarivik I/O-ASSISTANT Starter"; },
                        delegate(Form f)
                        {
                            // The message text is only held in a private instance field of the
                            // box, so reflection reads it.
                            message = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                            f.Close();
                        });
                    Assert.Equal("", Open(t, ""));
                    Assert.Equal(t.Addin.mRSS.getText("IDS_BL_SUPPORT"), message);
                    // Guards against the equality above passing only because both texts are empty.
                    Assert.NotEqual("", message);
                    // No new tab page is added, so the count stays at the one page docked in the
                    // block above.
                    Assert.Equal(1, clsTestFrame.Find<TabControl>(t.Frame).TabPages.Count);
                }
            }
        }

        [Fact]
        public void Notice_ShowsUntilDoNotShowAgainIsTicked()
        {
            using (clsTestFrame t = new clsTestFrame())
            using (clsTestFrame.Registry(clsTestFrame.CNOTICE_KEY, "ShowSelectInterfaceNotice", null))
            {
                int shown = 0;
                bool[] ticks = new bool[] { false, true, false };
                for (int i = 0; i < ticks.Length; i++)
                {
                    // Copied into a local so each handler captures its own round's value.
                    bool tick = ticks[i];
                    Timer timer = clsTestFrame.WhenShown(delegate(Form f) { return f is clsSelectInterfaceNotice; },
                        delegate(Form f)
                        {
                            shown++;
                            clsTestFrame.Child<CheckBox>(f, "checkBox_NeverShowNoticeAgain").Checked = tick;
                            clsTestFrame.Child<Button>(f, "button_Ok").PerformClick();
                        });
                    // Constructing the notice is expected to show it, so the handler is armed
                    // first and answers it with OK.
                    new clsSelectInterfaceNotice(t.Addin.mRSS, t.Addin.CADDIN_ID).Dispose();
                    // In the third round no notice appears, so the unfired timer is disposed here
                    // to keep it from catching a later form.
                    timer.Dispose();
                    // Round 0 leaves the box unticked and the stored value is 1. Round 1 ticks it
                    // and the value becomes 0. Round 2 shows nothing and the value stays 0.
                    Assert.Equal((i == 0) ? 1 : 0, Microsoft.Win32.Registry.GetValue(clsTestFrame.CNOTICE_KEY, "ShowSelectInterfaceNotice", null));
                }
                Assert.Equal(2, shown);
            }
        }

        [Fact]
        public void StarterRun_AddsTheInterfaceAndOpensTheTopologyScan_AnUnknownNameEndsInError()
        {
            using (clsTestFrame t = new clsTestFrame())
            using (clsTestFrame.Registry(clsTestFrame.CIOA_KEY, "Release", "1.0"))
            using (clsTestFrame.Registry(clsTestFrame.CNOTICE_KEY, "ShowSelectInterfaceNotice", 0))
            {
                Open(t, "");
                ctrlSelComDTM screen = clsTestFrame.Find<ctrlSelComDTM>(t.Frame);
                ComboBox interfaces = clsTestFrame.Child<ComboBox>(screen, "cbInterface");
                Button start = clsTestFrame.Child<Button>(screen, "btStart");
                ListBox log = clsTestFrame.Child<ListBox>(screen, "lstLog");
                // The interface list fills after the screen opens, so the test waits for all three
                // entries.
                clsTestFrame.PumpUntil(delegate { return interfaces.Items.Count == 3; });

                bool topology = false;
                clsTestFrame.WhenShown(delegate(Form f) { return clsTestFrame.Find<ctrlTopologyScan>(f) != null; },
                    delegate(Form f) { topology = true; f.Close(); });
                interfaces.Text = "Brarivik Ethernet Interface";
                start.PerformClick();
                // Start is disabled while the machine runs and is enabled again at the end, which
                // marks completion.
                clsTestFrame.PumpUntil(delegate { return start.Enabled; });
                Assert.Equal("Finished success", log.Items[log.Items.Count - 1]);
                Assert.True(topology);
                Assert.Equal("Brarivik Ethernet Interface", t.Addin.GetProjectNodeCollection().Item(1).CatalogueObject.Name);

                interfaces.Text = "No such interface";
                start.PerformClick();
                clsTestFrame.PumpUntil(delegate { return start.Enabled; });
                Assert.Equal("Finished Error", log.Items[log.Items.Count - 1]);
                // The failed run adds no project node, so only the interface from the successful
                // run remains.
                Assert.Equal(1, t.Addin.GetProjectNodeCollection().Count);
            }
        }

        [Fact]
        public void StateMachine_TemplateFoundOrNot_AndASecondStartOnlyLogs()
        {
            string file = Path.GetTempFileName();
            // A template file that lists one interface name, so the first machine finds its
            // template and the second does not.
            File.WriteAllLines(file, new string[] { "Brarivik USB Interface" });
            using (clsTestFrame t = new clsTestFrame())
            {
                clsScanStateMachine found = new clsScanStateMachine(t.Addin, "Brarivik USB Interface", file, true, false, false, false);
                List<string> log = RunMachine(found);
                Assert.Equal("Finished success", log[log.Count - 1]);
                Assert.Equal(1, t.Addin.GetProjectNodeCollection().Count);
                // A successful run here adds a project node but no new tab page.
                Assert.Equal(1, clsTestFrame.Find<TabControl>(t.Frame).TabPages.Count);
                found.StartStateMachine();
                // A second start on the same machine only appends this line to the log,
                // synchronously and without running again.
                Assert.Equal("Already started", log[log.Count - 1]);

                // The name is absent from the template file, so the run ends in error.
                log = RunMachine(new clsScanStateMachine(t.Addin, "Brarivik Ethernet Interface", file, false, false, false, false));
                Assert.Equal("Finished Error", log[log.Count - 1]);
            }
            File.Delete(file);
        }
    }
}
