/*
 * Holds an empty slider-change handler; calling it changes nothing.
 */
using UnityEngine;

public class OnClickSC : MonoBehaviour {

	public void OnSliderChange(){
		
	}
}
