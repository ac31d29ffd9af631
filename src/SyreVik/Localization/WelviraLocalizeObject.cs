using UnityEngine;

namespace SyreVik.Localization
{
    /// <summary>
    /// 本地化物件
    /// </summary>
    public class WelviraLocalizeObject : MonoBehaviour
    {
        /// <summary>
        /// 語系變更Callback
        /// </summary>
        public LanguageChangedCallBack OnLanguageChangedCB;

        /// <summary>
        /// 本地化key (字串轉換用)
        /// </summary>
        public string LocalizeKey = string.Empty;

        /// <summary>
        /// Awake
        /// </summary>
        private void Awake()
        {
            //加入本地化物件
            WelviraLocalization.instance.AddListener(this);
            //OnInit
            OnInit();
        }

        /// <summary>
        /// 調用於物件被刪除
        /// </summary>
        private void OnDestroy()
        {
            //移除本地化物件
            WelviraLocalization.instance.RemoveListener(this);
        }

        /// <summary>
        /// Runs from Awake right after registering, so a subclass can assume it is already
        /// listening for language changes when it sets up.
        /// </summary>
        protected virtual void OnInit()
        {
        }

        /// <summary>
        /// 調用於語系變更
        /// </summary>
        /// <param name="language">語系代碼</param>
        public virtual void OnLanguageChanged(string language)
        {
            //語言變更Callback
            if (OnLanguageChangedCB != null)
            {
                // Only this listener is told; it gets no language code, so it must read the
                // current language itself.
                OnLanguageChangedCB();
            }
        }

        /// <summary>
        /// 語系變更Callback
        /// </summary>
        public delegate void LanguageChangedCallBack();
    }
}
