/*
 * Destroys its game object once its particle system stops playing, or once no camera can see it,
 * whichever comes first.
 */
using UnityEngine;

namespace Obvivan.SuperPlaftormer2D
{
    public class DestroyFinishedParticles : MonoBehaviour
    {

        private ParticleSystem thisParticleSystem;

        // Use this for initialization
        private void Start()
        {
            // Needs a ParticleSystem on this object, since Update reads it each frame.
            thisParticleSystem = GetComponent<ParticleSystem>();
        }

        // Update is called once per frame
        private void Update()
        {
            if (thisParticleSystem.isPlaying)
                return;

            Destroy(this.gameObject);
        }

        void OnBecameInvisible()
        {
            Destroy(this.gameObject);
        }
    }
}
