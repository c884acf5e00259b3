namespace QuickGolf
{
    /// <summary>
    /// Rich-text colour names for StrColored.
    /// </summary>
    public enum DebugColors
    {
        lime
    }
}
