namespace XQPlugins
{
    /// <summary>
    /// 插屏广告
    /// </summary>
    public class XQInsert
    {
        static XQInsert _instance = null;

        bool init = false;

        public static XQInsert instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new XQInsert();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Nothing is loaded once the ads are removed; the manager is initialised once.
        /// </summary>
        public void initAD()
        {
            if (XQADSave.instance.enableAD && !init)
            {
                XQInsertManager.instance.initAD();
                init = true;
            }
        }

        public void requestAD()
        {
            XQInsertManager.instance.requestAD();
        }

        public void showAD()
        {
            XQInsertManager.instance.showAD();
        }
    }
}
