using System.Collections;

namespace brinenor.scene
{
    /// <summary>
    /// One loading step: Excec runs it, GetProgress reports 0 to 1, GetWeight is its share.
    /// </summary>
    public interface IProcess
    {
        IEnumerator Excec();
        float GetProgress();
        int GetWeight();
    }
}
