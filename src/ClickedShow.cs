using UnityEngine;

public class ClickedShow : MonoBehaviour {

		// Use this for initialization
		void Start () {
				
		}

		void OnMouseDown() {
				Debug.Log ("Click show");
				// Only passes the tap on; the actual show is made by whoever handles
				// StaticInterop.
				StaticInterop.FireShowAd();
		}
}
