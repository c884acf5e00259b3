using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace QuickGolf
{
    /// <summary>
    /// Holds the levels and the current one, and puts a level back to its start: flag collider
    /// on, coins shown again when asked, ball on the tee at rest.
    /// </summary>
    public class LevelsManager : IInitializable, ITickable
    {
        Settings settings;
        Ball ball;
        int levelIndex;

        [Serializable]
        public class Settings
        {
            [SerializeField] private List<Level> levels;
            [SerializeField] private bool isLevelTest;

            public List<Level> Levels { get { return levels; } }
            public bool IsLevelTest { get { return isLevelTest; } }
        }

        [Serializable]
        public class Level
        {
            [SerializeField] private Transform levelTrans;
            [SerializeField] private Transform ballPos;
            [SerializeField] private Collider2D flag;
            [SerializeField] private List<Coin> coins;
            [SerializeField] private int coinsChipIn;

            public Transform LevelTrans { get { return levelTrans; } }
            public Vector3 BallPos { get { return ballPos.position; } }
            public Collider2D Flag { get { return flag; } }
            public List<Coin> Coins { get { return coins; } }
            public int CoinsChipIn { get { return coinsChipIn; } }
        }

        [Serializable]
        public class Coin
        {
            [SerializeField] private Transform coinTrans;
            [SerializeField] private int value;

            public Transform CoinTrans { get { return coinTrans; } }
            public int Value { get { return value; } }
        }

        public LevelsManager(Settings settings, Ball ball)
        {
            this.settings = settings;
            this.ball = ball;
        }

        public Level CurrentLevel { get { return settings.Levels[levelIndex]; } }
        public bool IsLevelTest { get { return settings.IsLevelTest; } }

        public void Initialize()
        {
            RestartNewGame();
        }

        public void Tick()
        {

        }

        /// <summary>
        /// Moves on to the next level, and after the last one back to the first.
        /// </summary>
        public void LevelNext()
        {
            levelIndex = (levelIndex + 1) % settings.Levels.Count;
            RestartLevel(CurrentLevel, true);
        }

        /// <summary>
        /// Resets every level, then leaves the ball on the first one.
        /// </summary>
        public void RestartNewGame()
        {
            levelIndex = 0;
            foreach (var level in settings.Levels)
            {
                RestartLevel(level, true);
            }
            RestartLevel(CurrentLevel, true);
        }

        /// <summary>
        /// Places the ball directly and never changes its state, since BallStatePunched.Stop
        /// calls this.
        /// </summary>
        public void RestartLevel(Level level, bool isReActiveCoin)
        {
            level.Flag.enabled = true;
            if (isReActiveCoin)
            {
                foreach (var coin in level.Coins)
                {
                    coin.CoinTrans.gameObject.SetActive(true);
                }
            }
            ball.CoinsChipIn = level.CoinsChipIn;

            ball.RigidBall.isKinematic = true;
            ball.RigidBall.velocity = Vector2.zero;
            ball.TransBall.SetPos2D(new Vector2(level.BallPos.x, level.BallPos.y + ball.Radius / 2));
        }
    }
}
