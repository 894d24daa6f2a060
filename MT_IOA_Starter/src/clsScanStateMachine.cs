/*
 * Drives a fixed sequence of host actions one at a time: make sure a project exists, add the
 * communication DTM from the catalogue or load it from a template, open a UI, then finish. Each
 * step runs in StartNextAction, which collects the result of the action that just completed,
 * disposes it, advances m_State and starts the next action with its StateChanged event wired back
 * here. A step that needs no action calls StateChanged with DONESUCCESS itself, so the machine
 * advances synchronously through nested calls. Log reports progress, Finished reports the overall
 * result, and the constructor flags decide which optional steps create actions.
 */
using System;
using System.Windows.Forms;
using PWBaseAddin.ActionClasses;
using PWBaseAddin.BaseClasses;
using PWBaseAddin.HelperClasses;
using PWID;
using PWID.Interfaces;
using PWID.Enumerations;

namespace MT_IOA_Starter
{
    /// <summary>
    /// Task       : Realisation of a stateful control. Calling the individual modules
    /// Module desc: -
    /// </summary>
    public class clsScanStateMachine : clsBaseClass
    {
        /// <summary>
        /// Raised for every progress or error message, and DoLog skips it when nobody has
        /// subscribed.
        /// </summary>
        public event DelgateLogEvent Log;
        public delegate void DelgateLogEvent(object sender, string text);

        /// <summary>
        /// Raised by FinishStateMachine with true on success and false on any error or cancel.
        /// </summary>
        public event DelegateFinishedEvent Finished;
        public delegate void DelegateFinishedEvent(object sender, bool success);

        /// <summary>
        /// The member names appear in the log through ToString in SetState and in the error
        /// messages.
        /// </summary>
        private enum enumScanState
        {
            INITIALIZED = 0,
            INITIALISESCANPROJECT = 5,
            LOADCOMDTM = 7,
            OPENCOMDEVICEUI = 10,
            CONNECTCOMDEVICE = 15,
            SCANSUBDEVICES = 20,
            ADDSCANNESDEVICES = 25,
            CONNECTDEVICE = 30,
            UPLOADDEVICE = 35,
            OPENDEVICEUI = 40,
            FINISHEDSUCCESS = 100,
            FINISHEDERROR = 101
        }

        // current scan state
        private enumScanState m_State = enumScanState.INITIALIZED;

        // PACTwareAddin 
        private clsPWAddin m_Addin = null;

        // current action
        private clsBaseAction m_CurrentAction = null;

        /// <summary>
        /// Catalogue name of the communication DTM, used to find its catalogue entry or, after a
        /// template load, the project node created from it.
        /// </summary>
        private string m_ComDtmName = "";
        /// <summary>
        /// Empty means the DTM is added from the catalogue, and any other value names a project to
        /// load instead.
        /// </summary>
        private string m_TemplateName = "";
        private bool m_OpenUIFlag = false;
        private bool m_ConnectDeviceFlag = false;
        private bool m_OpenDeviceUIFlag = false;
        private bool m_DeviceUploadFlag = false;
        /// <summary>
        /// Filled from the scan action's result and then looked up as a catalogue name when the
        /// device is added.
        /// </summary>
        private string m_DeviceDtmName = "";

        /// <summary>
        /// Both node fields stay null until the load and add steps store their results, and later
        /// steps pass them to their actions.
        /// </summary>
        private IPACTwareProjectNode m_ComDtm = null;
        private IPACTwareProjectNode m_DeviceDtm = null;

        /// <summary>
        /// Only stores its arguments, and nothing runs until StartStateMachine is called.
        /// </summary>
        public clsScanStateMachine(clsPWAddin addin, string comdtmname, string templatename, 
                    bool openuiflag, bool connectdeviceflag, bool opendeviceuiflag, bool deviceuploadflag)
        {
            m_Addin = addin;
            m_ComDtmName = comdtmname;
            m_TemplateName = templatename;
            m_OpenUIFlag = openuiflag;
            m_ConnectDeviceFlag = connectdeviceflag;
            m_OpenDeviceUIFlag = opendeviceuiflag;
            m_DeviceUploadFlag = deviceuploadflag;
        }

        /// <summary>
        /// The current action is disposed only on an explicit dispose, but both references are
        /// cleared in either case.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            if (disposing == true)
            {
                if (m_CurrentAction != null)
                {
                    m_CurrentAction.Dispose();
                }
            }
            m_CurrentAction = null;
            m_Addin = null;

