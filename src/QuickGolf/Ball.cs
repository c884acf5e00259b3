/*
 * Wraps the ball's scene object in a plain class that Zenject drives. Initialize caches the ball's
 * AudioSource, Rigidbody2D and Collider2D from the hooks' transform and subscribes to the hooks'
 * 2D trigger and collision events. Tick and those event handlers then forward to the current
 * BallState, so the ball's behaviour lives in the state subclasses while Ball holds the references
 * they share. ChangeState swaps the states, and Initialize has to run before any state reads
 * RigidBall, ColliderBall, AudioSource or Radius.
 */
using System;
using UnityEngine;
using Zenject;

namespace QuickGolf
{
    public class Ball : IInitializable, ITickable
    {
        BallHooks hooks;
        Settings settings;

        BallStateFactory stateFactory;
        /// <summary>
        /// The current behaviour. It stays null until the first ChangeState, which is why Tick and
        /// the trigger handler check for null before forwarding.
        /// </summary>
        BallState state;

        [Serializable]
        public class Settings
        {
            [SerializeField] private TrailMaker trail;

            public TrailMaker Trail
            {
                get { return trail; }
            }
        }

        public Ball(Settings settings, BallHooks hooks, BallStateFactory stateFactory)
        {
            this.hooks = hooks;
            this.stateFactory = stateFactory;
            this.settings = settings;
        }

        public void Initialize()
        {
            AudioSource = hooks.transform.GetComponent<AudioSource>();
            RigidBall = hooks.transform.GetComponent<Rigidbody2D>();
            ColliderBall = hooks.transform.GetComponent<Collider2D>();
            // The radius is the x of the transform's local scale, so a scale of 0.5 gives Radius
            // 0.5. BallStateStart then lifts the ball by Radius / 2 = 0.25 above the level's ball
            // position.
            Radius = TransBall.localScale.x;

            hooks.TriggerEnter2D += OnTriggerEnter2D;
            hooks.CollisionEnter2D += OnCollisionEnter2D;
            hooks.CollisionExit2D += OnCollisionExit2D;
        }

        public Rigidbody2D RigidBall { get; private set; }
        public Collider2D ColliderBall { get; private set; }
        public float Radius { get; private set; }

        public TrailMaker Trails
        {
            get { return settings.Trail; }
        }

        public Transform TransBall {
            get { return hooks.transform; }
        }

        /// <summary>
        /// Other code sets this. BallStatePunched adds it to the stored coin count and shows it as
        /// "+N" when the ball hits the flag without a recorded ground touch.
        /// </summary>
        public int CoinsChipIn { get; set; }

        public AudioSource AudioSource { get; private set; }

        #region Transform
        public Vector3 Position
        {
            get { return hooks.transform.position; }
            set { hooks.transform.position = value; }
        }
        public Quaternion Rotation
        {
            get { return hooks.transform.rotation; }
            set { hooks.transform.rotation = value; }
        }
        #endregion

        public void Tick()
        {
            if (state != null)
            {
                state.Update();
            }
        }

        public void ClearTrail()
        {
            settings.Trail.Clear();
        }

        #region Notify
        void OnTriggerEnter2D(Collider2D other)
        {
            if (other != null && state != null)
            {
                state.OnTriggerEnter2D(other);
            }
        }

        private void OnCollisionEnter2D(Collision2D coll)
        {
            state.OnCollisionEnter2D(coll);
        }

        private void OnCollisionExit2D(Collision2D coll)
        {
            state.OnCollisionExit2D(coll);
        }
        #endregion

        /// <summary>
        /// Order matters here: the old state's Stop runs before the next state is built and
        /// started. For example, leaving BallStatePunched restarts the level first, and only then
        /// does the new state's Start run.
        /// </summary>
        public void ChangeState(BallStates state, params object[] constructorArgs)
        {
            if (this.state != null)
            {
                this.state.Stop();
            }

            this.state = stateFactory.Create(state, constructorArgs);
            this.state.Start();
        }
    }
}
