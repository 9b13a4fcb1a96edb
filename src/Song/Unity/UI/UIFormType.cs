namespace Song.Unity.UI
{
    /// <summary>
    /// Where a form sits and how UIManager.Show treats the current page: a Page replaces the page,
    /// a Dialogue opens over it, Fixed and TopCamera forms stay out of the back chain.
    /// </summary>
    public enum UIFormType
    {
        Page,
        Dialogue,
        Fixed,
        TopCamera,
    }

    /// <summary>
    /// How a form is shown; each form sets it in Awake.
    /// </summary>
    public enum UIFormShowType
    {
        Normal,
        ReverseChange,
    }
}
