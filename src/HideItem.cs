/*
 * Hide switches off the whole GameObject this component sits on, including its children.
 */
using UnityEngine;

public class HideItem : MonoBehaviour
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }

}
