// Stand-in for the host frame's interface assembly PWID (the frame is not here):
// the enumerations that the add-ins use, with only the values they name.
namespace PWID.Enumerations
{
    public enum PACTwareEnumObjectTyp
    {
        Other,
        UserInterface
    }

    public enum PACTwareEnumUserinterfaceType
    {
        None,
        Unknown,
        Auto,
        /// <summary> The frame's about/info window of an add-in.</summary>
        About
    }

    public enum PACTwareEnumWindowDisplayTyp
    {
        Floating,
        Docked,
        Modal
    }

    public enum PACTwareEnumMenuTyp
    {
        DeviceCatalogue,
        Program
    }

    public enum PACTwareEnumMessageTypes
    {
        Info
    }

    public enum PACTwareEnumNodeOnlineState
    {
        Offline,
        Online,
        OnlineLackingParam,
        NotConnectable
    }

    public enum PACTwareEnumSaveMode
    {
        Save,
        Load
    }
}
