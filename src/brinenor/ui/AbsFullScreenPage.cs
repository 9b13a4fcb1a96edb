/*
 * Base for full-screen pages; showing one makes SdUIManager close the dialogs and full-screen page
 * before it.
 */
namespace brinenor.ui
{

    public abstract class AbsFullScreenPage : AbsPage
    {
        public AbsFullScreenPage(UILife life, bool hasTopbar, string prefabName)
            : base(life, PageType.FullScreen, hasTopbar, prefabName)
        {
        }
    }
}
