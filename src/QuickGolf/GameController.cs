/*
 * Runs the golf round as a four-step state machine driven by Zenject's Tick, moving from the title
 * screen through aiming and shooting to game over. Static GameEvent and GameTestEvent delegates
 * feed outcomes such as level complete, out of bounds and time up into handlers that switch the
 * ball, punch cursor, camera and menu states. The state and stateCheck fields together make the
 * game-over bookkeeping run once per game over. Initialize must run first, because it creates
 * InitDataObj, which the ad and rate-us checks read. Delays before menus run as coroutines on the
 * injected AsyncProcessor.
 */
using System;
using System.Collections;
using UnityEngine;
using Zenject;
using ModestTree;

namespace QuickGolf
{
    public class GameController : IInitializable, ITickable
    {
        //====================================================//
        private const float timeTxtState = 1.2f;
        
        //====================================================//
        public int LevelScore { get; private set; }
        /// <summary>
        /// Created in Initialize and null until then, so MenuHandler's AdsDataObj and RateDataObj
        /// can only be read after GameController.Initialize has run.
        /// </summary>
        public InitData InitDataObj { get; private set; }
        //====================================================//
        private enum GameStates
        {
            /// <summary>
            /// First member and so the enum default, which means a fresh controller starts on the
            /// title screen and waits for any key.
            /// </summary>
            Title,
            /// <summary>
            /// Transient: the next Tick calls StartingState, which moves straight on to Playing.
            /// </summary>
            WaitingToStart,
            Playing,
            /// <summary>
            /// Set by GameOverFromClose, OutOfBounds, TimeUp and the test game-over handlers; the
            /// first Tick in this state does the one-off bookkeeping in UpdateGameOver.
            /// </summary>
            GameOver
        }
        
        /// <summary>
        /// Inspector-filled values for the game-over sound and for how the game-over menu and close
        /// button behave.
        /// </summary>
        [Serializable]
        public class Settings
        {
            [SerializeField] private AudioClip clipGameOver;
            [SerializeField, Range(0, 1)] private float volumeGameOver;
            [SerializeField, Space(5)] private bool bonusesInMenuGameover;
            [SerializeField] private bool interAdWhenBtnClose;

            public AudioClip ClipGameOver { get { return clipGameOver; } }
            public float VolumeGameOver { get { return volumeGameOver; } }
            public bool IsBonusesInMenuGameover { get { return bonusesInMenuGameover; } }
            public bool IsInterAdWhenBtnClose { get { return interAdWhenBtnClose; } }
        }
        //====================================================//
        private GameStates state;
        /// <summary>
        /// The last state that StartingState or UpdateGameOver has acknowledged; when it differs
        /// from state, GameOver has just been entered.
        /// </summary>
        private GameStates stateCheck;

        //====================================================//
        private Settings settings;
        private Ball ball;
        private PunchCursor punchCursor;
        private AsyncProcessor asyncProcessor;
        private CameraCtrl cameraCtrl;
        private LevelsManager levelManager;
        private ThemesController themeCtrl;
        [Inject] MenuHandler menuHandler; // Inject FieldNew
        //====================================================//

        //--------------------------------------------------------------------------//
        private int reviveCount = 0;
        /// <summary>
        /// Both counters hold the GameOversCount value at the last revive offer or interstitial, or
        /// at start-up, so their gap to the current count measures game overs since then.
        /// </summary>
        private int interAdCount = 0;
        //--------------------------------------------------------------------------//

        public GameController(Settings settings, Ball ball, 
            PunchCursor punchCursor, AsyncProcessor asyncProcessor, 
            CameraCtrl cameraCtrl, LevelsManager levelManager)
        {
            this.settings = settings;
            this.ball = ball;
            this.punchCursor = punchCursor;
            this.asyncProcessor = asyncProcessor;
            this.cameraCtrl = cameraCtrl;
            this.levelManager = levelManager;
        }

