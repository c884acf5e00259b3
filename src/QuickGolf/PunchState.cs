namespace QuickGolf
{
    /// <summary>
    /// Base for punch cursor states; Update is required, Start and Stop are optional no-ops.
    /// </summary>
    public abstract class PunchState
    {
        protected PunchCursor punchCursor;

        public abstract void Update();

        public PunchState(PunchCursor punchCursor)
        {
            this.punchCursor = punchCursor;
        }

        public virtual void Start() { }
        public virtual void Stop() { }
    }
}
