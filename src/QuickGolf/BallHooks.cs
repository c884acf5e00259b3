/*
 * Relays Unity's 2D trigger-enter, collision-enter and collision-exit messages from the ball
 * object as C# events, so the plain Ball class can subscribe to them.
 */
using System;
using UnityEngine;

namespace QuickGolf
{
    public class BallHooks : MonoBehaviour
    {
        /// <summary>
        /// Each event starts with an empty delegate, so it can be raised without a null check even
        /// when nothing has subscribed.
        /// </summary>
        public event Action<Collider2D> TriggerEnter2D = delegate { };
        public event Action<Collision2D> CollisionEnter2D = delegate { };
        public event Action<Collision2D> CollisionExit2D = delegate { };

        public void OnTriggerEnter2D(Collider2D other)
        {
            TriggerEnter2D(other);
        }

        void OnCollisionEnter2D(Collision2D coll)
        {
            CollisionEnter2D(coll);
        }
        void OnCollisionExit2D(Collision2D coll)
        {
            CollisionExit2D(coll);
        }
    }
}
