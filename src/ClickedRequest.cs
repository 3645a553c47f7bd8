/*
 * Logs the click and fires StaticInterop.FireRequestAd when the object is clicked.
 */
using UnityEngine;

public class ClickedRequest : MonoBehaviour {

		// Use this for initialization
		void Start () {
				
		}

		void OnMouseDown() {
				Debug.Log ("Click request");
				StaticInterop.FireRequestAd();
		}
}
