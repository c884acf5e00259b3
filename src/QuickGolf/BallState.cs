/*
 * Base class for the ball's behaviours. Each state holds the Ball it drives and must implement a
 * per-frame Update, while Start, Stop and the physics callbacks do nothing unless a subclass
 * overrides them.
 */
using UnityEngine;

namespace QuickGolf
{
    public abstract class BallState
    {
        protected Ball ball;

        public abstract void Update();

        public BallState(Ball ball)
        {
            this.ball = ball;
        }

        public virtual void Start() { }
        public virtual void Stop() { }

        public virtual void OnTriggerEnter2D(Collider2D other) { }
        public virtual void OnCollisionEnter2D(Collision2D other) { }
        public virtual void OnCollisionExit2D(Collision2D other) { }
    }
}
