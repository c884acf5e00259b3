using System;

namespace QuickGolf
{
    /// <summary>
    /// Static debug events that jump the game to a situation; GameController subscribes to them.
    /// </summary>
    public class GameTestEvent
    {
        public static Action RestartNewGame             = delegate { };
        public static Action RestartLevel               = delegate { };
        public static Action GameOver                   = delegate { };
        public static Action OnTimeUp                   = delegate { };
        public static Action OutOfBounds                = delegate { };
        public static Action GameOverWithGift           = delegate { };
        public static Action GameOverWithVideo          = delegate { };
        public static Action<bool> LevelComplete        = delegate (bool isGroundTouch) { };
    }
}
