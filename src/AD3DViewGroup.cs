/*
 * Keeps the child AD3DView components refreshed: Awake schedules updateTexture to run at once and
 * then every refreshTime seconds, each run collecting the children anew and asking each view to
 * update its texture. Start asks XQNative to initialise ads. The static startResetTexure finds
 * this group by object name and forwards to resetTexture, which resets every child view.
 */
using UnityEngine;
using XQPlugins;

public class AD3DViewGroup : MonoBehaviour {



    /// <summary>
    /// Seconds between refreshes; it is read once in Awake, so changing it later does not alter the
    /// schedule.
    /// </summary>
    float refreshTime = 5;



    private void Awake() {
        InvokeRepeating("updateTexture", 0, refreshTime);
    }

	private void Start () {
        XQNative.instance.initAD();
    }

    // Update is called once per frame
    void Update () {

	}


    private void updateTexture() {

        AD3DView[] ad3dViews = gameObject.GetComponentsInChildren<AD3DView>();

        for (int i = 0; i < ad3dViews.Length;i++) {
            ad3dViews[i].updateTexture();
        }
    }



    /// <summary>
    /// 开始重置所有动画贴图
    /// </summary>
    public static  void startResetTexure() {
        // Returns quietly if no object named AD3DViewGroup exists or it lacks this component.
        GameObject resetTextureGroup = GameObject.Find("AD3DViewGroup");
        if (resetTextureGroup == null) {
            return;
        }
        AD3DViewGroup adview = resetTextureGroup.GetComponent<AD3DViewGroup>();
        if (adview == null) {
            return;
        }

        adview.resetTexture();
    }


    public void resetTexture() {

        AD3DView[] ad3dViews = gameObject.GetComponentsInChildren<AD3DView>();

        for (int i = 0; i < ad3dViews.Length; i++) {
            ad3dViews[i].resetTexture();
        }
    }

}
