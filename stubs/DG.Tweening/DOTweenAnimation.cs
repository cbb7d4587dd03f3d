// Stand-in for DOTween's DOTweenAnimation component: plays nothing.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1;

        public void DORestart() { }

        public void DORestartById(string id) { }

        public void DOPlayById(string id) { }
    }
}
