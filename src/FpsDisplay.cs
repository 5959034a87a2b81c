using UnityEngine;

public class FpsDisplay : MonoBehaviour {

	/// <summary>
	/// The device is short of memory: frees what the game can.
	/// </summary>
	public static void didReceiveMemoryWarning() {
		Debug.Log("didReceiveMemoryWarning");
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
