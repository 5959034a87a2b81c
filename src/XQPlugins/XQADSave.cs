/*
 * Keeps the ad-enabled flag in memory behind one lazily created instance, backed by ObscuredPrefs
 * with true as the default.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace XQPlugins
{
    public class XQADSave
    {
        private struct XQADSaveKey
        {
            public const string nKeyEnableAD = "EnableAD";
        }
        /// <summary>
        /// Cached copy: a pref written other than through the setter is not seen by this instance.
        /// </summary>
        bool m_EnableAD;

        private static XQADSave _instance = null;
        public static XQADSave instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new XQADSave();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Read once here; the setter writes through and saves straight away.
        /// </summary>
        public XQADSave()
        {
            // With no saved key, ads start enabled, so a player with no save has ads on.
            m_EnableAD = ObscuredPrefs.GetBool(XQADSaveKey.nKeyEnableAD, true);
        }

        //去广告后为false
        public bool enableAD
        {
            get
            {
                return m_EnableAD;
            }
            set
            {
                m_EnableAD = value;
                ObscuredPrefs.SetBool(XQADSaveKey.nKeyEnableAD, m_EnableAD);
                ObscuredPrefs.Save();
            }
        }
    }
}
