/*
 * NotShown has no state object; a shot goes through Rotate and then Power.
 */
namespace QuickGolf
{
    public enum PunchStates
    {
        NotShown,
        Rotate,
        Power
    }
}
