/*
 * A button that, unless it is hidden or the tap was already consumed, consumes the tap, clicks and
 * passes its fixed answer to the parent AdsQuestionLogic.
 */
using UnityEngine;

public class AdsAnswer : MyMgr {
		private AdsQuestionLogic question;
		public bool positiveAnswer;

		void Start() {
				question = this.transform.parent.GetComponent<AdsQuestionLogic>();
		}

		void OnMouseDown() {
				if (! visible() || OnTap.isConsumed()) {
						return;
				}
				OnTap.consume();
				
				soundManger().PlayClick();
				question.answer(positiveAnswer);	
		}
}
