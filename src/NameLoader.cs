using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows the label "Player N", where N is the 1-based car index. For example, CarID 0 gives "Player
/// 1".
/// </summary>
public class NameLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Text>().text = "Player  "+(PlayerPrefs.GetInt("CarID") + 1);
	}
}
