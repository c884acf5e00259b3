/*
 * Counts down the hole's time on each Update and shows the share left in the clock's fill
 * indicator, on top of the panel that MenuStateStart shows. Start resets the count and shows the
 * clock; Stop hides the clock before the base panel.
 */
using System;
using UnityEngine;

namespace QuickGolf
{
    /// <summary>
    /// The in-game panel of MenuStateStart plus the clock, whose indicator runs down the seconds
    /// for the hole; at zero the time is up.
    /// </summary>
    public class MenuStateTimerShow : MenuStateStart
    {
        [Serializable]
        public new class Settings
        {
            [SerializeField] private float timeForHole;

            public float TimeForHole { get { return timeForHole; } }
        }

        private Settings settings;
        private float timeLeft;

        public MenuStateTimerShow(Settings settings, MenuHandler menuHandler) : base(menuHandler)
        {
            this.settings = settings;
        }

        public override void Start()
        {
            base.Start();
            timeLeft = settings.TimeForHole;
            menuHandler.Indicator.fillAmount = 1;
            menuHandler.Clock.gameObject.SetActive(true);
        }

        public override void Update()
        {
            timeLeft -= Time.deltaTime;
            // With TimeForHole 30 and 7.5 s left the fill is 0.25; once the time is negative it
            // stays at 0.
            menuHandler.Indicator.fillAmount = Mathf.Clamp01(timeLeft / settings.TimeForHole);
            // The time-up event fires on every Update after the time runs out, not just once,
            // until the state is changed.
            if (timeLeft <= 0)
            {
                GameEvent.OnTimeUp();
            }
        }

        public override void Stop()
        {
            menuHandler.Clock.gameObject.SetActive(false);
            base.Stop();
        }
    }
}
