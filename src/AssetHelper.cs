using UnityEngine;

public class AssetHelper
{
	public AssetHelper ()
	{
	}

    /// <value>The streaming assets path.</value>

	public static string StreamingAssetsPath{
		get{

            string tempPath = string.Empty;
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    tempPath = "jar:file://" + Application.dataPath + "!/assets/";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    tempPath = "file://" + Application.dataPath + "/Raw/";
				break;
                default:
				tempPath = "file://" + Application.dataPath + "/StreamingAssets/";
				break;
			}
			return tempPath;
		}

	}
}
