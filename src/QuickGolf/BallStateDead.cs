/*
 * Death state. Start detaches the trail, hides the ball and plays a hurt animation at the ball's
 * position. Each Update then checks whether the animation has reached its final sprite, and when
 * it has, it hides and resets the hurt object.
 */
using System;
using UnityEngine;

namespace QuickGolf
{
    public class BallStateDead : BallState
    {
        Settings settings;

        readonly string _isHurt = "IsHurt";

        [Serializable]
        public class Settings
        {
            [SerializeField] private Animator  hurt;
            [SerializeField] private SpriteRenderer hurtSpriteRen;
            [SerializeField] private Sprite lastPic;

            public Animator Hurt { get { return hurt; } }
            public SpriteRenderer HurtSpriteRen { get { return hurtSpriteRen; } }

            public Sprite LastPic { get { return lastPic; } }
        }

        public BallStateDead(Settings settings, Ball ball) : base(ball)
        {
            this.settings = settings;
        }

        public override void Start()
        {
            // The trail is unparented before the ball is deactivated, because deactivating a
            // parent object would also deactivate the trail.
            ball.Trails.transform.parent = null;
            ball.TransBall.gameObject.SetActive(false);

            settings.Hurt.transform.position = ball.TransBall.position;
            settings.Hurt.gameObject.SetActive(true);
            settings.Hurt.SetBool(_isHurt, true);
        }

        public override void Update()
        {
            // The activeInHierarchy check makes the cleanup run once: after Stop hides the hurt
            // object, later frames skip it.
            if (settings.HurtSpriteRen.sprite == settings.LastPic && settings.Hurt.gameObject.activeInHierarchy)
            {
                Stop();
            }
        }

        public override void Stop()
        {
            settings.Hurt.gameObject.SetActive(false);
            settings.Hurt.SetBool(_isHurt, false);
            settings.HurtSpriteRen.sprite = null;
        }
    }
}
