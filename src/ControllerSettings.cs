/*
 * Resets the slider on this object to 0 when the pointer is released.
 */
using UnityEngine;

public class ControllerSettings : MonoBehaviour
{
    public void OnPointerUp()
    {
        gameObject.GetComponent<UnityEngine.UI.Slider>().value = 0;
    }
}
