/*
 * Flight state after a shot. Start launches the ball toward the punch cursor's last dot with an
 * impulse scaled by the cursor's power, and the physics callbacks then decide what happens. The
 * hole collider reports level completion, the right bound reports out of bounds, and coin triggers
 * add that coin's value to the stored total. A flag hit steers the ball down and may pay bonus
 * coins, while ground hits set isGroundTouch and throttle the fall sound. Stop restarts the
 * current level.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System;

namespace QuickGolf
{
    public class BallStatePunched : BallState
    {
        Settings settings;
        PunchCursor punchCursor;

        LevelsManager levelManager;
        AsyncProcessor asyncProcessor;

        /// <summary>
        /// Set by a ground or "Up" contact made away from the level's ball position. True selects
        /// the ClipHoleInOne sound at the hole, and it also blocks the flag bonus coins.
        /// </summary>
        bool isGroundTouch;
        /// <summary>
        /// Sampled only between contacts, so the fall-sound check sees the speed the ball had
        /// before impact rather than the speed after the collision.
        /// </summary>
        Vector2 lastVelocity;
        /// <summary>
        /// Cleared on collision enter and set again on exit, so lastVelocity stays frozen while the
        /// ball is touching something.
        /// </summary>
        bool canMeasure;
        /// <summary>
        /// Seconds since the last ground or "Up" contact. Start sets it to the full
        /// BallSoundFrequency, so the first landing of a shot can already make a sound.
        /// </summary>
        float timeNoFallSound;

        [Serializable]
        public class Settings
        {
            [SerializeField] private float punchForce;

            [SerializeField] [Space(5), Header("Sounds & Volumes")]
            private AudioClip punchSound;
            [Range(0.0f, 1.0f)] [SerializeField] private float punchVolume;

            [SerializeField] [Space(5)]
            private AudioClip fallSound;
            [Range(0.0f, 1.0f)] [SerializeField] private float fallVolume;
            [SerializeField] private float lessYVel;
            [SerializeField] private float biggerXVel;
            [SerializeField] private float soundFrequency;

            [Space(10)] [SerializeField]
            private AudioClip flagSound;
            [Range(0.0f, 1.0f)] [SerializeField] private float flagVolume;

            [Space(5)] [SerializeField]
            private AudioClip chipInSound;
            [Range(0.0f, 1.0f)] [SerializeField] private float chipInVolume;

            [Space(5)] [SerializeField]
            private AudioClip holeInOne;
            [Range(0.0f, 1.0f)] [SerializeField] private float volumeHoleInOne;

            [Space(5)] [SerializeField]
            private AudioClip coinSound;
            [Range(0.0f, 1.0f)] [SerializeField] private float coinVolume;

            [Space(5)]
            [Header("Extra coins")]
            [SerializeField] private Transform extraCoins;
            [SerializeField] private TextMesh txtCoinsExtraAdd;
            [SerializeField] private Material matCoinsExtra;

            [SerializeField] private PhysicsMaterial2D ballMatInHole;

            public float PunchForce
            {
                get { return punchForce; }
            }

            public AudioClip PunchSound
            {
                get
                {
                    return punchSound;
                }
            }

            public float PunchVolume
            {
                get
                {
                    return punchVolume;
                }
            }

            public AudioClip ClipHoleInOne
            {
                get
                {
                    return holeInOne;
                }
            }
            public float VolumeHoleInOne
            {
                get
                {
                    return volumeHoleInOne;
                }
            }

            public AudioClip FallSound
            {
                get
                {
                    return fallSound;
                }
            }

            public float FallVolume
            {
                get
                {
                    return fallVolume;
                }
            }

            public float BiggerXVel
            {
                get { return biggerXVel; }
            }

            public float BallSoundFrequency
            {
                get { return soundFrequency; }
            }

            public float LessYVel
            {
                get { return lessYVel; }
            }

            public AudioClip FlagSound
            {
                get
                {
                    return flagSound;
                }
            }

            public float FlagVolume
            {
                get
                {
                    return flagVolume;
                }
            }

            public AudioClip CoinSound
            {
                get
                {
                    return coinSound;
                }
            }

            public float CoinVolume
            {
                get
                {
                    return coinVolume;
                }
            }

            public AudioClip ChipInSound
            {
                get
                {
                    return chipInSound;
                }
            }

            public float ChipInVolume
            {
                get
                {
                    return chipInVolume;
                }
            }

            //extra coins
            public Transform ExtraCoinsTrans
            {
                get { return extraCoins; }
            }
            public TextMesh TxtCoinsExtraAdd
            {
                get { return txtCoinsExtraAdd; }
            }
            public Material MatCoinsExtra
            {
                get { return matCoinsExtra; }
            }

            public PhysicsMaterial2D BallMatInHole
            {
                get { return ballMatInHole; }
            }
        }

        public BallStatePunched(Settings settings, Ball ball, PunchCursor punchCursor, LevelsManager lvlManager, AsyncProcessor asyncProcessor) : base(ball)
        {
            this.settings = settings;
            this.punchCursor = punchCursor;
            levelManager = lvlManager;
            this.asyncProcessor = asyncProcessor;
        }

        public TextMesh TxtCoinsExtra { get { return settings.TxtCoinsExtraAdd; } }

        public override void Start()
        {
            timeNoFallSound = settings.BallSoundFrequency;

            settings.ExtraCoinsTrans.gameObject.SetActive(false);

            canMeasure = true;
            isGroundTouch = false;
            ball.Trails.Clear();
            ball.Trails.emit = true;

            // Angle from the ball to the cursor dot, in degrees. For example, a dot 1 unit right
            // and 1 unit up gives Atan2(1, 1) = 45°, which points the ball's right axis at the
            // dot.
            var rotAngle = Mathf.Atan2(punchCursor.LastCursorDot.position.y - ball.TransBall.position.y, punchCursor.LastCursorDot.position.x - ball.TransBall.position.x) * Mathf.Rad2Deg;
            ball.TransBall.rotation = Quaternion.Euler(0, 0, rotAngle);

            // The body must be dynamic for the impulse to move it, since BallStateStart left it
            // kinematic. The impulse is right axis × PunchForce × PowerCoefficient; for example, a
            // force of 10 at power 0.5 gives 5 along the aim.
            ball.RigidBall.isKinematic = false;
            ball.RigidBall.AddForce(ball.TransBall.right * settings.PunchForce * punchCursor.PowerCoefficient, ForceMode2D.Impulse);

            ball.AudioSource.PlayOneShot(settings.PunchSound, settings.PunchVolume);
            // Clears isGroundTouch again after 0.02 s, so a ground contact in the first moments of
            // the shot does not count.
            asyncProcessor.StartCoroutine(WaitAndGround(0.02f));
        }

        public override void Update()
        {
            timeNoFallSound += Time.deltaTime;
            if (canMeasure == true)
                lastVelocity = ball.RigidBall.velocity;
        }

        #region Notification handlers
        /// <summary>
        /// Outcomes are chosen by the other object's name, so renaming those objects in the scene
        /// changes which branch runs.
        /// </summary>
        public override void OnTriggerEnter2D(Collider2D other)
        {
            //Дошли до лунки
            if (other.name == "LevelCompleteCollider")
            {
                GameEvent.OnLevelComplete(isGroundTouch);

                ball.ColliderBall.sharedMaterial = settings.BallMatInHole;
                ball.Trails.emit = false;
                // If a ground touch was recorded, the hole-in-one clip plays; otherwise the
                // chip-in clip plays. Each one plays only if it is assigned.
                if (isGroundTouch == true)
                {
                    if(settings.ClipHoleInOne != null)
                        ball.AudioSource.PlayOneShot(settings.ClipHoleInOne, settings.VolumeHoleInOne);
                }
                else if (settings.ChipInSound != null)
                    ball.AudioSource.PlayOneShot(settings.ChipInSound, settings.ChipInVolume);
            }

            //Out of bounce
            else if (other.name == "BoundRight")
            {
                // Making the body kinematic stops physics from moving the ball any further before
                // the out-of-bounds event is raised.
                ball.RigidBall.isKinematic = true;
                GameEvent.OnOutOfBounds();
            }
            else if (other.name.StartsWith("Coin"))//Coin earn
            {
                // The coin is hidden first, so it cannot trigger again on this shot.
                other.gameObject.SetActive(false);

                bool isFindCoin = false;
                // Finds the touched coin by transform in the current level's list. The first match
                // adds its Value to the stored count once and ends the loop.
                foreach (var coin in levelManager.CurrentLevel.Coins)
                {
                    if (other.transform == coin.CoinTrans)
                    {
                        isFindCoin = true;
                        PrefsCenter.CoinsCount += coin.Value;

                        if (settings.CoinSound != null)
                            ball.AudioSource.PlayOneShot(settings.CoinSound, settings.CoinVolume);

                        break;
                    }
                }
                // A coin-named object that is missing from the level's list is still hidden, but
                // it pays nothing.
                if(isFindCoin == false)
                    Debug.LogError("Don't find a coin");
            }
        }

        //Доводим шарик до флажка
        public override void OnCollisionEnter2D(Collision2D other)
        {
            // Any collision freezes the velocity sampling until the matching exit.
            canMeasure = false;
            // Matched by substring, so any collider whose name contains "Flag" counts. This check
            // comes before the "Up"/"Ground" check.
            if (other.collider.name.Contains("Flag"))
            {
                ball.ColliderBall.sharedMaterial = settings.BallMatInHole;

                if (settings.FlagSound != null)
                    ball.AudioSource.PlayOneShot(settings.FlagSound, settings.FlagVolume);
                
                // A small fixed down-left velocity replaces the ball's motion so that it drops
                // beside the flag.
                ball.RigidBall.velocity = new Vector2(-0.1f, -0.1f);
                ball.Trails.emit = false;

                levelManager.CurrentLevel.Flag.enabled = false;

                // Bonus coins are paid only when no ground touch has been recorded on this shot.
                if(isGroundTouch == false)
                    ExtraCoinsEarn();
            }
            else if (other.collider.name.Contains("Up") || other.collider.name.Contains("Ground"))
            {
                // The fall sound needs all of the following: at least BallSoundFrequency seconds
                // since the last contact, a pre-impact y velocity below LessYVel or an x speed
                // above BiggerXVel, and the ball more than 0.5 to the right of the start x. For
                // example, with a frequency of 0.3, a bounce 0.1 s after the previous one stays
                // silent.
                if (timeNoFallSound >= settings.BallSoundFrequency)
                {
                    if ((lastVelocity.y < settings.LessYVel || Mathf.Abs(lastVelocity.x) > settings.BiggerXVel))
                    {
                        if (ball.TransBall.position.x > levelManager.CurrentLevel.BallPos.x + 0.5f && settings.FallSound != null)
                            ball.AudioSource.PlayOneShot(settings.FallSound, settings.FallVolume);
                    }
                }

                // A contact while the ball sits exactly on the level's ball position is not
                // counted as a ground touch.
                if(ball.Position != levelManager.CurrentLevel.BallPos)
                    isGroundTouch = true;

                // Every ground or "Up" contact resets the throttle, even when no sound played.
                timeNoFallSound = 0;
            }
        }

        /// <summary>
        /// Because Stop restarts the level, any ChangeState away from this state resets the level
        /// before the next state's Start runs.
        /// </summary>
        public override void Stop()
        {
            isGroundTouch = false;
            levelManager.RestartLevel(levelManager.CurrentLevel, false); //re-set ball to start
        }

        /// <summary>
        /// Resumes velocity sampling once the ball leaves the surface.
        /// </summary>
        public override void OnCollisionExit2D(Collision2D coll)
        {
            canMeasure = true;
        }
        #endregion

        /// <summary>
        /// Shows "+N" text above the flag, where N is ball.CoinsChipIn (for example "+5"). Over 1 s
        /// the text and material fade to transparent while the group moves up 2 units, and the
        /// coins are added to the stored count right away.
        /// </summary>
        private void ExtraCoinsEarn()
        {
            TxtCoinsExtra.text = "+" + ball.CoinsChipIn;

            settings.ExtraCoinsTrans.gameObject.SetActive(true);
            // Opacity is restored first, because an earlier fade leaves the text and material at
            // alpha 0.
            TxtCoinsExtra.color = TxtCoinsExtra.color.SetAlpha(1);
            settings.MatCoinsExtra.color = Color.white;

            var flag = levelManager.CurrentLevel.Flag;
            var pos = levelManager.CurrentLevel.Flag.gameObject.transform.position;
            var targetPos = new Vector3(pos.x, pos.y + 2, pos.z);
            var time = 1f;
            // Starts at the flag's x, raised by half the flag's local y scale above its position.
            settings.ExtraCoinsTrans.SetPos2D(new Vector3(pos.x, pos.y + flag.transform.localScale.y / 2));
            asyncProcessor.StartCoroutine(Tools.ChangeColor(settings.MatCoinsExtra, settings.MatCoinsExtra.color.SetAlpha(0), time));
            asyncProcessor.StartCoroutine(Tools.ChangeColor(TxtCoinsExtra, TxtCoinsExtra.color.SetAlpha(0), time));
            settings.ExtraCoinsTrans.DOMove(targetPos, time);

            PrefsCenter.CoinsCount += ball.CoinsChipIn;
        }

        /// <summary>
        /// Waits the given number of seconds on the AsyncProcessor's coroutine, then clears
        /// isGroundTouch.
        /// </summary>
        private IEnumerator WaitAndGround(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            isGroundTouch = false;
        }
    }
}
