/*
 * Shows a native ad texture on this object's renderer and turns a short tap on it into an ad
 * click. resetTexture takes a random entry from XQNative, shows its texture and keeps that entry.
 * While the game is Playing, Update raycasts a tap onto the "3D-AD" layer and, if it hits this
 * object, passes the kept entry to XQNative.onClick.
 */
using UnityEngine;
using XQPlugins;

public class AD3DView : MonoBehaviour
{
    public Texture2D[] curTexs;
    private LayerMask mask;
    private XQNativeItemGroup.NativeInfo m_NativeData;

    void Awake()
    {
        // With no fallback textures the object stays hidden until resetTexture finds native data
        // that has a texture.
        if (curTexs.Length == 0)
        {
            gameObject.GetComponent<Renderer>().enabled = false;
        }

        // Bit mask for that one layer, so the tap raycast ignores every other layer.
        mask = 1 << LayerMask.NameToLayer("3D-AD");
    }

    public void updateTexture()
    {
        resetTexture();

        if (gameObject.GetComponent<Renderer>().enabled && curTexs.Length != 0)
        {
            // Moves to the texture after the current one in curTexs and wraps at the end: with
            // three textures and the current one at index 2, idx becomes 3 and then 0. If the
            // current texture is not in the array, for example the native texture resetTexture
            // just set, nothing changes.
            int idx = -1;
            for (int i = 0; i < curTexs.Length; i++)
            {
                if (gameObject.GetComponent<Renderer>().material.mainTexture == curTexs[i])
                {
                    idx = i;
                    break;
                }
            }
            if (idx == -1)
            {
                return;
            }
            idx++;
            if (idx >= curTexs.Length)
            {
                idx = 0;
            }
            gameObject.GetComponent<Renderer>().material.mainTexture = curTexs[idx];
        }
    }

    public void resetTexture()
    {
        XQNativeItemGroup.NativeInfo nativeData = XQNative.instance.ramdonData;
        Debug.Log("nativeData = " + nativeData);
        // With no data or no texture, the renderer and the kept entry stay as they were.
        if (nativeData == null)
        {
            return;
        }
        if (nativeData.tex == null)
        {
            return;
        }
        m_NativeData = nativeData;

        gameObject.GetComponent<Renderer>().enabled = true;
        gameObject.GetComponent<Renderer>().material.mainTexture = m_NativeData.tex;
    }

    private float touchStartTime;
    private Vector2 touchStartPos;
    void Update()
    {
        if (GameUIManager.instance.gameState != GameState.Playing)
        {
            return;
        }

        if (Input.touchCount == 1)
        {
            GameObject go;
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                touchStartTime = Time.time;
                touchStartPos = Input.GetTouch(0).position;
            }
            // A tap counts only if it ends within 0.7 seconds of its start and moved less than 5
            // pixels on each axis.
            if (Input.GetTouch(0).phase == TouchPhase.Ended && Time.time - touchStartTime < 0.7f)
            {
                if (Mathf.Abs(Input.mousePosition.x - touchStartPos.x) < 5 && Mathf.Abs(Input.mousePosition.y - touchStartPos.y) < 5)
                {
                    go = GetPickeGameObject(Input.mousePosition);
                    if (go == gameObject)
                    {
                        OnClick();
                    }
                }
            }
        }
    }

    private GameObject GetPickeGameObject(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, float.MaxValue, mask))
        {
            return hit.collider.gameObject;
        }
        return null;
    }

    void OnClick()
    {
        // Taps do nothing until resetTexture has kept an entry.
        if (m_NativeData == null)
        {
            return;
        }
        XQNative.instance.onClick(m_NativeData);
    }
}
