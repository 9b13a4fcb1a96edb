namespace Util
{
    /// <summary>
    /// A timed job run by TimeEventManager: Update each frame until it is handled or cancelled.
    /// </summary>
    public interface ITimeEvent
    {
        bool IsCancel { get; }
        bool IsHandled { get; }
        void Update();
        void Cancel();
        void Pause();
        void Resume();
    }
}
