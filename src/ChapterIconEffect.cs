/*
 * Plays a chapter particle effect at the position of the matching icon of a ChapterIconItem on the
 * same GameObject, and falls back to the origin when there is no such component.
 */
using UnityEngine;
using Runner;

public class ChapterIconEffect : MonoBehaviour {
    [SerializeField] private ParticleSystem[] mParticles;
    private Runner.ChapterIconItem iconItem;

    // Use this for initialization
    void Start ()
    {
        iconItem=this.GetComponent<ChapterIconItem>();
    }

    public void PlayParticle(int index)
    {
        // The index must be valid in both mParticles and the icon item's mIcons.
        mParticles[index].transform.localPosition = GetIconAnchorPosition(index);
        mParticles[index].Play(true);
    }
    private Vector3 GetIconAnchorPosition(int index)
    {
        if (iconItem != null)
        {
            var icon = iconItem.mIcons[index].rectTransform;
            return icon.anchoredPosition3D;
        }
        else
        {
            return Vector3.zero;
        }
    }
   
}
