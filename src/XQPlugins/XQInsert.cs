namespace XQPlugins
{
    /// <summary>
    /// 插屏广告
    /// </summary>
    public class XQInsert
    {
        static XQInsert _instance = null;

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
        /// Nothing is loaded once the ads are removed.
        /// </summary>
        public void initAD()
        {
            if (XQADSave.instance.enableAD)
            {
                XQInsertManager.instance.initAD();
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
