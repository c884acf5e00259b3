/*
 * Resting state before a shot. Start makes the body kinematic and still, reattaches and clears the
 * trail with emission off, shows the ball at the level's ball position raised by half its radius,
 * and sets the volume from the sound preference. Update and Stop do nothing.
 */
using UnityEngine;

namespace QuickGolf
{
    public class BallStateStart : BallState
    {
        LevelsManager levels;

        public BallStateStart(Ball ball, LevelsManager levels) : base(ball)
        {
            this.levels = levels;
        }

        public override void Start()
        {
            ball.RigidBall.isKinematic = true;
            ball.RigidBall.velocity = Vector2.zero;
            // Puts back the trail parent that BallStateDead removed, so the trail follows the ball
            // again.
            ball.Trails.transform.parent = ball.TransBall;
            ball.Trails.Clear();
            ball.Trails.emit = false;

            ball.TransBall.gameObject.SetActive(true);
            var vec = levels.CurrentLevel.BallPos;
            ball.TransBall.SetPos2D(new Vector2(vec.x, vec.y + ball.Radius / 2));
            ball.AudioSource.volume = PrefsCenter.IsSoundOn ? 1 : 0;
        }

        public override void Update()
        {
            
        }

        public override void Stop()
        {
           
        }
    }
}
