namespace brinenor.ui
{
    /// <summary>
    /// A part of a page that follows the page's show, close and per-frame update.
    /// </summary>
    public interface IWidget
    {
        void OnPageShow();
        void OnPageClose();
        void Update();
    }
}
