/*
 * Names shared by the UI system: the resource path of the UI root prefab, the root's tag, and the
 * node names for each layer.
 */
namespace Song.Unity.UI
{
    public class UIDefine
    {
        public const string SYS_PATH_UIROOT = "Prefabs/UIPrefab/UI Root";
        public const string SYS_TAG_UIROOT = "UIRoot";
        public const string SYS_NORMAL_NODE = "Normal";
        public const string SYS_FIXED_NODE = "Fixed";
        public const string SYS_POPUP_NODE = "PopUp";
        public const string SYS_SCRIPTMANAGER_NODE = "_ScriptMgr";
        public const string SYS_TOPCAMERA = "TopCamera";
    }
}