            return base.Dispose(disposing);
        }


        /// <summary>
        /// Only a fresh machine starts, and a second call, including one made after it has
        /// finished, only logs.
        /// </summary>
        public void StartStateMachine()
        {
            if (m_State == enumScanState.INITIALIZED)
            {
                DoLog("Start");
                StartNextAction();
            }
            else
            {
                DoLog("Already started");
            }
        }

        /// <summary>
        /// Returns null when no action is needed. This happens either because the machine has
        /// already failed, or because a project exists and the step reports success itself, which
        /// advances to the next state before this method returns.
        /// </summary>
        private clsBaseAction StartStateInitializeScanProject()
        {
            clsBaseAction baseaction = null;
            IPACTwareProjectNodeCollection projectcollection = null;

            projectcollection = m_Addin.GetProjectNodeCollection();
            if (projectcollection == null)
            {
                DoLog("Project collection not found!");
                FinishStateMachine(false);
            }
            else if (projectcollection.Count == 0)
            {
                // create new project
                baseaction = new clsActionNewProject(m_Addin);
            }
            else
            {
                // next scan state
                StateChanged(this, enumActionState.DONESUCCESS);
            }

            return baseaction;
        }

        private clsBaseAction StartStateLoadComDtm()
        {
            clsBaseAction baseaction = null;

            if (m_TemplateName == "")
            {
                IPACTwareCatalogueNode catalogueentry = null;

                // load comdtm
                catalogueentry = GetCatalogueNode(m_ComDtmName);
                if (catalogueentry != null)
                {
                    baseaction = new clsActionAddDevice(m_Addin, null, catalogueentry);
                }
                else
                {
                    FinishStateMachine(false);
                }
            }
            else
            {
                // load template
                baseaction = new clsActionLoadProject(m_Addin, m_TemplateName);
            }

            return baseaction;
        }

        private void FinishStateLoadComDtm()
        {
            // The template check is repeated because m_CurrentAction is an add-device action only
            // in the catalogue case, while for a template it is a load-project action and must not
            // be cast.
            if (m_TemplateName == "")
            {
                m_ComDtm = ((clsActionAddDevice)m_CurrentAction).NewDevice;
            }
            else
            {
                // search com dtm
                IPACTwareProjectNodeCollection projectcollection = m_Addin.GetProjectNodeCollection();
                if (projectcollection != null)
                {
                    // Project collections are indexed from 1 to Count, and the first top-level
                    // node whose catalogue name matches becomes the com DTM.
                    for (int i = 1; i <= projectcollection.Count; i++)
                    {
                        if (projectcollection.Item(i).CatalogueObject.Name == m_ComDtmName)
                        {
                            m_ComDtm = projectcollection.Item(i);
                            break;
                        }
                    }
                }
            }

            // FINISHEDERROR matches no case in StartNextAction's second switch, so no further
            // action starts after this failure.
            if (m_ComDtm == null)
            {
                FinishStateMachine(false);
            }
        }

        private clsBaseAction StartStateOpenComDeviceUI()
        {
            clsBaseAction baseaction = null;

            // Without the flag the step succeeds at once, and StartNextAction runs again before
            // this method returns.
            if (m_OpenUIFlag == true)
            {
                baseaction = new clsActionOpenProjectNodeUI(m_Addin, m_ComDtm, PACTwareEnumUserinterfaceType.Auto, "", false);
            }
            else
            {
                // next scan state
                StateChanged(this, enumActionState.DONESUCCESS);
            }

            return baseaction;
        }

        private clsBaseAction StartStateConnectComDevice()
        {
            clsBaseAction baseaction = null;

            baseaction = new clsActionConnectNode(m_Addin, m_ComDtm);
            
            return baseaction;
        }

        private clsBaseAction StartStateScanSubDevices()
        {
            clsBaseAction baseaction = null;

            baseaction = new clsActionScanSubDevices(m_Addin, m_ComDtm);

            return baseaction;
        }

        private void FinishStateScanSubDevices()
        {
            // The scan action yields a single device name, which the next step looks up in the
            // catalogue.
            m_DeviceDtmName = ((clsActionScanSubDevices)m_CurrentAction).NewDeviceName;
        }

