// Stand-in for DOTween's DOTweenAnimation component: plays nothing, records what it was told.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1;
        /// <summary>Ids played or restarted, in order ("" for DORestart).</summary>
        readonly List<string> played = new List<string>();

        public void DORestart() { played.Add(""); }

        public void DORestartById(string id) { played.Add(id); }

        public void DOPlayById(string id) { played.Add(id); }
    }
}
