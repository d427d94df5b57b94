/*
 * Restores the transform's world position, captured at Start, whenever the component is disabled.
 */
using UnityEngine;

public class UiRepositioner : MonoBehaviour
{
    private Vector3 originalPosition;

    // Use this for initialization
    void Start()
    {
        originalPosition = transform.position;
    }

    private void OnDisable()
    {
        transform.position = originalPosition;
    }
}
