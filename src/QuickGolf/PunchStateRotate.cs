/*
 * Calls PunchCursor.Aim each frame with an angle that sweeps back and forth between MinAngle and
 * MaxAngle, starting from MinAngle when the state starts.
 */
using System;
using UnityEngine;

namespace QuickGolf
{
    /// <summary>
    /// Swings the aim between two angles; GameController moves on to Power at a mouse press.
    /// </summary>
    public class PunchStateRotate : PunchState
    {
        Settings settings;
        float time;

        [Serializable]
        public class Settings
        {
            [SerializeField] private float minAngle;
            [SerializeField] private float maxAngle;
            [SerializeField] private float speed;

            public float MinAngle { get { return minAngle; } }
            public float MaxAngle { get { return maxAngle; } }
            /// <summary>
            /// Degrees per second.
            /// </summary>
            public float Speed { get { return speed; } }
        }

        public PunchStateRotate(Settings settings, PunchCursor punchCursor) : base(punchCursor)
        {
            this.settings = settings;
        }

        public override void Start()
        {
            time = 0;
            punchCursor.Aim(settings.MinAngle);
        }

        public override void Update()
        {
            time += Time.deltaTime;
            // PingPong folds time * Speed into 0..(Max - Min). With Min 10, Max 80 and Speed 35,
            // the angle is 45 after 1 s, 80 after 2 s and 45 again after 3 s.
            punchCursor.Aim(settings.MinAngle + Mathf.PingPong(time * settings.Speed, settings.MaxAngle - settings.MinAngle));
        }
    }
}
