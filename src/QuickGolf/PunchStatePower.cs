using System;
using UnityEngine;

namespace QuickGolf
{
    /// <summary>
    /// Raises and lowers the power between 0 and 1 while the mouse button is held; the release
    /// is read by GameController.
    /// </summary>
    public class PunchStatePower : PunchState
    {
        Settings settings;
        float time;

        [Serializable]
        public class Settings
        {
            [SerializeField] private float speed;

            /// <summary>
            /// Power gained per second.
            /// </summary>
            public float Speed { get { return speed; } }
        }

        public PunchStatePower(Settings settings, PunchCursor punchCursor) : base(punchCursor)
        {
            this.settings = settings;
        }

        public override void Start()
        {
            time = 0;
            punchCursor.PowerCoefficient = 0;
        }

        public override void Update()
        {
            if (Input.GetMouseButton(0))
            {
                time += Time.deltaTime;
                punchCursor.PowerCoefficient = Mathf.PingPong(time * settings.Speed, 1);
            }
        }
    }
}
