namespace TouchKeyboard
{
    /// <summary>
    /// The type field of a keymap line: how a button runs its keys (shared/keymap-format.md).
    /// </summary>
    public enum MacroType
    {
        Normal = 0,
        Hold = 1,
        YScratch = 2,
        XScratch = 3,
        XLock = 4,
        YLock = 5,
        Flick = 6,
        Toggle = 7,
        Switch = 8,
        Space = 9
    }
}
