/*
 * Static hooks through which gameplay code reports round outcomes; GameController subscribes its
 * handlers in Initialize.
 */
using UnityEngine;
using System;

namespace QuickGolf
{
    public class GameEvent
    {
        /// <summary>
        /// Each one starts as an empty delegate, so Invoke works even with no subscribers.
        /// </summary>
        public static Action<bool> OnLevelComplete      = delegate (bool isGroundTouch) { };
        public static Action OnGameOverFromClose        = delegate { };
        public static Action OnOutOfBounds              = delegate { };
        public static Action OnTimeUp                   = delegate { };
        public static Action OnNewSpot                  = delegate { };
        public static Action<bool> OnRestartLevel       = delegate (bool isReActiveCoin) { };
        public static Action OnRestartGame              = delegate { };

    }
}
