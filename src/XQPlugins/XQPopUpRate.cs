/*
 * Groups small outward actions in one lazily made, shared instance. It opens the Google Play page,
 * an App Store page or any link through Application.OpenURL, and shows a toast through
 * AndroidHandle.
 */
using UnityEngine;

namespace XQPlugins
{
    /// <summary>
    /// 评价、商店链接、更多游戏与提示
    /// </summary>
    public class XQPopUpRate
    {
        static XQPopUpRate _instance = null;

        public static XQPopUpRate instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new XQPopUpRate();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Marks the game rated and opens its store page.
        /// </summary>
        public void openRate()
        {
            // rated is set before the store page opens, so the game counts as rated even if the
            // user leaves without rating.
            XQOtherSave.instance.rated = true;
            Application.OpenURL("market://details?id=" + Application.identifier);
        }

        public void openiTunesLink(string appId)
        {
            Application.OpenURL("https://itunes.apple.com/app/id" + appId);
        }

        public void openMoreGame(string url)
        {
            Application.OpenURL(url);
        }

        public void showToast(string text)
        {
            AndroidHandle.Call("Other_showToast", text);
        }
    }
}
