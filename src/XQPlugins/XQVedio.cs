/*
 * Wraps a video ad manager behind a lazily created singleton. Every public call first checks
 * IsAllowShowVedioAd, a gate comparing the local clock with a fixed moment. Before that moment,
 * availability queries return false and play requests raise the manager's failure callbacks
 * instead of playing. After it, calls are forwarded to XQVedioManager.instance whenever that is
 * not null.
 */
using System;
using UnityEngine;

namespace XQPlugins
{
    /// <summary>
    /// 视频广告
    /// </summary>
    public class XQVedio
    {

        /// <summary>
        /// Created on the first read of instance and then reused.
        /// </summary>
        static XQVedio _instance = null;

        /// <summary>
        /// Makes initAD reach the manager at most once; it is set even when the manager is null, so
        /// a later call does not retry.
        /// </summary>
        bool init = false;
        public XQVedio()
        {
            // Only the read of XQVedioManager.instance matters here; the local is never used.
            if (XQADSave.instance.enableAD)
            {
                //初始化视频广告
                XQVedioManager xqVedio = XQVedioManager.instance;
            }
        }

        public static XQVedio instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new XQVedio();
                }


                return _instance;
            }
        }


        /// <summary>
        /// 是否已到开启广告的时间段
        /// </summary>
        public static bool IsAllowShowVedioAd()
        {

            // Uses local time, so the gate opens at local midnight of the fixed day; the exact
            // instant itself still counts as not allowed.
            DateTime newDateTime = DateTime.Now;
            DateTime lastDateTime = new DateTime(2018,7,11,0,0,0);
            if (newDateTime > lastDateTime)
            {
                return true;
            }
            return false;
        }


        public void initAD()
        {
            // Returning here leaves init false, so a call made after the gate opens still
            // initialises the manager.
            if (!IsAllowShowVedioAd())
            {
                return;
            }

            if (!init)
            {
                if (XQVedioManager.instance != null)
                {
                    XQVedioManager.instance.initAD();
                }
                init = true;
            }
        }


        /// <summary>
        /// 是否存在激励视频广告(复活)
        /// </summary>
        public bool haveADOfRelive()
        {
            if (!IsAllowShowVedioAd())
            {
                return false;
            }

            if (XQVedioManager.instance != null)
                return XQVedioManager.instance.haveMediaOfRelive;
            return false;
        }

        /// <summary>
        /// 是否存在激励视频广告(解锁)
        /// </summary>
        public bool haveADOfUnLock()
        {
            if (!IsAllowShowVedioAd())
            {
                return false;
            }
            if (XQVedioManager.instance != null)
                return XQVedioManager.instance.haveMediaOfUnLock;
            return false;
        }

        /// <summary>
        /// 播放视频(复活)
        /// </summary>
        public void playADOfRelive()
        {
            // A failure is signalled rather than silently dropped, so the caller gets a result
            // either way; with a null manager nothing is signalled.
            if (!IsAllowShowVedioAd())
            {
                if (XQVedioManager.instance != null)
                {
                    XQVedioManager.instance.callback_FailOfRelive();
                }
                return;
            }

            if (XQVedioManager.instance != null)
            {
                XQVedioManager.instance.playADOfRelive();
            }
        }

        /// <summary>
        /// 播放视频(解锁)
        /// </summary>
        public void playADOfUnLock(int level)
        {
            if (!IsAllowShowVedioAd())
            {
                if (XQVedioManager.instance != null)
                {
                    XQVedioManager.instance.callback_FailOfUnLock();
                }
                return;
            }
            if (XQVedioManager.instance != null)
            {
                XQVedioManager.instance.playADOfUnLock(level);
            }
        }

        /// <summary>
        /// 播放视频(解锁)(缺失无法解锁关卡)
        /// </summary>
        public void playADOfUnLock(int level, bool isRoad, bool isExam)
        {
            if (!IsAllowShowVedioAd())
            {
                if (XQVedioManager.instance != null)
                {
                    XQVedioManager.instance.callback_FailOfUnLock();
                }
                return;
            }
            if (XQVedioManager.instance != null)
            {
                // The manager's overload takes isRoad first, then level, then isExam.
                XQVedioManager.instance.playADOfUnLock(isRoad, level, isExam);
            }
        }
    }
}
