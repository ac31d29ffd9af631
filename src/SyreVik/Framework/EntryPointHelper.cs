using UnityEngine;

namespace SyreVik.Framework
{
    /// <summary>
    /// Forwards game events to the current entry point, if one is set.
    /// </summary>
    public class EntryPointHelper : Object
    {
        /// <summary>
        /// Holds one entry point at a time; setting a new one replaces the old, and passing null
        /// turns sending off.
        /// </summary>
        static BaseEntryPoint sCurrentEntryPoint;

        public static void SetCurrentEntry( BaseEntryPoint entry )
        {
            sCurrentEntryPoint = entry;
        }

        public static void SendEvent( EntryEvent eventEnum, object data )
        {
            // Events sent while no entry point is set are dropped silently, not queued.
            if( sCurrentEntryPoint == null )
            {
                return;
            }

            sCurrentEntryPoint.HandleEvent( eventEnum, data );
        }
    }
}
