using System;
using UnityEngine;
using Zenject;

namespace QuickGolf
{
    /// <summary>
    /// The aiming cursor at the ball's tee spot: owns the current PunchState, the last dot and
    /// the power that BallStatePunched reads.
    /// </summary>
    public class PunchCursor : IInitializable, ITickable
    {
        Settings settings;
        PunchStateFactory stateFactory;
        PunchState state;
        LevelsManager levels;
        Ball ball;

        [Serializable]
        public class Settings
        {
            [SerializeField] private Transform cursor;
            [SerializeField] private Transform lastCursorDot;
            [SerializeField] private float dotDistance;

            public Transform Cursor { get { return cursor; } }
            public Transform LastCursorDot { get { return lastCursorDot; } }
            public float DotDistance { get { return dotDistance; } }
        }

        public PunchCursor(Settings settings, PunchStateFactory stateFactory, LevelsManager levels, Ball ball)
        {
            this.settings = settings;
            this.stateFactory = stateFactory;
            this.levels = levels;
            this.ball = ball;
        }

        public PunchStates CurrentState { get; private set; }
        public Transform LastCursorDot { get { return settings.LastCursorDot; } }
        /// <summary>
        /// From 0 to 1, set while the power state runs.
        /// </summary>
        public float PowerCoefficient { get; set; }

        public void Initialize()
        {
            settings.Cursor.gameObject.SetActive(false);
        }

        public void Tick()
        {
            if (state != null)
            {
                state.Update();
            }
        }

        /// <summary>
        /// Shows the cursor at the tee spot, the shot's start, turned to angle degrees, with the
        /// last dot on that line.
        /// </summary>
        public void Aim(float angle)
        {
            var pos = levels.CurrentLevel.BallPos;
            settings.Cursor.gameObject.SetActive(true);
            settings.Cursor.SetPos2D(new Vector2(pos.x, pos.y + ball.Radius / 2));
            settings.Cursor.rotation = Quaternion.Euler(0, 0, angle);
            LastCursorDot.position = settings.Cursor.position + settings.Cursor.right * settings.DotDistance;
        }

        /// <summary>
        /// As Ball does; NotShown has no state object and hides the cursor.
        /// </summary>
        public void ChangeState(PunchStates state, params object[] constructorArgs)
        {
            CurrentState = state;
            if (this.state != null)
            {
                this.state.Stop();
            }

            this.state = stateFactory.Create(state, constructorArgs);
            if (this.state != null)
            {
                this.state.Start();
            }
            else
            {
                settings.Cursor.gameObject.SetActive(false);
            }
        }
    }
}
