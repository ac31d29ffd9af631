using UnityEngine;

namespace SyreVik.Framework
{
    /// <summary>
    /// Hands out the framework services. Each one lives as a component on a single GameObject that
    /// survives level loads, so every caller gets the same instance.
    /// </summary>
    public static class GameManager
    {
        private static GameObject sFrameworkObject;

        /// <summary>
        /// Returns the one T, adding it on first use. If the holder object was destroyed (Unity null),
        /// a new holder is made and the services start again from scratch.
        /// </summary>
        public static T GetFramework<T>() where T : GameFramework
        {
            if (sFrameworkObject == null)
            {
                sFrameworkObject = new GameObject("GameManager");
                Object.DontDestroyOnLoad(sFrameworkObject);
            }

            T framework = sFrameworkObject.GetComponent<T>();
            if (framework == null)
            {
                framework = sFrameworkObject.AddComponent<T>();
            }
            return framework;
        }
    }
}
