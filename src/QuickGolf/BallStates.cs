/*
 * Names the three states a ball can be in: start, punched and dead.
 */
namespace QuickGolf
{
    public enum BallStates
    {
        Start,
        Punched,
        Dead
    }
}
