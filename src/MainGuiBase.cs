/*
 * Base for GUI screens that cache the sibling Main and implement ShowGui.
 */
using UnityEngine;

public abstract class MainGuiBase : MonoBehaviour
{
    protected Main mainGui;

    protected virtual void Start()
    {
        mainGui = GetComponent<Main>();
    }

    public abstract void ShowGui();
}
