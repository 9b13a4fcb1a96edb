namespace brinenor.scene
{
    /// <summary>
    /// 场景名
    /// </summary>
    public class SceneName
    {
        /// <summary>
        /// 主场景
        /// </summary>
        public const string main = "playing";
    }
}
