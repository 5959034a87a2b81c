using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace XQPlugins
{
    public class XQDeviceInfo : MonoBehaviour
    {
        static XQDeviceInfo _instance;
        //iOS Other
        [DllImport("__Internal")]
        private static extern void Other_getAddress();
        [DllImport("__Internal")]
        private static extern void _openEmail(string email);

        public static XQDeviceInfo instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("XQDeviceInfo").AddComponent<XQDeviceInfo>();
                }
                return _instance;
            }
        }

        void Awake()
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }

        public void getAddress()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }
            if (XQPluginsConfig.bDebugView)
            {
                GUILog.instance.Log("getAddress");
            }
#if UNITY_EDITOR
#elif UNITY_ANDROID
            AndroidHandle.Call("Other_getAddress");
#elif UNITY_IPHONE
            Other_getAddress();
#endif
        }
    
        public void openEmail(string email)
        {
#if UNITY_EDITOR
#elif UNITY_ANDROID
            AndroidHandle.Call("Info_openEmail",email);
#elif UNITY_IPHONE
            _openEmail(email);
#endif
        }
    
        

        //----------------------callBack--------------------------
        public void callback_AddressInfo(String str)
        {
            //	Core|Gangwon-do|Chuncheon-si
            Debug.Log("callback_AddressInfo = " + str);
            string[] strArray = str.Split('|');
            if (strArray.Length != 3)
            {
                return;
            }
            if (strArray[0].Length != 2)
            {
                return;
            }
            Location.instance.SetCountry(strArray[0]);
            Location.instance.SetProvince(strArray[1]);
            Location.instance.SetCity(strArray[2]);
            //获取城市则更新排行榜数据
            AspNet.instance.LSK_UpdateUser(AspNetSave.instance.userID, Location.instance.GetCountry(), Location.instance.GetProvince(), Location.instance.GetCity(), GameSave_NGUI.instance.getTotleScore());
            Debug.Log("callback_AddressInfo = " + str + " - end");
        }

        //----------------------Other--------------------------
        bool m_bDidReceiveMemoryWarning = false;
        public bool isMemoryWarning
        {
            get
            {
                return m_bDidReceiveMemoryWarning;
            }
        }
        void callback_DidReceiveMemoryWarning()
        {
            if (m_bDidReceiveMemoryWarning)
            {
                return;
            }
            PlayerPrefs.SetInt("MemoryWarn", 1);
            FpsDisplay.didReceiveMemoryWarning();
            m_bDidReceiveMemoryWarning = true;
        }
    }
}
