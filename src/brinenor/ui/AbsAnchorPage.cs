/*
 * Base for Anchor pages without a top bar, which SdUIManager shows without closing other pages.
 */
namespace brinenor.ui
{

    public abstract class AbsAnchorPage : AbsPage
    {
        public AbsAnchorPage(UILife life, string prefabName)
            : base(life, PageType.Anchor, false, prefabName)
        {
        }
    }
}
