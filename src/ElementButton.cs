using UnityEngine;

/// <summary>
/// Adds its element to the active elements when tapped.
/// </summary>
public class ElementButton : MonoBehaviour
{
    public InvokerService.Elements Element;

    public void HandleClick()
    {
        InvokerService.Instance.CreateElement(Element);
    }
}
