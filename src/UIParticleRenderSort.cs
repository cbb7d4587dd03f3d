using UnityEngine;

/// <summary>
/// Keeps a UI effect's particles drawn just above the canvas it is placed under.
/// </summary>
public class UIParticleRenderSort : MonoBehaviour
{
    public int sortingOrder;

    public void OnDepthChange()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null)
            {
                sortingOrder = canvas.sortingOrder + 1;
                return;
            }
        }
    }
}
