/*
 * Shows or hides a "more games" button using a link fetched from a server and cached in a static
 * field, so it survives later instances of this component. On Awake, if no link is cached, the
 * button is hidden and a request is sent. The callback keeps the response text only if it has at
 * least 5 characters and does not contain "no_show". It then calls show when the main UI is on the
 * Cover screen. show and hide toggle the button, and show also picks the Chinese or English image
 * from the configured language; a click hands the cached link to the rate popup.
 */
using UnityEngine;
using System;
using BestHTTP;
using UnityEngine.UI;

namespace XQPlugins
{
    public class XQMoreGame : MonoBehaviour
    {

        /// <summary>
        /// Null until a response passes the checks in GetMoreGamesUrlCB; once set, later Awake
        /// calls skip the request and show the button at once.
        /// </summary>
        static public string url = null;
        public Button m_ButtonMoreGame;
        public Image m_ImageCN;
        public Image m_ImageEN;
        public static XQMoreGame _instance;

        /// <summary>
        /// Never creates an instance, so this is null until some XQMoreGame has run Awake.
        /// </summary>
        public static XQMoreGame instance
        {
            get
            {
                return _instance;
            }
        }

        void Awake()
        {
            _instance = this;
            if (string.IsNullOrEmpty(url))
            { //检查是否已有缓存，否则向服务器请求
                m_ButtonMoreGame.gameObject.SetActive(false);
                // The button stays hidden here; only the callback path or a later show call can
                // reveal it.
                XQADNet.instance.GetMoreGamesUrl(GetMoreGamesUrlCB);
            }
            else
            {
                if (!m_ButtonMoreGame.gameObject.activeSelf)
                {
                    m_ButtonMoreGame.gameObject.SetActive(true);
                }
                // Each image is active only on an exact language match, so a language other than
                // CN or EN leaves both images hidden.
                m_ImageCN.gameObject.SetActive(XQPluginsConfig.ConfigLanguage.CN == XQPluginsConfig.nLanguage);
                m_ImageEN.gameObject.SetActive(XQPluginsConfig.ConfigLanguage.EN == XQPluginsConfig.nLanguage);
            }
        }

        //保存请求的链接
        void GetMoreGamesUrlCB(HTTPRequest request, HTTPResponse response)
        {
            if (request.State == HTTPRequestStates.Finished)
            {
                string str = response.DataAsText;
                if (string.IsNullOrEmpty(str))
                {
                    return;
                }
                // For example a body of "abc" (length 3) is rejected and url stays null, so the
                // button remains hidden.
                if(str.Length < 5)
                {
                    return;
                }
                if(str.Contains("no_show"))
                {
                    return;//链接表示不显示
                }
                url = str;
                // If the main UI is not on the Cover screen, the link is still stored, but the
                // button stays hidden until show is called.
                if (MainUIManager.instance && MainUIManager.MainUIState.Cover == MainUIManager.instance._MainUIState)
                {//第一次进入网络数据请求回来会调用该函数。
                    show();
                }
            }
            else
            {
                //请求失败
            }
        }

        //按键
        public void onClick()
        {
            XQPopUpRate.instance.openMoreGame(url);
        }

        //显示
        public void show()
        {
            //如果链接为空，则保持不显示，否则显示更多游戏键
            if (string.IsNullOrEmpty(url))
            {
                if (m_ButtonMoreGame.gameObject.activeSelf)
                {
                    m_ButtonMoreGame.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!m_ButtonMoreGame.gameObject.activeSelf)
                {
                    m_ButtonMoreGame.gameObject.SetActive(true);
                }
                m_ImageCN.gameObject.SetActive(XQPluginsConfig.ConfigLanguage.CN == XQPluginsConfig.nLanguage);
                m_ImageEN.gameObject.SetActive(XQPluginsConfig.ConfigLanguage.EN == XQPluginsConfig.nLanguage);
            }
        }

        //隐藏
        public void hide()
        {
            if (m_ButtonMoreGame.gameObject.activeSelf)
            {
                m_ButtonMoreGame.gameObject.SetActive(false);
            }
        }
    }
}
