using UnityEngine;

/// <summary>
/// Runs in edit mode as well, so animated colour and scale show up in the editor.
/// </summary>
[ExecuteInEditMode]
public class tk2dAnimationAdapter : MonoBehaviour {
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	tk2dBaseSprite sprite;
	tk2dTextMesh textMesh;

	void Start() {
		sprite = GetComponent<tk2dBaseSprite>();
		textMesh = GetComponent<tk2dTextMesh>();
		if (sprite != null) {
			color = sprite.color;
			scale = sprite.scale;
		}
		// When a sprite and a text mesh are both present, the text mesh colour and scale are used
		// as the start values.
		if (textMesh != null) {
			color = textMesh.color;
			scale = textMesh.scale;
		}
	}

	void Update() {
		DoUpdate();
	}

	void DoUpdate() {
		if (sprite != null) {
			if (sprite.color != color || sprite.scale != scale) {
				sprite.color = color;
				sprite.scale = scale;
			}
		}
		if (textMesh != null) {
			if (textMesh.color != color || textMesh.scale != scale) {
				if (textMesh.color != color) {
					textMesh.color = color;
				}
				if (textMesh.scale != scale) {
					textMesh.scale = scale;
				}
				// Commit is called only when something changed, so unchanged frames skip it.
				textMesh.Commit();
			}
		}
	}
}
