/*
 * Base for each menu screen: MenuHandler calls Start on entry, Update every Tick and Stop on
 * leaving.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuickGolf
{
    public abstract class MenuState
    {
        protected MenuHandler menuHandler;

        public abstract void Start();

        public MenuState(MenuHandler menuHandler)
        {
            this.menuHandler = menuHandler;
        }

        public virtual void StartWithCoroutine(){ }
        public virtual void Update(){ }
        public virtual void Stop(){ }
    }
}
