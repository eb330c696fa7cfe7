namespace ZenreVia.MapTool {
    /// <summary>
    /// The interface colours stored in Preferences; Preferences.GetColour maps each to its value.
    /// </summary>
    public enum ColourPref {
        PRIMARY,
        SECONDARY,
        TERTIARY,
        TEXT0,
        TEXT1,
        GRID
    }
}
