/*
 * A dialog that flashes a message through TextManager and, once the text is shown, places the
 * positive and negative answer buttons under it. Ask, note and abort each store one pending
 * DialogAction; answer runs it once and clears it. The plain show overload hides both buttons and
 * can run a timeout action instead.
 */
using UnityEngine;

public class AdsQuestionLogic : MyMono {
		public delegate void DialogAction(bool answer);
		public delegate void DialogNoAction();
		/// <summary>
		/// Button y positions indexed by the message's newline count, so a message can hold at most
		/// three newlines. For example, two newlines put the buttons at -0.2.
		/// </summary>
		static float[] yPos = new float[]{-0.1f, -0.15f, -0.2f, -0.25f};

		public AdsAnswer positive, negative;
		TextManager msg;
		DialogAction currentAction;
		SoundManager soundManager;
		bool hasAnswer;
		bool myAnswer;

		void Start () {
				msg = this.Find<TextManager>();	
				soundManager = Find<SoundManager>("soundFx");
		}

		public void show(string message) {
				show(message, -1, null);
		}

		/// <summary>
		/// A time of -1 means no timeout; noAction runs after time seconds only when both a time
		/// and an action are given.
		/// </summary>
		public void show(string message, float time, DialogNoAction noAction) {
				soundManager.PlayTalk(0.5f);
				msg.FlashText(message, time, delegate() {
						hide(positive.gameObject);
						hide(negative.gameObject);					
				});

				if (time != -1 && noAction != null) {
						delay(time, delegate() {
								noAction();
						});
				}
		}

		int countNewLines(string message) {
				int n = 0;

				for (int i = 0; i < message.Length; i ++) {
						if (message[i] == '\n') {
								++ n;
						}
				}

				return n;
		}

		/// <summary>
		/// Replaces any pending action; the earlier one is dropped after the warning and never
		/// runs.
		/// </summary>
		void setAction(DialogAction onAnswer) {
				if (currentAction != null) {
						Debug.Log("Warning, previos resoponse not replied");
				}
				currentAction = onAnswer;
		}

		public void abort(string message, DialogAction onAnswer) {
				soundManager.PlayTalk(0.5f);
				setAction(onAnswer);
				msg.FlashText(message, -1, delegate() {
						hide(positive.gameObject);
						show(negative.gameObject);

						int nls = countNewLines(message);
						setX(negative.gameObject, 0f);
						setY(negative.gameObject, yPos[nls]);					
				});
		}

		public void ask(string message, DialogAction onAnswer) {
				soundManager.PlayTalk(0.5f);
				setAction(onAnswer);
				msg.FlashText(message, -1, delegate() {
						show(positive.gameObject);
						show(negative.gameObject);					

						int nls = countNewLines(message);
						setX(positive.gameObject, 0.15f);
						setY(positive.gameObject, yPos[nls]);

						setX(negative.gameObject, -0.15f);
						setY(negative.gameObject, yPos[nls]);					
				});
		}

		public void clear() {
				msg.ClearText();
		}

		public void note(string message, DialogAction onAnswer) {
				soundManager.PlayTalk(0.5f);
				setAction(onAnswer);
				msg.FlashText(message, -1, delegate() {
						show(positive.gameObject);
						hide(negative.gameObject);

						int nls = countNewLines(message);
						setX(positive.gameObject, 0f);
						setY(positive.gameObject, yPos[nls]);
				});			
		}

		/// <summary>
		/// Clears currentAction before invoking it, so the handler can start a new ask, note or
		/// abort without that new action being wiped or triggering the warning.
		/// </summary>
		public void answer(bool answer) {
				if (currentAction != null) {
						DialogAction tmp = currentAction;
						currentAction = null;
						tmp(answer);
				}
				myAnswer = answer;
				hasAnswer = true;
		}
}
