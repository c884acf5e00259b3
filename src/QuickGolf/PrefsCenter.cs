/*
 * Nothing is cached, so every read sees the latest write. The key names come from Constants. A key
 * that was never set reads as 0, an empty string or false, so a fresh start has zero coins and no
 * theme; ThemesController compares CurrentTheme with string.Empty for that case.
 */
using UnityEngine;

namespace QuickGolf
{
    /// <summary>
    /// Saved values, each read and written straight through PlayerPrefs.
    /// </summary>
    public static class PrefsCenter
    {
        /// <summary>
        /// Nothing here stops the count from going below zero; MenuStateTheme checks the price
        /// before it subtracts.
        /// </summary>
        public static int CoinsCount
        {
            get { return PlayerPrefs.GetInt(Constants._coinsCount); }
            set { PlayerPrefs.SetInt(Constants._coinsCount, value); }
        }
        public static int GameOversCount
        {
            get { return PlayerPrefs.GetInt(Constants._gameOversCount); }
            set { PlayerPrefs.SetInt(Constants._gameOversCount, value); }
        }
        public static int LvlBestScore
        {
            get { return PlayerPrefs.GetInt(Constants._lvlBestScore); }
            set { PlayerPrefs.SetInt(Constants._lvlBestScore, value); }
        }
        public static int GiftCount
        {
            get { return PlayerPrefs.GetInt(Constants._giftCount); }
            set { PlayerPrefs.SetInt(Constants._giftCount, value); }
        }
        public static int RewVideoCount
        {
            get { return PlayerPrefs.GetInt(Constants._rewVideoCount); }
            set { PlayerPrefs.SetInt(Constants._rewVideoCount, value); }
        }
        /// <summary>
        /// Holds the theme name as the menu item writes it; code that compares it lower-cases both
        /// sides.
        /// </summary>
        public static string CurrentTheme
        {
            get { return PlayerPrefs.GetString(Constants._currentTheme); }
            set { PlayerPrefs.SetString(Constants._currentTheme, value); }
        }
        public static bool IsRateUs
        {
            get { return PlayerPrefsX.GetBool(Constants._isRateUs); }
            set { PlayerPrefsX.SetBool(Constants._isRateUs, value); }
        }
        public static bool IsSoundOn
        {
            get { return PlayerPrefsX.GetBool(Constants._isSoundOn); }
            set { PlayerPrefsX.SetBool(Constants._isSoundOn, value); }
        }
        /// <summary>
        /// Reads false until something sets it, so a fresh start counts as a first entry.
        /// </summary>
        public static bool IsNotFirstEnter
        {
            get { return PlayerPrefsX.GetBool(Constants._isNotFirstEnter); }
            set { PlayerPrefsX.SetBool(Constants._isNotFirstEnter, value); }
        }
        /// <summary>
        /// MenuStateTutorial sets this when the first release of the mouse button ends the
        /// tutorial; it is false until then.
        /// </summary>
        public static bool IsTutorialPassed
        {
            get { return PlayerPrefsX.GetBool(Constants._isTutorialPassed); }
            set { PlayerPrefsX.SetBool(Constants._isTutorialPassed, value); }
        }
    }
}
