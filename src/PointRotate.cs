using UnityEngine;

/// <summary>
/// Turns its object about z by rotateSpeed degrees a second: the ring of birds, or the rotor.
/// </summary>
public class PointRotate : MonoBehaviour {
	public float rotateSpeed;

	void Update() {
		transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
	}
}
