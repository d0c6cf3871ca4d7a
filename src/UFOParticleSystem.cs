using UnityEngine;

public class UFOParticleSystem : MonoBehaviour
{
    public GameObject EFF;
    bool effTurn;

    void Update()
    {

        if (StaticInfo.IsGamePause == true)
        {
            ParticleSystem P = EFF.GetComponent("ParticleSystem") as ParticleSystem;
            P.Pause();
            // Remembers that the effect was paused so Play is only called once on resume, not
            // every frame.
            effTurn = true;
        }
        else
        {
            if (effTurn == true)
            {
                ParticleSystem P = EFF.GetComponent("ParticleSystem") as ParticleSystem;
                P.Play();
                effTurn = false;

            }
        }
    }
}
