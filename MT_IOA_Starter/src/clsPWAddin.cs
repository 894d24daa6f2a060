/*
 * Registers the add-in with the host and adds menu entries that either dock the ctrlSelComDTM
 * control or start an external manager program. Which entries appear depends on which of two
 * registry lookups returns a non-empty string. The constructor loads display texts into mRSS, and
 * the menu and user-interface overrides read their captions and messages from it. SetMenu tags the
 * program entry with the type info "WIZ", and GetUserInterfaceControlName uses that tag to tell
 * the two entries apart, repeating the registry lookups when an entry is chosen.
 */
using System;
using System.IO;
using System.Diagnostics;
using PWBaseAddin.ActionClasses;
using PWBaseAddin.BaseClasses;
using PWBaseAddin.HelperClasses;
using PWID;
using PWID.Interfaces;
using PWID.Enumerations;

namespace MT_IOA_Starter
{
    public class clsPWAddin : PWBaseAddin.BaseClasses.clsPWBaseAddin
    {
        public const string CADDIN_ID_CONST = "{97FF25D2-9CEE-4CF9-9B6D-23EC61057197}";
        public string CADDIN_ID;
        /// <summary>
        /// Resource server for the localized texts, set up in the constructor and read by every
        /// method that builds a caption or message.
        /// </summary>
        public clsResourceServer mRSS;

        public clsPWAddin()
            : base(CADDIN_ID_CONST)
        {
            CADDIN_ID = clsPWAddin.CADDIN_ID_CONST;

            try
            {
                mRSS = new clsResourceServer();
                // Any exception from creating or initializing the resource server is swallowed
                // here.
                mRSS.Init("StarterRes.mdb");
            }
            catch (Exception) { }

            // The two title texts joined by a space serve as both the name and the description
            // handed to the host.
            string ctext = mRSS.getText("IDS_TITLE") + " " + mRSS.getText("IDS_TITLE2");

            //ICON
            SetPACTwareInformation(ctext, ctext, null,
               mRSS.getText("IDS_COMPANY"), null);
        }

        protected override void SetMenu(clsPWMenu menu,
            PACTwareEnumMenuTyp typ, IPACTwareProjectNode node)
        {
            string ctext;
            switch (typ)
            {
                case PACTwareEnumMenuTyp.DeviceCatalogue:

                    // The catalogue entry appears only when the release lookup is non-empty, and
                    // its type info is empty, so choosing it reaches the docked-control branch of
                    // GetUserInterfaceControlName.
                    if (GetIOAPath() != "")
                    {
                        ctext = mRSS.getText("IDS_COMPANY") + " "
                        + mRSS.getText("IDS_TITLE") + " "
                        + mRSS.getText("IDS_TITLE2");
                        menu.AddMenuItem(new clsPWMenuItem(ctext, false, true, null, null,
                            PACTwareEnumUserinterfaceType.Unknown, ""));
                    }

                    break;

                case PACTwareEnumMenuTyp.Program:
                    // Brarivik Software Manager
                    if (GetTSMPath() != "")
                    {
                        // "WIZ" is the tag GetUserInterfaceControlName checks to start the
                        // external program instead of returning a control.
                        menu.AddMenuItem(new clsPWMenuItem("Brarivik Software Manager", false, true, null, null,
                            PACTwareEnumUserinterfaceType.Unknown, "WIZ"));
                    }
                    break;
            }
        }

        protected override string GetUserInterfaceControlName(PACTwareEnumUserinterfaceType typ,
            string typinfo, ref PACTwareEnumWindowDisplayTyp windowdisplaytyp)
        {
            string ctext = "";

            switch (typ)
            {
                case PACTwareEnumUserinterfaceType.Unknown:

                    if (typinfo == "WIZ")
                    {
                        // The install location serves as both the folder of the executable and its
                        // working directory, and the empty return means no control is hosted.
                        string installDir = GetTSMPath();

                        ProcessStartInfo pInfo = new ProcessStartInfo();
                        pInfo.FileName = Path.Combine(installDir, "BrarivikSoftwareManager.exe");
                        pInfo.UseShellExecute = true;
                        pInfo.CreateNoWindow = true;
                        pInfo.WindowStyle = ProcessWindowStyle.Normal;
                        pInfo.WorkingDirectory = installDir;
                        System.Diagnostics.Process.Start(pInfo);

                        ctext = "";
                        return ctext;
                    }
                                // Brarivik I/O-ASSISTANT
                    if (GetIOAPath() != "")
                    {
                        windowdisplaytyp = PACTwareEnumWindowDisplayTyp.Docked;
                        // The full type name of ctrlSelComDTM, together with the docked display
                        // type, names the control for the host.
                        ctext = typeof(MT_IOA_Starter.ctrlSelComDTM).ToString();
                        return ctext;
                    }
                    else
                    {
                        ctext = "";
                        // When the product is absent, an info message is shown and the empty name
                        // falls through to the final return.
                        MessageBox(mRSS.getText("IDS_BL_SUPPORT"), "Brarivik I/O-ASSISTANT Starter", PACTwareEnumMessageTypes.Info);
                    }
                    break;

                default:
                    ctext = base.GetUserInterfaceControlName(typ, typinfo);
                    break;
            }
            return ctext;
        }

        /// <summary>
        /// When the key is missing, Registry.GetValue returns null and the ToString call throws, so
        /// the catch leaves the empty string. When the key exists without the value, the default ""
        /// is returned instead.
        /// </summary>
        private string GetTSMPath()
        {
            string ctext = "";

            try
            {
                ctext = Microsoft.Win32.Registry.GetValue(
                        "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{139C3988-BB18-4499-97D8-C3EE6D43C0C2}_is1", "InstallLocation", "").ToString();
            }
            catch
            { }

            return ctext;
        }

        /// <summary>
        /// Uses the same pattern as GetTSMPath, but for the Release value, and callers treat any
        /// non-empty result as installed.
        /// </summary>
        private string GetIOAPath()
        {
            string ctext = "";

            try
            {
                ctext = Microsoft.Win32.Registry.GetValue(
                    "HKEY_LOCAL_MACHINE\\SOFTWARE\\Brarivik\\Products\\C6B2EC23-8F30-427D-B8F3-72D0B980B549", "Release", "").ToString();
            }
            catch
            { }

            return ctext;
        }
        
    }
}
