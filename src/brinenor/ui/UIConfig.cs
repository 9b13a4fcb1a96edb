/*
 * Maps a UI prefab name to a path under PrefabDir, adding a slash only when PrefabDir lacks one;
 * "Main" becomes "UI/Main".
 */
using System;

namespace brinenor.ui
{
    public class UIConfig
    {
        public const String PrefabDir = "UI/";
        
        public static String GetPrefabPath(String prefabName)
        {
            if (PrefabDir.EndsWith("/")){
                return String.Format("{0}{1}", PrefabDir, prefabName);
            }else{
                return String.Format("{0}/{1}", PrefabDir, prefabName);
            }
        }
    }
}
