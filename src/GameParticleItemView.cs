/*
 * Each frame, destroys its own GameObject once the attached ParticleSystem is no longer alive;
 * objects without a ParticleSystem are left alone.
 */
using UnityEngine;

public class GameParticleItemView : MonoBehaviour
{
    
	void Update () {
        if (gameObject.GetComponent<ParticleSystem>() == null)
        {
            return;
        }
        if (gameObject.GetComponent<ParticleSystem>().IsAlive() == false)
        {
            GameObject.Destroy(gameObject);
        }
	}
}
