/*
 * Moves the camera over the current level's root. Initialize places it at once, and
 * MoveToCurrentLevel tweens there over the set time with DOTween, keeping the camera's own z. Tick
 * does nothing.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Zenject;

namespace QuickGolf
{
    /// <summary>
    /// Keeps the camera over the current level, at once or with a move.
    /// </summary>
    public class CameraCtrl : IInitializable, ITickable
    {
        Settings settings;
        LevelsManager levels;

        [Serializable]
        public class Settings
        {
            [SerializeField] private Transform cameraTrans;
            [SerializeField] private float moveTime;

            public Transform CameraTrans { get { return cameraTrans; } }
            public float MoveTime { get { return moveTime; } }
        }

        public CameraCtrl(Settings settings, LevelsManager levels)
        {
            this.settings = settings;
            this.levels = levels;
        }

        public void Initialize()
        {
            SetToCurrentLevel();
        }

        public void Tick()
        {

        }

        public void SetToCurrentLevel()
        {
            // Jumps without a tween; runs at Initialize, so LevelsManager must already point at a
            // valid level.
            settings.CameraTrans.SetPos2D(levels.CurrentLevel.LevelTrans.position);
        }

        public void MoveToCurrentLevel()
        {
            var pos = levels.CurrentLevel.LevelTrans.position;
            // Only x and y follow the level; z stays so the camera keeps its distance from the
            // scene.
            settings.CameraTrans.DOMove(new Vector3(pos.x, pos.y, settings.CameraTrans.position.z), settings.MoveTime);
        }
    }
}
