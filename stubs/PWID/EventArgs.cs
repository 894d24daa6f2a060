// Stand-in for the host frame's interface assembly PWID (the frame is not here):
// the event arguments that the add-ins use.
namespace PWID.EventArgs
{
    public class PACTwareEventBaseArgs : System.EventArgs
    {
    }
}
