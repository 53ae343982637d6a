/*
 * Plays one shared heart particle system at each requested position, moving it there first.
 */
using UnityEngine;

public class FXHeartSpawner : MonoBehaviour
{
    public ParticleSystem fxHeart;

    public void SpawnHeartFx(Vector3 position)
    {
        fxHeart.transform.position = position;
        fxHeart.Play();
    }
}
