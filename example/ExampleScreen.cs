using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the test screens' objects the way their Unity scenes would: created inactive, fields
/// set, then activated.
/// </summary>
public static partial class Screens
{
	/// <summary>The screen spots of the two 3D native-ad views.</summary>
	public static readonly Vector2[] AdViewSpots = { new Vector2(240, 320), new Vector2(720, 320) };

	public static void BuildExample()
	{
		Host.Layers["3D-AD"] = 8;
		GameObject root = new GameObject("Example");
		root.SetActive(false);
		root.AddComponent<Example>();
		root.AddComponent<GameUIManager>().gameState = GameState.Playing;

		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();

		GameObject group = new GameObject("AD3DViewGroup");
		group.SetActive(false);
		group.AddComponent<AD3DViewGroup>();
		for (int i = 0; i < AdViewSpots.Length; i++)
		{
			GameObject view = new GameObject("AD3DView" + (i + 1));
			view.layer = LayerMask.NameToLayer("3D-AD");
			view.transform.parent = group.transform;
			view.transform.position = AdViewSpots[i];
			view.AddComponent<BoxCollider>().size = new Vector3(200, 200, 1);
			Texture2D[] textures = { new Texture2D(2, 2), new Texture2D(2, 2) };
			textures[0].name = view.name + "-texture1";
			textures[1].name = view.name + "-texture2";
			view.AddComponent<Renderer>().material.mainTexture = textures[0];
			view.AddComponent<AD3DView>().curTexs = textures;
		}
		root.SetActive(true);
		group.SetActive(true);
	}

	/// <summary>
	/// What the screen shows besides OnGUI: the 3D ad views' textures, the more-games button and
	/// the NGUI labels with text, each under its object's path.
	/// </summary>
	public static IEnumerable<string> Shown()
	{
		GameObject group = GameObject.Find("AD3DViewGroup");
		if (group != null)
		{
			foreach (AD3DView view in group.GetComponentsInChildren<AD3DView>())
			{
				Renderer renderer = view.GetComponent<Renderer>();
				yield return view.name + ": " + (renderer.enabled ? renderer.material.mainTexture.name : "hidden");
			}
		}
		GameObject moreGame = GameObject.Find("ButtonMoreGame");
		if (moreGame != null)
		{
			yield return "ButtonMoreGame shown" + (GameObject.Find("ImageCN") != null ? " (CN image)" : "") + (GameObject.Find("ImageEN") != null ? " (EN image)" : "");
		}
		GameObject ui = GameObject.Find("UI Root");
		if (ui != null)
		{
			foreach (UIButton button in ui.GetComponentsInChildren<UIButton>())
			{
				yield return "button " + button.name + (button.isEnabled ? "" : " (disabled)");
			}
			foreach (UILabel label in ui.GetComponentsInChildren<UILabel>())
			{
				if (label.enabled && !string.IsNullOrEmpty(label.text))
				{
					yield return label.transform.parent.name + "/" + label.name + ": " + label.text;
				}
			}
		}
	}
}
