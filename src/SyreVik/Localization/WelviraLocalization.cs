using System.Collections.Generic;
using UnityEngine;

namespace SyreVik.Localization
{
    /// <summary>
    /// Keeps the current language and the live localize objects, and tells each of them when the
    /// language changes.
    /// </summary>
    public class WelviraLocalization
    {
        /// <summary>
        /// The one instance, shared by every localize object.
        /// </summary>
        public static readonly WelviraLocalization instance = new WelviraLocalization();

        private string mCurrentLanguage = WelviraLanguageKey.ENGLISH;
        private List<WelviraLocalizeObject> mListeners = new List<WelviraLocalizeObject>();

        /// <summary>
        /// One of the WelviraLanguageKey values. Setting it calls OnLanguageChanged on every live
        /// listener.
        /// </summary>
        public string currentLanguage
        {
            get
            {
                return mCurrentLanguage;
            }
            set
            {
                mCurrentLanguage = value;

                // A copy, so listeners may add or remove themselves while being told.
                foreach (WelviraLocalizeObject listener in mListeners.ToArray())
                {
                    listener.OnLanguageChanged(mCurrentLanguage);
                }
            }
        }

        public void AddListener(WelviraLocalizeObject listener)
        {
            mListeners.Add(listener);
        }

        public void RemoveListener(WelviraLocalizeObject listener)
        {
            mListeners.Remove(listener);
        }
    }
}
