/*
 * Loads the starter add-in into a frmFrame built over a catalogue file beside the test binaries,
 * shows it, and exposes the frame and the add-in to the tests. Static helpers pump the GUI thread
 * until a condition holds, watch for forms opening, find controls in a tree, and override a
 * registry value for a scoped block. PumpUntil, Run and the WhenShown timers all depend on the
 * calling thread being the one that owns the frame's message loop.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Frame;
using MT_IOA_Starter;
using Microsoft.Win32;
using PWBaseAddin.BaseClasses;
using PWID.Interfaces;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The stand-in frame with the starter add-in loaded, as the frame program starts it, and the
    /// means to wait on its GUI thread.
    /// </summary>
    internal sealed class clsTestFrame : IDisposable
    {
        /// <summary>
        /// Tests set the Release value under this key to mark the assistant as installed.
        /// </summary>
        public const string CIOA_KEY = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Brarivik\\Products\\C6B2EC23-8F30-427D-B8F3-72D0B980B549";
        /// <summary>
        /// Its InstallLocation value gives the folder that holds the software manager's executable.
        /// </summary>
        public const string CTSM_KEY = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{139C3988-BB18-4499-97D8-C3EE6D43C0C2}_is1";
        /// <summary>
        /// Per-user key whose ShowSelectInterfaceNotice value decides whether the notice appears.
        /// </summary>
        public const string CNOTICE_KEY = "HKEY_CURRENT_USER\\Software\\Brarivik\\DTM";

        public readonly frmFrame Frame;
        public readonly clsPWAddin Addin;

        public clsTestFrame()
        {
            Frame = new frmFrame(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue.txt"));
            Frame.LoadAddins(typeof(clsPWAddin).Assembly.Location);
            Frame.Show();
            // If several loaded add-ins are clsPWAddin, the last one wins; if none is, Addin stays
            // null.
            foreach (IPACTwareAddinKernel addin in Frame.AddinCollection)
            {
                if (addin is clsPWAddin)
                {
                    Addin = (clsPWAddin)addin;
                }
            }
        }

        public void Dispose()
        {
            Frame.Dispose();
        }

        /// <summary> Pumps the GUI thread until the condition holds; fails after 20 s.</summary>
        public static void PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                // Checked before every pump, so a condition that never holds fails the test after
                // about 20 s instead of hanging.
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary> Starts the action, waits for its final state and returns it.</summary>
        public static enumActionState Run(clsBaseAction action)
        {
            Assert.True(action.StartAction());
            // This relies on every final state being ordered at or after DONESUCCESS in
            // enumActionState.
            PumpUntil(delegate { return action.State >= enumActionState.DONESUCCESS; });
            return action.State;
        }

        /// <summary> Once a form that the test is waiting for opens (also inside a modal loop),
        /// hands it to the handler.</summary>
        public static Timer WhenShown(Func<Form, bool> match, Action<Form> handler)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            // The timer ticks on the GUI thread, and modal dialogs pump messages too, so ticks
            // still arrive while a dialog blocks the caller.
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Visible && match(form))
                    {
                        // Disposed before the handler runs, so the handler fires at most once even
                        // if it opens a modal loop of its own.
                        timer.Dispose();
                        handler(form);
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        public static T Find<T>(Control root) where T : Control
        {
            T ret = root as T;
            foreach (Control child in root.Controls)
            {
                // The ?? stops further recursion once a match exists. The result is the root
                // itself if it matches, otherwise the first match in depth-first order, or null
                // when there is none.
                ret = ret ?? Find<T>(child);
            }
            return ret;
        }

        public static T Child<T>(Control root, string name) where T : Control
        {
            // Searches all descendants by Name and throws if none is found.
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary> Sets a registry value (null deletes it) until disposed, then restores it.</summary>
        public static IDisposable Registry(string key, string name, object value)
        {
            return new clsRegistryValue(key, name, value);
        }

        private sealed class clsRegistryValue : IDisposable
        {
            private readonly string m_Key;
            private readonly string m_Name;
            private readonly object m_Old;

            public clsRegistryValue(string key, string name, object value)
            {
                m_Key = key;
                m_Name = name;
                // The prior value, or null if it was absent, is captured before the write so that
                // Dispose can put it back. When it was absent, restoring deletes the value.
                m_Old = Microsoft.Win32.Registry.GetValue(key, name, null);
                Write(value);
            }

            public void Dispose()
            {
                Write(m_Old);
            }

            private void Write(object value)
            {
                if (value != null)
                {
                    Microsoft.Win32.Registry.SetValue(m_Key, m_Name, value);
                }
                else
                {
                    // Any key not starting with HKEY_LOCAL_MACHINE is treated as a current-user
                    // key.
                    RegistryKey root = m_Key.StartsWith("HKEY_LOCAL_MACHINE") ? Microsoft.Win32.Registry.LocalMachine : Microsoft.Win32.Registry.CurrentUser;
                    // The subkey path is everything after the first backslash, for example
                    // Software\Brarivik\DTM for CNOTICE_KEY.
                    using (RegistryKey key = root.OpenSubKey(m_Key.Substring(m_Key.IndexOf('\\') + 1), true))
                    {
                        if (key != null)
                        {
                            // A missing key or a missing value is left alone rather than causing
                            // an exception.
                            key.DeleteValue(m_Name, false);
                        }
                    }
                }
            }
        }
    }
}
