/*
 * Names the menu states that are passed to MenuHandler.ChangeState.
 */
namespace QuickGolf
{
    public enum MenuStates
    {
        InGameStart,
        InGameTimer,
        GameOver,
        ShowText,
        RateUs,
        Gift,
        ThemeShow,
        Revive4Video,
        EarnCoins,
        Tutorial
    }
}