        private clsBaseAction StartStateAddScannedDevices()
        {
            clsBaseAction baseaction = null;
            IPACTwareCatalogueNode catalogueentry = null;

            catalogueentry = GetCatalogueNode(m_DeviceDtmName);
            
            IPACTwareProjectNode tempparent = null;
            // The scanned device goes under the com DTM's first child (index 1) when it has
            // children, and directly under the com DTM otherwise.
            if(m_ComDtm.Childs.Count > 0)
            {
                tempparent = m_ComDtm.Childs.Item(1); 
            }
            else
            {
                tempparent = m_ComDtm;
            }
            

            if (catalogueentry != null)
            {
                baseaction = new clsActionAddDevice(m_Addin, tempparent, catalogueentry);
                
            }
            else
            {
                FinishStateMachine(false);
            }

            return baseaction;
        }

        private void FinishStateAddScannedDevices()
        {
            m_DeviceDtm = ((clsActionAddDevice)m_CurrentAction).NewDevice;
        }

        private clsBaseAction StartStateConnectDevice()
        {
            clsBaseAction baseaction = null;

            if (m_ConnectDeviceFlag == true)
            {
                baseaction = new clsActionConnectNode(m_Addin, m_DeviceDtm);
            }
            else
            {
                // next scan state
                StateChanged(this, enumActionState.DONESUCCESS);
            }

            return baseaction;
        }

        private clsBaseAction StartStateUploadDevice()
        {
            clsBaseAction baseaction = null;

            if (m_DeviceUploadFlag == true)
            {
                baseaction = new clsActionUploadNode(m_Addin, m_DeviceDtm);
            }
            else
            {
                // next scan state
                StateChanged(this, enumActionState.DONESUCCESS);
            }

            return baseaction;
        }

        private clsBaseAction StartStateOpenDeviceUI()
        {
            clsBaseAction baseaction = null;

            if (m_OpenDeviceUIFlag == true)
            {
                baseaction = new clsActionOpenProjectNodeUI(m_Addin, m_DeviceDtm, PACTwareEnumUserinterfaceType.Auto, "", false);
            }
            else
            {
                // next scan state
                StateChanged(this, enumActionState.DONESUCCESS);
            }

            return baseaction;
        }

        /// <summary>
        /// Called from StartStateMachine and on every DONESUCCESS, and re-entered whenever a step
        /// succeeds without starting an action.
        /// </summary>
        private void StartNextAction()
        {
            clsBaseAction baseaction = null;

            // Finish current state
            switch (m_State)
            {
                case enumScanState.LOADCOMDTM:
                    FinishStateLoadComDtm();
                    break;
                case enumScanState.SCANSUBDEVICES:
                    FinishStateScanSubDevices();
                    break;
                case enumScanState.ADDSCANNESDEVICES:
                    FinishStateAddScannedDevices();
                    break;
            }

            // remove event handler
            if (m_CurrentAction != null)
            {
                // Unsubscribing before disposal keeps later StateChanged events of the finished
                // action from reaching this machine.
                m_CurrentAction.StateChanged -= new clsBaseAction.DelgateStateChangedEvent(StateChanged);
                m_CurrentAction.Dispose();
                m_CurrentAction = null;
            }

            // start next state action
            switch (m_State)
            {
                // For example, with the catalogue path, an existing project and both UI flags
                // false: INITIALISESCANPROJECT succeeds at once, LOADCOMDTM starts an add-device
                // action, and on its success NewDevice is stored. OPENCOMDEVICEUI then succeeds at
                // once and FinishStateMachine(true) is called.
                case enumScanState.INITIALIZED:
                    SetState(enumScanState.INITIALISESCANPROJECT);
                    baseaction = StartStateInitializeScanProject();
                    break;
                case enumScanState.INITIALISESCANPROJECT:
                    SetState(enumScanState.LOADCOMDTM);
                    baseaction = StartStateLoadComDtm();
                    break;
                case enumScanState.LOADCOMDTM:
                    SetState(enumScanState.OPENCOMDEVICEUI);
                    // With the connect-device flag set, the add-in with the fixed id opens instead
                    // of the com DTM's own UI. Both choices leave the state at OPENCOMDEVICEUI,
                    // whose completion ends the run with success.
                    if (m_ConnectDeviceFlag == true)
                        baseaction = StartStateOpenTopologyScanUI();
                    else
                        baseaction = StartStateOpenComDeviceUI();
                    break;
                case enumScanState.OPENCOMDEVICEUI:
                    FinishStateMachine(true);
                    break;
                case enumScanState.CONNECTCOMDEVICE:
                    SetState(enumScanState.SCANSUBDEVICES);
                    baseaction = StartStateScanSubDevices();
                    break;
                case enumScanState.SCANSUBDEVICES:
                    SetState(enumScanState.ADDSCANNESDEVICES);
                    baseaction = StartStateAddScannedDevices();
                    break;
                case enumScanState.ADDSCANNESDEVICES:
                    SetState(enumScanState.CONNECTDEVICE);
                    baseaction = StartStateConnectDevice();
                    break;
                case enumScanState.CONNECTDEVICE:
                    SetState(enumScanState.UPLOADDEVICE);
                    baseaction = StartStateUploadDevice();
                    break;
                case enumScanState.UPLOADDEVICE:
                    SetState(enumScanState.OPENDEVICEUI);
                    baseaction = StartStateOpenDeviceUI();
                    break;
                case enumScanState.OPENDEVICEUI:
                    FinishStateMachine(true);
                    break;
            }

            // start action
            if (baseaction != null)
            {
                baseaction.StateChanged += new clsBaseAction.DelgateStateChangedEvent(StateChanged);
                m_CurrentAction = baseaction;
                // A refused start ends the run with failure, and m_CurrentAction keeps the action
                // until Dispose.
                if (!m_CurrentAction.StartAction())
                {
                    DoLog("Error: " + m_State.ToString() + ": StartAction returned false");
                    FinishStateMachine(false);
                }
            }
        }

