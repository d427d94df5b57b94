using UnityEngine;

/// <summary>
/// When disabled, the panel also snaps back to its parent's origin, undoing any slide-in offset.
/// </summary>
public class SuitSelectionPanelUi : DisableUi
{
    public override void Disable()
    {
        base.Disable();

        // Reset panel position
        GetComponent<RectTransform>().localPosition = Vector3.zero;
    }
}
