/*
 * Supplies a no-op action so that Start's unconditional action call has a handler to run.
 */
using UnityEngine;
public class OnMusic : OnOffSwitcher{
		void Awake(){
			action+=delegate(bool x, bool instant) {};
		}
}
