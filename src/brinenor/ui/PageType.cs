/*
 * Lists the three kinds a page can be, by name.
 */
namespace brinenor.ui
{
    public enum PageType
    {
        FullScreen,
        Dialogue,
        Anchor
    }
}
