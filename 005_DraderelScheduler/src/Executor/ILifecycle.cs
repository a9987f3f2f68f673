namespace Draderel.Scheduler.Executor
{
    /// <summary>
    /// A unit of work with a start and its creation and destruction steps around it.
    /// </summary>
    public interface ILifecycle
    {
        void OnCreate();

        int Start();

        void OnDestroy();
    }
}
