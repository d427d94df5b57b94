/*
 * Hides its GameObject outright or fires the Animator's "Exits" trigger.
 */
using UnityEngine;


public class DisableUi : MonoBehaviour {

    public virtual void Disable()
    {
        this.gameObject.SetActive(false);
    }

    public virtual void Exits()
    {
        // Needs an Animator on this GameObject.
        GetComponent<Animator>().SetTrigger("Exits");
    }
}
