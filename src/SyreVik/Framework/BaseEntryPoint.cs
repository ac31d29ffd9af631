namespace SyreVik.Framework
{
    /// <summary>
    /// Receives the events sent through EntryPointHelper while it is the current entry point.
    /// </summary>
    public abstract class BaseEntryPoint
    {
        public abstract void HandleEvent( EntryEvent eventEnum, object data );
    }
}
