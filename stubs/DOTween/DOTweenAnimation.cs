// Stand-in for DOTween's DOTweenAnimation component: an editor-set animation that here only records the calls it gets.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public List<string> calls = new List<string>();
        public bool isPlaying;

        public void DOPlay() { calls.Add("DOPlay"); isPlaying = true; }
        public void DOPause() { calls.Add("DOPause"); isPlaying = false; }
    }
}
