/*
 * Applies a colour theme to the scene. SetTheme reads a sky vector, a building vector and a road
 * colour from ThemeColorConfig for RED, YELLOW or BLUE. It writes the sky vector into three shader
 * floats on the sky material. It then passes the building and road values to whichever object owns
 * the maps. Start looks up the sky renderer by object name when none is assigned in the inspector.
 */
using DorraTo.UnityExtension;
using UnityEngine;

public class ColorThemeManager : Song.Unity.SingletonScript<ColorThemeManager>
{
    public Renderer skyRenderer;

    private TimeAcc duration = new TimeAcc(5f);

    private int idx = 0;

    // Use this for initialization
    void Start()
    {
        if (!skyRenderer)
        {
            GameObject skyObj = GameObject.Find("skybox01");

            if (skyObj)
            {
                skyRenderer = skyObj.GetComponent<Renderer>();
            }
        }
    }

    public void SetTheme(ColorState color)
    {
        Vector3 skyColor = Vector3.zero;
        Vector3 buildingColor = Vector3.zero;
        Color roadColor = Color.white;
        Color grassColor = Color.white;

        // Any ColorState other than the three handled cases leaves this false, so neither the sky
        // nor the map is touched.
        bool setSuccess = true;

        switch (color)
        {
            case ColorState.RED:
                skyColor = ThemeColorConfig.Instance.skyRed;
                buildingColor = ThemeColorConfig.Instance.buildingRed;
                roadColor = ThemeColorConfig.Instance.roadRed; 
                break;

            case ColorState.YELLOW:
                skyColor = ThemeColorConfig.Instance.skyYellow;
                buildingColor = ThemeColorConfig.Instance.buildingYellow;
                roadColor = ThemeColorConfig.Instance.roadYellow;
                break;

            case ColorState.BLUE:
                skyColor = ThemeColorConfig.Instance.skyBlue;
                buildingColor = ThemeColorConfig.Instance.buildingBlue;
                roadColor = ThemeColorConfig.Instance.roadBlue;
                break;

            default:
                setSuccess = false;
                break;
        }

        if (setSuccess)
        {
            // The sky vector's x, y and z components each drive a separate scale property of the
            // sky shader.
            skyRenderer.GetMaterial().SetFloat("_FirstScale", skyColor.x);
            skyRenderer.GetMaterial().SetFloat("_SecondScale", skyColor.y);
            skyRenderer.GetMaterial().SetFloat("_ThirdScale", skyColor.z);
            // When the game was entered from launch, the current game mode owns the loaded maps;
            // otherwise StageManager does.
            if (Game.GlobalData.Instance.isFromLaunch)
            {
                Control.GameManager.Instance.currentGameMode.SetMapColor(buildingColor, roadColor);
            }
            else
            {
                StageManager.Instance.SetMapColor(buildingColor, roadColor);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
