/*
 * Reapplies colour c to img every time this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingAlphaObjective : MonoBehaviour {

    public Image img;
    public Color c;
    // Use this for initialization
    void OnEnable () {
        img.color = c;
	}
	
}