        //--------------------------------------------------------------------------//
        public void Initialize()
        {
            // The score starts at 1 on each launch; RestartGame resets it the same way.
            LevelScore = 1;
            // Makes the two state fields start equal, both on Title.
            stateCheck = state;

            InitDataObj = new InitData();

            if (InitDataObj == null)
            {
                Debug.LogError("InitDataObj is null");
            }
            // Admob is initialised with the freshly built config only when that config enables it.
            if(InitDataObj.Ads.isAdmobEnabled)
            {
                AdsCtrl.GetInstance().InitAdmob(InitDataObj);
            }

            // Starting both counters at the stored total means the first revive offer or
            // interstitial needs reviveShowEvery or interAdChance further game overs in this run.
            reviveCount = PrefsCenter.GameOversCount;
            interAdCount = PrefsCenter.GameOversCount;

            // On the first launch only, sound is switched on and the flag is saved so later
            // launches keep the player's choice.
            if (!PrefsCenter.IsNotFirstEnter)
            {
                PrefsCenter.IsSoundOn = true;
                PrefsCenter.IsNotFirstEnter = true;
            }

            //============= Subscribing to Events ============//
            GameEvent.OnLevelComplete += LevelComplete;
            GameEvent.OnGameOverFromClose += GameOverFromClose;
            GameEvent.OnRestartLevel += RestartLevel;
            GameEvent.OnOutOfBounds += OutOfBounds;
            GameEvent.OnTimeUp += TimeUp;
            GameEvent.OnNewSpot += NewSpot;
            GameEvent.OnRestartGame += RestartGame;

            // Test events reuse the gameplay handlers, so TimeUp and OutOfBounds can be reached
            // from both GameEvent and GameTestEvent.
            GameTestEvent.RestartNewGame += RestartGame;
            GameTestEvent.RestartLevel += TestRestartLevel;
            GameTestEvent.GameOver += TestGameOver;
            GameTestEvent.OnTimeUp += TimeUp;
            GameTestEvent.OutOfBounds += OutOfBounds;

            GameTestEvent.GameOverWithGift += GameOverWithGift;
            GameTestEvent.GameOverWithVideo += GameOverWithVideo;

            GameTestEvent.LevelComplete += LevelComplete;

            //=========== Subscribing to Events End ==========//
            com.apptutti.ad.SuperSDK.getInstance().init();
        }

        //====================================================//
        #region On frame methods
        public void Tick()
        {
            // These shortcuts work in every state: R restarts the current level with coins
            // reactivated, and Space forces an interstitial.
            if (Input.GetKeyDown(KeyCode.R))
            {
                RestartLevel(true);
            }
            if (Input.GetKeyDown(KeyCode.Space))
            {
                InterstitialAdShowTest();
            }

            switch (state)
            {
                case GameStates.Title:
                    if (Input.anyKeyDown)
                    {
                        Debug.Log("GameController - Tick - GameStates.Title");
                        menuHandler.PanelTitle.SetActive(false);
                        state = GameStates.WaitingToStart;
                        // Clears input for one frame so the key that left the title is not read
                        // again by later checks in this frame.
                        Input.ResetInputAxes();
                        // Called directly, so this Tick already reaches Playing and the
                        // WaitingToStart case is skipped on this path.
                        StartingState();
                    }
                    break;

                case GameStates.WaitingToStart:
                    // Reached after RestartState; play resumes on this Tick.
                    StartingState();
                    break;

                case GameStates.Playing:
                    UpdatePlaying();
                    break;

                case GameStates.GameOver:
                    UpdateGameOver();
                    break;
                default:
                    // Only reached by a value outside the four defined states.
                    Assert.That(false);
                    break;
            }
        }
        #endregion

        //====================================================//
        #region Game States
        private void StartingState()
        {
            // Ball handle
            ball.ChangeState(BallStates.Start);

            // Punch cursor handle
            if (punchCursor.CurrentState == PunchStates.NotShown)
            {
                // Only a hidden cursor is set to rotate; a cursor in any other state is left as it
                // is.
                punchCursor.ChangeState(PunchStates.Rotate);
            }

            // InGameStart is started and, in the same call, replaced by the tutorial or timer
            // menu, so its Start and Stop both run.
            menuHandler.ChangeState(MenuStates.InGameStart);
            if (!PrefsCenter.IsTutorialPassed)
            {
                menuHandler.ChangeState(MenuStates.Tutorial);
            }
            else
            {
                menuHandler.ChangeState(MenuStates.InGameTimer);
            }
            state = GameStates.Playing;
            // Setting stateCheck here re-arms UpdateGameOver for the next game over.
            stateCheck = state;
        }

