// Stand-in for the Standard Assets' Hose effect: while isFire its child particle system plays,
// else it stops.
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class Hose : MonoBehaviour
    {
        public bool isFire;

        void Update()
        {
            ParticleSystem spray = GetComponentInChildren<ParticleSystem>();
            if (isFire && !spray.isPlaying) spray.Play();
            else if (!isFire && spray.isPlaying) spray.Stop();
        }
    }
}
