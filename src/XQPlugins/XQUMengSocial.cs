/*
 * Sends UMeng sharing calls to AndroidHandle through one lazily made instance. Building that
 * instance sends Social_init, so the first read of instance sets sharing up before any share call.
 */
namespace XQPlugins
{
    public enum SocialType
    {
        Type_QQ,
        Type_WeChat,
        Type_Facebook,
        Type_Twitter,
    }

    /// <summary>
    /// UMeng 分享
    /// </summary>
    public class XQUMengSocial
    {
        static XQUMengSocial _instance = null;

        public static XQUMengSocial instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new XQUMengSocial();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The constructor is public, so each extra new XQUMengSocial() sends Social_init again.
        /// </summary>
        public XQUMengSocial()
        {
            AndroidHandle.Call("Social_init");
        }

        /// <summary>
        /// Opens the share panel with every platform.
        /// </summary>
        public void openShare(string text, bool withImage)
        {
            AndroidHandle.Call("Social_openShare", text, withImage);
        }

        public void openShareWithType(SocialType type, string text)
        {
            // The platform goes out as its enum name, e.g. "Type_WeChat".
            AndroidHandle.Call("Social_shareWithType", type.ToString(), text);
        }
    }
}
