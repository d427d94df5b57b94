/*
 * Component whose Connect method only writes a debug log message.
 */
using UnityEngine;

public class MainUI : MonoBehaviour {

	public MainUI()
    {
	
	}
	
	public void Connect ()
    {
        Debug.Log("Conectar");
	}
}
