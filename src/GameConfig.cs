/*
 * Gathers gameplay tuning values in one place. Const fields hold fixed numbers such as starting
 * coins, field of view and boost timing. Public static fields hold heights, distances and the test
 * flag, and any code may reassign them at run time. Getter-only properties return the speed
 * limits.
 */
using UnityEngine;
using jalriNor.Cs;

public class GameConfig : Singleton<GameConfig>
{
    public const int TutorCount = 3;
    public const int InitCoin = 0;
    public const int InitLife = 0;
    public const float gasAddSpeed = 1f;
    public const float InitFov = 60f; //初始视角
    public const float SpeedUpAdd = 15f;
    public const float SpeedUpDuration = 1f;
    public const float unVincibleDuration = 3f;//无敌持续时间


    /// <summary>
    /// 移动宽度
    /// </summary>
    public static float MOVE_WIDTH=4.5f;

    /// <summary>
    /// 障碍物高度
    /// </summary>
    public static float BARRIER_HEIGHT = 0f;

    /// <summary>
    /// 变色传送高度
    /// </summary>
    public static float CHANGE_HEIGHT = 0f;

    /// <summary>
    /// 移动的金币高度
    /// </summary>
    public static float MOVE_BALL_HEIGHT = 0f;

    /// <summary>
    /// 加速图标高度(加速道具)
    /// </summary> 
    public static float SPEED_HEIGHT = 0.15f;

    /// <summary>
    /// 最远看到 的场景
    /// </summary>
    public static Vector3 MAX_POS = new Vector3(10000,10000,10000);

    ////终点角标偏转角度
    public static Vector3 SPEED_ANGLE = new Vector3(0,0.3f,0);

    //超出摄像机视线距离处理障碍物
    public static float LOAD_DISTANCE = 400;
    public static float DecorMapLength=400;
    public static float PassReleaseDis = 100;

    /// <summary>
    /// 是否是测试模式
    /// </summary>
    public static bool isTest = false;

    /// <summary>
    /// 默认移动速度
    /// </summary>
    public static float Default_Move_Speed = 4.5f;

    /// <summary>
    /// MinSpeed and MaxSpeed are getter-only properties returning fixed values, so unlike the
    /// static fields they cannot be reassigned.
    /// </summary>
    public static float MinSpeed
    {
        get
        {
            return 40f;
        }
    }
    public static float MaxSpeed
    {
        get
        {
            return 75f;
        }
    }

    /// <summary>
    /// The boost ceiling is 10 above MaxSpeed, 75 + 10 = 85.
    /// </summary>
    public static float SpeedUpMax()
    {
        return GameConfig.MaxSpeed + 10;
    }

    public static float LevelUpAddSpeed
    {
        get
        {
            return 2.5f;
        }
    }
}
