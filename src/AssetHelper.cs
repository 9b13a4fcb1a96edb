/*
 * Builds a slash-terminated file URL to the platform's streaming assets folder, so a file name can
 * be appended directly.
 */
using UnityEngine;

public class AssetHelper
{
	public AssetHelper ()
	{
	}

    /// <value>The streaming assets path.</value>

	public static string StreamingAssetsPath{
		get{

            string path = string.Empty;
            // Android reads inside the APK through the jar: scheme, iOS uses the Raw folder, and
            // every other platform uses StreamingAssets under dataPath.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    path = "jar:file://" + Application.dataPath + "!/assets/";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    path = "file://" + Application.dataPath + "/Raw/";
				break;
                default:
				path = "file://" + Application.dataPath + "/StreamingAssets/";
				break;
			}
			return path;
		}

	}
}
