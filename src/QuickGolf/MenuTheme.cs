using UnityEngine;

namespace QuickGolf
{
    /// <summary>
    /// A theme's item in the themes menu; its children named after the States show which one
    /// holds.
    /// </summary>
    public class MenuTheme
    {
        public enum States
        {
            Active,
            Select,
            NeedCoins
        }

        private Transform item;

        public MenuTheme(Transform item)
        {
            this.item = item;
        }

        public string Name { get { return item.name; } }

        public void ChangeState(States state)
        {
            foreach (Transform child in item)
            {
                child.gameObject.SetActive(child.name == state.ToString());
            }
        }
    }
}
