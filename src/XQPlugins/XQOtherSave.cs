/*
 * Keeps two persisted values, an app version string and a "rated" flag, in ObscuredPrefs behind a
 * lazily created singleton. The constructor loads both values into an in-memory struct. The
 * getters read only that copy, and each setter updates the copy, then writes and saves the prefs
 * straight away.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace XQPlugins
{
    public class XQOtherSave
    {
        private struct XQOtherSaveKey
        {
            public const string nKeyVersion = "Version";
            public const string nKeyRated = "Rated";
        }
        public struct XQOtherSaveData
        {
            public string nVersion;
            public bool nRated;
        }
        /// <summary>
        /// In-memory copy of the stored values; changes made to the prefs by other code are not
        /// seen until loadData runs again.
        /// </summary>
        XQOtherSaveData m_Data;

        private static XQOtherSave _instance = null;
        public static XQOtherSave instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new XQOtherSave();
                }
                return _instance;
            }
        }

        public XQOtherSave()
        {
            m_Data = new XQOtherSaveData();
            loadData();
        }

        public void loadData()
        {
            // When a key is absent the defaults apply, "6.2.1" for the version and false for
            // rated.
            m_Data.nVersion = ObscuredPrefs.GetString(XQOtherSaveKey.nKeyVersion, "6.2.1");
            m_Data.nRated = ObscuredPrefs.GetBool(XQOtherSaveKey.nKeyRated, false);
        }
        //评分系统相关内容
        public bool rated
        {
            get
            {
                return m_Data.nRated;
            }
            set
            {
                // The copy is updated before the write, so the getter returns the new value even
                // if saving fails to persist it.
                m_Data.nRated = value;
                ObscuredPrefs.SetBool(XQOtherSaveKey.nKeyRated, m_Data.nRated);
                ObscuredPrefs.Save();
            }
        }
        public string version
        {
            get
            {
                return m_Data.nVersion;
            }
            set
            {
                m_Data.nVersion = value;
                ObscuredPrefs.SetString(XQOtherSaveKey.nKeyVersion, m_Data.nVersion);
                ObscuredPrefs.Save();
            }
        }
    }
}
