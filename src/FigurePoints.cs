/*
 * Shows a points string by first fading the current text out over 0.15 s. It then resets the
 * position, sets the text and tints it to the theme colour. The text rises 0.2 over 1.5 s and
 * fades out after a 0.75 s delay. Every tween ignores the timescale.
 */
using UnityEngine;

public class FigurePoints : MyMono {

		Vector3 defaultPosition;

		int release;
		PtakiLogic ptaki;

		void Start () {
				defaultPosition = transform.position;
				ptaki = Find<PtakiLogic>("ptaki");
				hide(gameObject);
		}

		public void SetPoints(string points) {
				// The release counter lets a newer call cancel the delayed half of an older one.
				// For example, two calls 0.1 s apart leave release at 2, so the first delegate
				// sees 1 and returns.
				++ release;
				int currentRelease = release;
				iTween.Stop(gameObject);

				iTween.FadeTo(gameObject, iTween.Hash(
						"alpha", 0f,
						"time", 0.15f, 
						"ignoretimescale", true
				));

				delay(0.15f, true, delegate() {
						if (currentRelease != release)
								return;
						gameObject.transform.position = defaultPosition;
						guiText.text = points;

						iTween.ColorTo(gameObject, iTween.Hash(
								"color", ptaki.currentThemeColor, 
								"time", 0.75f,
								"ignoretimescale", true
						));

						iTween.FadeTo(gameObject, iTween.Hash(
								"alpha", 0f, 
								"time", 0.75f,
								"ignoretimescale", true,
								"delay", 0.75f
						));

						iTween.MoveTo(gameObject, iTween.Hash(
								"y", defaultPosition.y + 0.2,
								"time", 1.5f,
								"easetype", iTween.EaseType.linear,
								"ignoretimescale", true
						));
				});
		}
}
