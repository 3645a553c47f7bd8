using UnityEngine;
using System.Collections;

/// <summary>
/// Base of most scripts: lookups by name, showing and hiding through alpha, switching elements on and
/// off, timed callbacks and screen helpers.
/// </summary>
public class MyMono : MonoBehaviour {
	public delegate void delayFunc();
	public delegate bool loopFunc();

	public GameObject Find(string name) {
		return GameObject.Find(name);
	}

	public T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	public T Find<T>() where T : Component {
		return GetComponentInChildren<T>();
	}

	public void hide(GameObject obj) {
		setAlpha(obj, 0);
	}

	public void show(GameObject obj) {
		setAlpha(obj, 1);
	}

	// The alpha of every GUIText, GUITexture and sprite of the object and its children.
	void setAlpha(GameObject obj, float alpha) {
		foreach (GUIText t in obj.GetComponentsInChildren<GUIText>()) {
			Color c = t.color;
			c.a = alpha;
			t.color = c;
		}
		foreach (GUITexture t in obj.GetComponentsInChildren<GUITexture>()) {
			Color c = t.color;
			c.a = alpha;
			t.color = c;
		}
		foreach (SpriteRenderer r in obj.GetComponentsInChildren<SpriteRenderer>()) {
			Color c = r.color;
			c.a = alpha;
			r.color = c;
		}
	}

	public bool visible() {
		if (!gameObject.activeInHierarchy)
			return false;
		if (guiText != null)
			return guiText.enabled && guiText.color.a > 0;
		if (guiTexture != null)
			return guiTexture.enabled && guiTexture.color.a > 0;
		SpriteRenderer r = GetComponent<SpriteRenderer>();
		return r != null && r.enabled && r.color.a > 0;
	}

	public void enable(GameObject obj) {
		setEnabled(obj, true);
	}

	public void disable(GameObject obj) {
		setEnabled(obj, false);
	}

	// The object stays active, so it can still be found by name.
	void setEnabled(GameObject obj, bool on) {
		if (obj.guiText != null)
			obj.guiText.enabled = on;
		if (obj.guiTexture != null)
			obj.guiTexture.enabled = on;
		Renderer r = obj.GetComponent<Renderer>();
		if (r != null)
			r.enabled = on;
		Collider2D c = obj.GetComponent<Collider2D>();
		if (c != null)
			c.enabled = on;
	}

	public void setX(GameObject obj, float x) {
		Vector3 pos = obj.transform.localPosition;
		pos.x = x;
		obj.transform.localPosition = pos;
	}

	public void setY(GameObject obj, float y) {
		Vector3 pos = obj.transform.localPosition;
		pos.y = y;
		obj.transform.localPosition = pos;
	}

	public void delay(float seconds, delayFunc f) {
		delay(seconds, false, f);
	}

	public void delay(float seconds, bool ignoreTimeScale, delayFunc f) {
		StartCoroutine(wait(seconds, ignoreTimeScale, f));
	}

	IEnumerator wait(float seconds, bool ignoreTimeScale, delayFunc f) {
		if (ignoreTimeScale) {
			float end = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < end)
				yield return null;
		} else {
			yield return new WaitForSeconds(seconds);
		}
		f();
	}

	public void loop(float interval, loopFunc body, delayFunc then) {
		loop(-1, interval, body, then);
	}

	// Calls body every interval until it returns true or count calls are made (a negative count has no
	// limit), then calls then.
	public void loop(int count, float interval, loopFunc body, delayFunc then) {
		delay(interval, () => {
			if (body() || -- count == 0) {
				then();
			} else {
				loop(count, interval, body, then);
			}
		});
	}

	public int choose(int n) {
		return Random.Range(0, n);
	}

	public float distributeScreenX(int elements, int pos) {
		return DistributeButtons.distScreenX(elements, pos);
	}

	public Vector3 screenToWorld(Vector3 position, float depth) {
		return Camera.main.ViewportToWorldPoint(new Vector3(position.x, position.y, depth));
	}

	public bool IsWeakHardware() {
		return SystemInfo.systemMemorySize < 1024;
	}
}
