/*
 * Reassigns theFont to the required Text component every time this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FontFix : MonoBehaviour {

	public Font theFont;

	void OnEnable(){
		GetComponent<Text>().font = theFont;
	}

}
