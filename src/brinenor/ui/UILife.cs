namespace brinenor.ui
{
    /// <summary>
    /// GLOBAL pages survive level loads; LOCAL pages are dropped by SdUIManager.ClearOnLoading.
    /// </summary>
    public enum UILife
    {
        GLOBAL,
        LOCAL
    }
}
