/*
 * Bridges in-app payment between Unity and Android by passing named calls to AndroidHandle. A
 * lazily created singleton that survives scene loads initializes the payment plugin once. Purchase
 * requests send a product index to "Pay_payGold". The success callback receives that index as a
 * string and disables ads for index "0".
 */
using UnityEngine;

namespace XQPlugins
{
    public class PayManager : MonoBehaviour
    {
        public enum PayType
        {

            CONTINUE = 0,
            UNLOCK
        }


        bool _init = false;
        #region singleton
        private static PayManager _instance;
        public static PayManager instance
        {
            get
            {
                if (_instance == null)
                {
	                // AddComponent runs Awake at once, which stores this component as the instance
	                // and initializes payment.
	                _instance = new GameObject("PayManager").AddComponent<PayManager>();
                }
                return _instance;
            }
        }
        #endregion

        // Use this for initialization
        void Awake()
        {
            _instance = this;
            DontDestroyOnLoad(this);

            initPay();

        }
        //--------------------------------------------------------------	
        public void initPay()
        {
            // Repeated calls send Pay_init only once.
            if (_init) return;

            AndroidHandle.Call("Pay_init");
            _init = true;
        }
        public void OnPayRemoveAD()
        {

        }
        public void OnPayRestore()
        {

        }
        public void OnPay(PayType type)
        {
            // Requests made before initialization are silently dropped; the int overload has no
            // such check.
            if (!_init) return;

			int idx = (int)type;
            Debug.Log("OnPay ：" + idx);
			AndroidHandle.Call("Pay_payGold",idx);
		}
		public void OnPay(int index)
		{
			Debug.Log ("OnPay:"+index);
			AndroidHandle.Call("Pay_payGold",index);
		}
		//---------------------------------------------------------------
		public void callback_payScuccess(int index)
		{
			// Both overloads share one switch, so 0 becomes "0".
			callback_payScuccess(string.Empty + index);
		}
		public void callback_payScuccess(string indexstr)
		{
			switch (indexstr)
			{
            // Only index "0" is handled; other indices do nothing.
            case "0":
                XQBanner.instance.hideAD();
                XQADSave.instance.enableAD = false;
                // The removal callback runs only when a CoverButtons instance exists.
                if (CoverButtons.instance)
                {
                    CoverButtons.instance.callback_removeAD();
                }
                break;
			}
		}
	}

}
