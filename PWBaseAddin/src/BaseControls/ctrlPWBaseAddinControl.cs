/*
 * Base Windows Forms user control that a host drives through asynchronous Begin/End pairs for
 * initialise, language change and unload. Each Begin method puts its arguments and a new
 * clsAsyncResult<bool> into a parameter object. It hands that object, a private Action method and
 * the stored GUI thread invoker to clsAsyncResultFactory.StartAction. The Action method does the
 * work and then completes the result with either a bool or the caught exception, which the
 * matching End method reads through EndActionBool. Initialise comes first: it captures the invoker
 * that later calls reuse and copies parent window, source object and descriptive data into fields
 * for the virtual On hooks and protected properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using PWID;
using PWID.EventArgs;
using PWID.Enumerations;
using PWID.Interfaces;
using PWBaseAddin.BaseClasses;
using PWBaseAddin.HelperClasses;

namespace PWBaseAddin.BaseControls
{
    public class ctrlPWBaseAddinControl : System.Windows.Forms.UserControl,
        IPACTwareInfomation, IPACTwareControl,
        IPACTwareDescriptor
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// An empty string means no id has been assigned yet; the Id getter fills it on first read.
        /// </summary>
        private string m_Id = "";
        private string m_Version = "";
        private string m_Company = "";
        private string m_Description = "";
        private string m_Name = "";
        private string m_TypInfo = "";
        private System.Drawing.Icon m_CompanyIcon = null;
        /// <summary>
        /// An icon set by a derived control through the Icon property before initialise is kept;
        /// otherwise ActionInitialize takes the source object's icon.
        /// </summary>
        private System.Drawing.Icon m_Icon = null;
        /// <summary>
        /// Size.Empty marks that no standard size was set, so StandardSize falls back to the
        /// control's current Size.
        /// </summary>
        private System.Drawing.Size m_StandardSize = System.Drawing.Size.Empty;
        /// <summary>
        /// Parent window and source object are only known after ActionInitialize; until then both
        /// stay null, and Dispose clears them again.
        /// </summary>
        private PWID.Interfaces.IPACTwareWindow m_ControlParent = null;
        private PWBaseAddin.BaseClasses.clsPWBaseAddin m_SourceObject = null;
        /// <summary>
        /// Captured in BeginInitialise only when the source object is a clsPWBaseAddin;
        /// BeginSetLanguage and BeginUnload pass whatever is stored here, which is null if
        /// initialise has not set it.
        /// </summary>
        private PWID.Interfaces.IPACTwareGUIThreadInvoker m_GUIThreadInvoker = null;
        private PWID.Enumerations.PACTwareEnumUserinterfaceType m_Typ;
        private int m_Language = 0;
        /// <summary>
        /// Null means there is no caption to push; a caption set before initialise is sent to the
        /// parent window once ActionInitialize has stored the parent.
        /// </summary>
        private string m_Caption = null;

        public ctrlPWBaseAddinControl()
        {
            InitializeComponent();
        }
                
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // These references are dropped whether or not disposing is true, so the control no
            // longer holds the host objects after disposal.
            m_SourceObject = null;
            m_ControlParent = null;
            m_GUIThreadInvoker = null;
            base.Dispose(disposing);
        }

        #region IPACTwareDescriptor Member
        string IPACTwareDescriptor.Id
        {
            get
            {
                // The first read stores a brace-wrapped upper-case GUID, and later reads return
                // the same text until SetPACTwareDescriptor replaces it; passing an empty id there
                // makes the next read generate a fresh one.
                if (m_Id == "")
                {
                    m_Id = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
                }
                return m_Id;
            }
        }

        PWID.Enumerations.PACTwareEnumObjectTyp IPACTwareDescriptor.ObjectTyp
        {
            get
            {
                return PWID.Enumerations.PACTwareEnumObjectTyp.UserInterface;
            }
        }

        string IPACTwareDescriptor.Version
        {
            get
            {
                if (m_Version == "")
                {
                    // The version of the assembly that holds the control's own class.
                    // ActionInitialize overwrites this value when a source object is present.
                    m_Version = this.GetType().Assembly.GetName().Version.ToString();
                }
                return m_Version;
            }
        }
        #endregion

        #region IPACTwareInfomation Member
        string IPACTwareInfomation.Company
        {
            get
            {
                return m_Company;
            }
        }

        System.Drawing.Icon IPACTwareInfomation.CompanyIcon
        {
            get
            {
                return m_CompanyIcon;
            }
        }
        string IPACTwareInfomation.Description
        {
            get
            {
                return m_Description;
            }
        }
        System.Drawing.Icon IPACTwareInfomation.Icon
        {
            get
            {
                return m_Icon;
            }
        }
        string IPACTwareInfomation.Name
        {
            get
            {
                return m_Name;
            }
        }
        #endregion

        #region IPACTwareControl Member

        private void ActionInitialize(object state)
        {
            bool result = false;
            // The cast matches the parameter object built in BeginInitialise: Result1 to Result4
            // are window, source object, UI type and type info, in that order.
            PWBaseAddin.HelperClasses.clsActionParameterResult4<IPACTwareWindow, IPACTwareDescriptor, PWID.Enumerations.PACTwareEnumUserinterfaceType, String> relState = (PWBaseAddin.HelperClasses.clsActionParameterResult4<IPACTwareWindow, IPACTwareDescriptor, PWID.Enumerations.PACTwareEnumUserinterfaceType, String>)state;
            PWBaseAddin.HelperClasses.clsAsyncResult<bool> asyncResult = (PWBaseAddin.HelperClasses.clsAsyncResult<bool>)relState.AsyncResult;
            Exception exception = null;
            try
            {
                m_ControlParent = relState.Result1;
                // A source object of any other IPACTwareDescriptor type leaves m_SourceObject
                // null, so the descriptive fields below keep their previous values.
                m_SourceObject = relState.Result2 as PWBaseAddin.BaseClasses.clsPWBaseAddin;
                m_Typ = relState.Result3;
                m_TypInfo = relState.Result4;

                if (m_ControlParent != null && m_Caption != null)
                {
                    // A new GUID string is passed as the first argument on every call, so each
                    // caption request carries its own identifier; no callback or state is given
                    // and the call is not awaited.
                    m_ControlParent.BeginSetCaption(Guid.NewGuid().ToString(), m_Caption, null, null);
                }

                if (m_SourceObject != null)
                {
                    IPACTwareInfomation info = m_SourceObject;
                    IPACTwareDescriptor desc = m_SourceObject;

                    if (m_Icon == null)
                    {
                        m_Icon = info.Icon;
                    }
                    m_CompanyIcon = info.CompanyIcon;
                    m_Company = info.Company;
                    m_Description = info.Description;
                    m_Name = info.Name;
                    // This overwrites both the assembly version fallback and any version given
                    // earlier to SetPACTwareDescriptor.
                    m_Version = desc.Version;
                }

                // The derived hook runs after all fields above are set, so SourceObject,
                // ControlParent, UiTyp and UiTypInfo are already valid inside OnControlInitialise;
                // its return value becomes the EndInitialise result.
                result = OnControlInitialise();
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            // Completion happens outside the try, so an exception from any step, including the
            // derived OnControlInitialise, reaches the caller through the async result instead of
            // leaving the action method.
            if (exception != null)
            {
                // Exception had been thrown 
                asyncResult.SetAsCompleted(exception, false);
            }
            else
            {
                asyncResult.SetAsCompleted(result, false);
            }
        }

        IAsyncResult IPACTwareControl.BeginInitialise(PWID.Interfaces.IPACTwareWindow wnd, PWID.Interfaces.IPACTwareDescriptor srcobj, PACTwareEnumUserinterfaceType typ, string typinfo, AsyncCallback callback, object state)
        {
            PWBaseAddin.BaseClasses.clsPWBaseAddin source = srcobj as PWBaseAddin.BaseClasses.clsPWBaseAddin;
            // The invoker is read from the source object's UIKernel before StartAction, so this
            // call and every later Begin call use it; with another source type m_GUIThreadInvoker
            // keeps its previous value.
            if (source != null)
            {
                m_GUIThreadInvoker = source.UIKernel.GUIThreadInvoker;
            }
            // The empty string is the parameter object's invoke id; callback and state go into the
            // clsAsyncResult<bool> that the caller later passes to EndInitialise.
            return PWBaseAddin.HelperClasses.clsAsyncResultFactory.StartAction(
                new PWBaseAddin.HelperClasses.clsActionParameterResult4<IPACTwareWindow, IPACTwareDescriptor, PWID.Enumerations.PACTwareEnumUserinterfaceType, String>(
                    new PWBaseAddin.HelperClasses.clsAsyncResult<bool>(callback, state), "", wnd, srcobj, typ, typinfo),
                new WaitCallback(ActionInitialize),
                m_GUIThreadInvoker);
        }
        bool IPACTwareControl.EndInitialise(IAsyncResult asyncResult)
        {
            return PWBaseAddin.HelperClasses.clsAsyncResultFactory.EndActionBool(asyncResult);
        }
        private void ActionSetLanguage(object state)
        {
            bool result = false;
            PWBaseAddin.HelperClasses.clsActionParameterResult1<int> relState = (PWBaseAddin.HelperClasses.clsActionParameterResult1<int>)state;
            PWBaseAddin.HelperClasses.clsAsyncResult<bool> asyncResult = (PWBaseAddin.HelperClasses.clsAsyncResult<bool>)relState.AsyncResult;
            Exception exception = null;
            try
            {
                // The new id is stored before OnLanguage runs so overrides read the new value
                // through Language; the result is true whenever no exception occurs.
                m_Language = relState.Result1;
                OnLanguage();
                result = true;
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            if (exception != null)
            {
                // Exception had been thrown 
                asyncResult.SetAsCompleted(exception, false);
            }
            else
            {
                asyncResult.SetAsCompleted(result, false);
            }
        }
        IAsyncResult IPACTwareControl.BeginSetLanguage(int languageid, AsyncCallback callback, object state)
        {
            return PWBaseAddin.HelperClasses.clsAsyncResultFactory.StartAction(
                new PWBaseAddin.HelperClasses.clsActionParameterResult1<int>(
                    new PWBaseAddin.HelperClasses.clsAsyncResult<bool>(callback, state), "", languageid),
                new WaitCallback(ActionSetLanguage),
                m_GUIThreadInvoker);
        }
        bool IPACTwareControl.EndSetLanguage(IAsyncResult asyncResult)
        {
            return PWBaseAddin.HelperClasses.clsAsyncResultFactory.EndActionBool(asyncResult);
        }
        private void ActionUnload(object state)
        {
            bool result = false;
            PWBaseAddin.HelperClasses.clsActionParameter relState = (PWBaseAddin.HelperClasses.clsActionParameter)state;
            PWBaseAddin.HelperClasses.clsAsyncResult<bool> asyncResult = (PWBaseAddin.HelperClasses.clsAsyncResult<bool>)relState.AsyncResult;
            Exception exception = null;
            try
            {
                // The bool returned by OnControlUnload becomes the EndUnload result; the stored
                // references are not cleared here, only in Dispose.
                result = OnControlUnload();
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            if (exception != null)
            {
                // Exception had been thrown 
                asyncResult.SetAsCompleted(exception, false);
            }
            else
            {
                asyncResult.SetAsCompleted(result, false);
            }
        }
        IAsyncResult IPACTwareControl.BeginUnload(AsyncCallback callback, object state)
        {
            return PWBaseAddin.HelperClasses.clsAsyncResultFactory.StartAction(
                new PWBaseAddin.HelperClasses.clsActionParameter(
                    new PWBaseAddin.HelperClasses.clsAsyncResult<bool>(callback, state), ""),
                new WaitCallback(ActionUnload),
                m_GUIThreadInvoker);
        }
        bool IPACTwareControl.EndUnload(IAsyncResult asyncResult)
        {
            return PWBaseAddin.HelperClasses.clsAsyncResultFactory.EndActionBool(asyncResult);
        }
        #endregion

        public int Language
        {
            get
            {
                return m_Language;
            }
        }

        Size IPACTwareControl.StandardSize
        {
            get
            {
                // Example: with no SetStandardSize call the host gets the control's current Size,
                // e.g. 446 x 143 for the about box; after SetStandardSize(new Size(300, 200)) it
                // gets 300 x 200 whatever the actual size is.
                if (m_StandardSize.IsEmpty)
                {
                    return this.Size;
                }
                else
                {
                    return m_StandardSize;
                }
            }
        }


        public event EventHandler<PWID.EventArgs.PACTwareEventBaseArgs> StandardSizeChanged;

        /// <summary>
        /// The event is raised on every call, even when the size is unchanged; passing Size.Empty
        /// makes StandardSize follow the control's own Size again.
        /// </summary>
        protected void SetStandardSize(Size size)
        {
            m_StandardSize = size;
            if (StandardSizeChanged != null)
            {
                StandardSizeChanged(this, new PWID.EventArgs.PACTwareEventBaseArgs());
            }
        }

        /// <summary>
        /// Neither value is checked; an empty id or version makes the lazy getters fill in a GUID
        /// or the assembly version again on the next read, and ActionInitialize still overwrites
        /// the version when a source object is present.
        /// </summary>
        protected void SetPACTwareDescriptor(string id, string version)
        {
            m_Id = id;
            m_Version = version;
        }

        /// <summary>
        /// The default hooks return true or do nothing; any exception an override throws is
        /// delivered to the caller through the async result.
        /// </summary>
        protected virtual bool OnControlInitialise()
        {
            return true;
        }
        protected virtual bool OnControlUnload()
        {
            return true;
        }
        protected virtual void OnLanguage()
        {
        }

        protected PWBaseAddin.BaseClasses.clsPWBaseAddin SourceObject
        {
            get
            {
                return m_SourceObject;
            }
        }
        protected PWID.Enumerations.PACTwareEnumUserinterfaceType UiTyp
        {
            get
            {
                return m_Typ;
            }
        }
        protected string UiTypInfo
        {
            get
            {
                return m_TypInfo;
            }
        }
        protected PWID.Interfaces.IPACTwareWindow ControlParent
        {
            get
            {
                return m_ControlParent;
            }
        }
        protected string Caption
        {
            get
            {
                return m_Caption;
            }
            set
            {
                // Setting the caption after initialise forwards it to the parent window at once;
                // setting null stores null and sends nothing.
                m_Caption = value;
                if (m_Caption != null && m_ControlParent != null)
                {
                    m_ControlParent.BeginSetCaption(Guid.NewGuid().ToString(), m_Caption, null, null);
                }
            }
        }

        /// <summary>
        /// Setting the icon before initialise keeps it from being replaced by the source object's
        /// icon; setting it afterwards simply replaces the stored value.
        /// </summary>
        protected Icon Icon
        {
            get
            {
                return m_Icon;
            }
            set
            {
                m_Icon = value;
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctrlPWBaseAddinControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "ctrlPWBaseAddinControl";
            this.ResumeLayout(false);

        }
    }
}
