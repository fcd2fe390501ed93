using UnityEngine;

public class RotateCustom : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Orbits the world origin around the vertical axis at 4 degrees per second, independent of
        // frame rate.
        transform.RotateAround(Vector3.zero, Vector3.up, 4 * Time.deltaTime);
    }
}