        /// <summary>
        /// Sets a terminal state that no later StartNextAction or StartStateMachine call advances
        /// from, then raises Finished.
        /// </summary>
        private void FinishStateMachine(bool success)
        {
            if (success == true)
            {
                m_State = enumScanState.FINISHEDSUCCESS;
                DoLog("Finished success");
            }
            else
            {
                m_State = enumScanState.FINISHEDERROR;
                DoLog("Finished Error");
            }

            if (Finished != null)
            {
                Finished(this, success);
            }
        }

        /// <summary>
        /// Logs each new state name, so the log shows which step was entered.
        /// </summary>
        private void SetState(enumScanState state)
        {
            m_State = state;
            DoLog(" Action: " + m_State.ToString());
        }

        /// <summary>
        /// Searches linearly by exact name from index 1, and the first match wins. A miss is logged
        /// and returns null, and each caller then ends the machine with failure.
        /// </summary>
        private IPACTwareCatalogueNode GetCatalogueNode(string name)
        {
            IPACTwareCatalogueNode ret = null;

            IPACTwareCatalogueNodeCollection catalogcollection =
                        m_Addin.GetDeviceCatalogueCollection();
            if (catalogcollection != null)
            {
                for (int i = 1; i <= catalogcollection.Count; i++)
                {
                    if (catalogcollection.Item(i).Name == name)
                    {
                        ret = catalogcollection.Item(i);
                        break;
                    }
                }
            }

            if (ret == null)
            {
                DoLog("Device: " + name + ": Catalogue entry not found!");
            }
            
            return ret;
        }

        /// <summary>
        /// Opens the add-in with the given id using UI type Unknown and an empty type info.
        /// </summary>
        private clsBaseAction StartStateOpenTopologyScanUI()
        {
            clsBaseAction baseaction = null;

            baseaction = new clsActionOpenAddinUI(m_Addin, "{626AE439-775D-46E1-AC37-260AED5E0561}", PACTwareEnumUserinterfaceType.Unknown,
                        "", true);

            return baseaction;
        }

        private void DoLog(string text)
        {
            if (Log != null)
            {
                Log(this, text);
            }
        }

        /// <summary>
        /// When this class calls StateChanged itself, it passes only DONESUCCESS with sender this.
        /// The action variable is then null, and it is read only for DONEERROR and DONECANCEL. Any other
        /// state is ignored.
        /// </summary>
        private void StateChanged(object sender, enumActionState newstate)
        {
            clsBaseAction action = sender as clsBaseAction;

            switch (newstate)
            {
                case enumActionState.DONESUCCESS:
                    DoLog(" Done: " + m_State.ToString());
                    StartNextAction();
                    break;

                case enumActionState.DONEERROR:
                case enumActionState.DONECANCEL:
                    // A cancelled action ends the run the same way as a failed one.
                    DoLog(" ERROR: " + m_State.ToString() + ": " + action.ErrorText);
                    FinishStateMachine(false);
                    break;
            }
        }
    }
}