        private void UpdatePlaying()
        {
            // A press starts the power phase only while the cursor aims. The release below
            // fires the ball only from Power.
            if(punchCursor.CurrentState == PunchStates.Rotate && Input.GetMouseButtonDown(0))
            {
                punchCursor.ChangeState(PunchStates.Power);
            }
            if (Input.GetMouseButtonUp(0) && punchCursor.CurrentState == PunchStates.Power)
            {
                // Hiding the cursor before punching the ball means a second release cannot fire
                // until something sets the cursor back to Rotate.
                punchCursor.ChangeState(PunchStates.NotShown);
                ball.ChangeState(BallStates.Punched);
            }
        }

        private void UpdateGameOver()
        {
            // True only on the first GameOver Tick. For example, OutOfBounds sets state, the next
            // Tick raises GameOversCount from 7 to 8 once and syncs stateCheck, and later ticks do
            // nothing.
            if(state != stateCheck)
            {
                PrefsCenter.GameOversCount++;

                // The best score is only ever raised, never lowered.
                if (PrefsCenter.LvlBestScore < LevelScore)
                {
                    PrefsCenter.LvlBestScore = LevelScore;
                }
                ball.ChangeState(BallStates.Dead);
                punchCursor.ChangeState(PunchStates.NotShown);
                stateCheck = state;
            }
        }
        #endregion

        //====================================================//
        #region LevelComplete
        private void LevelComplete(bool isGroundTouch)
        {
            string strState = isGroundTouch ? "Hole in one" : "Chip in";
            strState = isGroundTouch ? "一杆进洞" : string.Empty;
            // A true isGroundTouch shows a fixed message; false passes an empty string to
            // ShowText.
            menuHandler.ChangeState(MenuStates.ShowText, strState);

            // Test levels only show the message; score, level and camera stay put.
            if (!levelManager.IsLevelTest)
            {
                // The state stays Playing. Score and level advance now, while the menu, cursor and
                // camera wait timeTxtState seconds so the message can be read.
                LevelScore++;
                levelManager.LevelNext();
                asyncProcessor.StartCoroutine(WaitAndLevelComplete(timeTxtState));
            }
        }

        private IEnumerator WaitAndLevelComplete(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            menuHandler.ChangeState(MenuStates.InGameStart);
            punchCursor.ChangeState(PunchStates.Rotate);
            cameraCtrl.MoveToCurrentLevel();
        }
        #endregion

        //====================================================//
        #region GameOver

        private void RestartGame()
        {
            LevelScore = 1;
            levelManager.RestartNewGame();
            RestartState();
            // The camera is reset after the level manager has switched levels, so it targets the
            // new current level.
            cameraCtrl.SetToCurrentLevel();
        }

        private void RestartLevel(bool isReActiveCoin)
        {
            // Replays CurrentLevel and passes isReActiveCoin on to the level manager unchanged.
            levelManager.RestartLevel(levelManager.CurrentLevel, isReActiveCoin);
            RestartState();
        }

        private void RestartState()
        {
            // Leaves stateCheck untouched; StartingState updates both fields on the next Tick.
            state = GameStates.WaitingToStart;
            ball.ChangeState(BallStates.Start);
            punchCursor.ChangeState(PunchStates.NotShown);
            menuHandler.ChangeState(MenuStates.InGameStart);
        }

        private void GameOverFromClose()
        {
            // Unlike OutOfBounds and TimeUp, this path shows the menu at once, without text, sound
            // or the rate-us and revive checks.
            state = GameStates.GameOver;

            if (settings.IsInterAdWhenBtnClose)
            {
                InterstitialAdShow();
            }

            // The bonuses setting becomes the single argument of the GameOver menu state.
            if (settings.IsBonusesInMenuGameover)
            {
                menuHandler.ChangeState(MenuStates.GameOver, true);
            }
            else
            {
                menuHandler.ChangeState(MenuStates.GameOver, false);
            }
        }

        private void OutOfBounds()
        {
            menuHandler.ChangeState(MenuStates.ShowText, "出界");
            // A missing clip just skips the sound.
            if (settings.ClipGameOver != null)
            {
                menuHandler.AudioSource.PlayOneShot(settings.ClipGameOver, settings.VolumeGameOver);
            }
            state = GameStates.GameOver;
            asyncProcessor.StartCoroutine(WaitAndBeforeGameOverMenus(timeTxtState));

        }

