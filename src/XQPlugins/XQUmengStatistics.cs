/*
 * Sends UMeng events to AndroidHandle through one lazily made instance. Building it sends
 * Umeng_init, so the first read of instance sets statistics up before onEvent passes an event id
 * and label.
 */
namespace XQPlugins
{
    /// <summary>
    /// UMeng 统计
    /// </summary>
    public class XQUmengStatistics
    {
        static XQUmengStatistics _instance = null;

        public static XQUmengStatistics instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new XQUmengStatistics();
                }
                return _instance;
            }
        }

        public XQUmengStatistics()
        {
            AndroidHandle.Call("Umeng_init");
        }

        public void onEvent(string eventId, string label)
        {
            AndroidHandle.Call("Umeng_onEvent", eventId, label);
        }
    }
}
