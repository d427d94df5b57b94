/*
 * On disable, restores the panel image and WaitingText to white and resets the Wheel child's scale
 * to one.
 */
using UnityEngine;

public class WaitingPanelResetter : MonoBehaviour 
{
    private void OnDisable()
    {
        transform.GetComponent<UnityEngine.UI.Image>().color = Color.white;
        transform.Find("Wheel").GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        transform.Find("WaitingText").GetComponent<UnityEngine.UI.Text>().color = Color.white;
    }
}
