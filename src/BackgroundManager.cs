/*
 * Keeps a 2x2 block of copies of one background tile under the camera so the backdrop seems
 * endless. Awake spawns four copies at the given depth. Each frame UpdateBackgroundPosition first
 * moves the main tile one tile step toward the camera once the camera passes half a tile from its
 * center. It then places the other three tiles beside, above or below, and diagonal to the main
 * tile, on whichever sides face the camera.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {
	enum Tile {
		Main,
		X,
		Y,
		Diagonal
	}

	public GameObject backgroundPrefab;
	public float depth;
	public float tileWidth = 223.0f;
	public float tileHeight = 223.0f;

	Transform[] backgrounds_;
	Transform camera_;

	Transform MainTile {
		get {
			return backgrounds_[(int)Tile.Main];
		}
	}
	
	void Awake() {
		camera_ = Camera.main.transform;
		// Diagonal is the last enum value, so the array holds one slot per tile.
		backgrounds_ = new Transform[(int)Tile.Diagonal + 1];
		for (int i = 0; i < backgrounds_.Length; ++i) {
			backgrounds_[i] = ((GameObject)Instantiate(backgroundPrefab,
				Vector3.forward * depth, Quaternion.identity)).transform;
		}
		UpdateBackgroundPosition();
	}

	void UpdateBackgroundPosition() {
		if (camera_ == null) {
			return;
		}

		Vector3 tileToCamera = camera_.position - MainTile.position;
		
		// Offset the background tiles based on distance to the camera.
		// When the camera moves a set number of units from the center of the
		// background, swap the backgrounds.
		if (Mathf.Abs(tileToCamera.x) > tileWidth / 2f) {
			// This moves at most one tile per axis per frame, so a faster camera is caught up over
			// several frames.
			MainTile.Translate(tileToCamera.x > 0 ? tileWidth : -tileWidth, 0f, 0f);
		}
		if (Mathf.Abs(tileToCamera.y) > tileHeight / 2f) {
			MainTile.Translate(0f, tileToCamera.y > 0f ? tileHeight : -tileHeight, 0f);
		}
		
		// Update all tiles.
		tileToCamera = camera_.position - MainTile.position;
		// For example, with width 223 the camera sits 120 right of the main tile, so the main tile
		// shifts +223. The camera is now 103 to its left, so the X tile goes 223 to the left.
		float tileXTranslate = MainTile.position.x + (tileToCamera.x > 0.0f ?
			tileWidth : -tileWidth);
		float tileYTranslate = MainTile.position.y + (tileToCamera.y > 0.0f ?
			tileHeight : -tileHeight);
		
		backgrounds_[(int)Tile.X].position = new Vector3(
			tileXTranslate, MainTile.position.y, depth);
		backgrounds_[(int)Tile.Y].position = new Vector3(
			MainTile.position.x, tileYTranslate, depth);
		backgrounds_[(int)Tile.Diagonal].position = new Vector3(
			tileXTranslate, tileYTranslate, depth);
	}
	
	void Update() {
		UpdateBackgroundPosition();
	}
}
