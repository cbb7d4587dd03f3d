/*
 * Each frame eases the main camera's orthographic size toward 4.5 while it is above 5, and resets
 * it to 8.5 when disabled.
 */
using UnityEngine;

public class ZoomIn : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Camera.main.orthographicSize > 5f)
        {
            // Lerp with t = deltaTime*2: starting from 8.5 with deltaTime 0.02, t is 0.04 and the
            // size becomes 8.34. Updates stop at 5 or below, so the size settles just under 5
            // rather than at 4.5.
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 4.5f, Time.deltaTime * 2f);
        }
    }

    void OnDisable()
    {
        Camera.main.orthographicSize = 8.5f;
    }
}
