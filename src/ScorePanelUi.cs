using UnityEngine;

public class ScorePanelUi : MonoBehaviour
{
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
