namespace QuickGolf
{
    /// <summary>
    /// Shows a message, such as the hole's result or why the game is over.
    /// </summary>
    public class MenuStateShowText : MenuState
    {
        private string text;

        public MenuStateShowText(MenuHandler menuHandler, string text) : base(menuHandler)
        {
            this.text = text;
        }

        public override void Start()
        {
            menuHandler.TxtGameState.gameObject.SetActive(true);
            menuHandler.TxtGameState.text = text;
        }

        public override void Stop()
        {
            menuHandler.TxtGameState.gameObject.SetActive(false);
        }
    }
}