        private void TimeUp()
        {
            menuHandler.ChangeState(MenuStates.ShowText, "时间到了");
            if (settings.ClipGameOver != null)
            {
                menuHandler.AudioSource.PlayOneShot(settings.ClipGameOver, settings.VolumeGameOver);
            }
            state = GameStates.GameOver;
            asyncProcessor.StartCoroutine(WaitAndBeforeGameOverMenus(timeTxtState));
        }

        private IEnumerator WaitAndBeforeGameOverMenus(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);

            // The flag makes the choices exclusive, in priority order: rate-us, then revive video,
            // then an interstitial plus the game-over menu.
            bool isMenuStateSelect = false;
            // GameOversCount already includes this loss, because UpdateGameOver ran on the first
            // Tick after the state change, long before the delay ends. Rate-us is offered at most
            // once, since IsRateUs is saved as true.
            if (PrefsCenter.GameOversCount >= InitDataObj.Rate.showAfter &&
                !PrefsCenter.IsRateUs &&
                !isMenuStateSelect &&
                InitDataObj.Rate.isEnabled)
            {
                menuHandler.ChangeState(MenuStates.RateUs);
                PrefsCenter.IsRateUs = true;
                isMenuStateSelect = true;
            }
            // A revive needs LevelScore of at least revivePassedLevel and enough game overs since
            // the last offer. For example, reviveShowEvery 3, reviveCount 5 and GameOversCount 8
            // give a gap of 3, so the offer shows and reviveCount becomes 8.
            if (LevelScore >= InitDataObj.Ads.revivePassedLevel &&
                !isMenuStateSelect &&
                InitDataObj.Ads.isUnityEnabled &&
                Mathf.Abs(PrefsCenter.GameOversCount - reviveCount) >= InitDataObj.Ads.reviveShowEvery &&
                AdsCtrl.GetInstance().IsUnityAdsReady())
            {
                reviveCount = PrefsCenter.GameOversCount;
                menuHandler.ChangeState(MenuStates.Revive4Video);
                isMenuStateSelect = true;
            }
            if (!isMenuStateSelect)
            {
                InterstitialAdShow();
            }
            if (!isMenuStateSelect)
            {
                // This path always passes true for bonuses; only GameOverFromClose reads
                // IsBonusesInMenuGameover.
                menuHandler.ChangeState(MenuStates.GameOver, true);
            }
        }

        private void InterstitialAdShow() 
        {
            // With interAdChance 2, interAdCount 10 and GameOversCount 12 the gap is 2, so the ad
            // shows and the baseline moves to 12; at a count of 11 nothing shows.
            if (Mathf.Abs(PrefsCenter.GameOversCount - interAdCount) >= InitDataObj.Ads.interAdChance &&
                InitDataObj.Ads.isAdmobEnabled)
            {
                AdsCtrl.GetInstance().AdmobShowinterstitial();
                interAdCount = PrefsCenter.GameOversCount;
            }
        }

        private void InterstitialAdShowTest()
        {
            Debug.Log("InterstitialAdShowTest".StrColored(DebugColors.lime));
            // Skips both the game-over gap and the Admob-enabled check.
            AdsCtrl.GetInstance().AdmobShowinterstitial();
        }
        #endregion

        //====================================================//
        #region Test Events
        private void NewSpot()
        {
            // Readies a fresh shot without touching score or level and goes straight to the timer
            // menu, skipping InGameStart.
            ball.ChangeState(BallStates.Start);
            punchCursor.ChangeState(PunchStates.Rotate);
            menuHandler.ChangeState(MenuStates.InGameTimer);
        }

        private void TestRestartLevel()
        {
            RestartLevel(true);
        }

        private void TestGameOver()
        {
            // The menu changes first; UpdateGameOver then runs its bookkeeping on the next Tick.
            menuHandler.ChangeState(MenuStates.GameOver);
            state = GameStates.GameOver;
        }

        private void GameOverWithGift()
        {
            PrefsCenter.GiftCount = PrefsCenter.GameOversCount - 100;
            menuHandler.ChangeState(MenuStates.GameOver, true);
            state = GameStates.GameOver;
        }

        private void GameOverWithVideo()
        {
            PrefsCenter.RewVideoCount = PrefsCenter.GameOversCount - 100; // for show reward now
            menuHandler.ChangeState(MenuStates.GameOver, true);
            state = GameStates.GameOver;
        }
        #endregion
        //===============================Test End==============================//
    }
}
