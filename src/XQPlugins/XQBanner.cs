/*
 * Wraps the banner ad in one lazily made, shared instance. Each of its three methods passes one
 * named call (Banner_init, Banner_show or Banner_hide) to AndroidHandle, and the class keeps no
 * other state.
 */
namespace XQPlugins
{
    /// <summary>
    /// 横幅广告
    /// </summary>
    public class XQBanner
    {
        static XQBanner _instance = null;

        public static XQBanner instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new XQBanner();
                }
                return _instance;
            }
        }

        public void initAD()
        {
            AndroidHandle.Call("Banner_init");
        }

        /// <summary>
        /// Nothing shows once the ads are removed.
        /// </summary>
        public void showAD()
        {
            // enableAD is read on every call, so a change takes effect at the next show. hideAD
            // has no such check and still hides.
            if (!XQADSave.instance.enableAD)
            {
                return;
            }
            AndroidHandle.Call("Banner_show");
        }

        public void hideAD()
        {
            AndroidHandle.Call("Banner_hide");
        }
    }
}
