/*
 * Pauses the EFF particle system while the game is paused and restarts it on resume.
 */
using UnityEngine;

public class UFOParticleSystem : MonoBehaviour
{
    public GameObject EFF;
    bool wasPaused;

    void Update()
    {

        if (StaticInfo.IsGamePause == true)
        {
            (EFF.GetComponent("ParticleSystem") as ParticleSystem).Pause();
            wasPaused = true;
        }
        else
        {
            // wasPaused limits Play to the first unpaused frame.
            if (wasPaused == true)
            {
                (EFF.GetComponent("ParticleSystem") as ParticleSystem).Play();
                wasPaused = false;

            }
        }
    }
}
