/*
 * Zero points clears the icon. A non-zero value flashes the count, and it flashes the icon as well
 * only when the points leave zero, as in going from 0 to 3.
 */
using UnityEngine;

public class MetaPoints : MyMono {
	private TextManager icon;
	private TextManager count;
	private int currentPoints;

	void Awake () {
		icon=Find<TextManager>();
		count=Find<TextManager>(gameObject.name+"_no");
	}
	public void SetPoints(int points){
		if (points == 0) {
			currentPoints=points;
			icon.ClearText();
		} else {
			if(currentPoints==0) icon.FlashText();
			currentPoints=points;
			count.FlashText(points+"");
		}
	}
}
