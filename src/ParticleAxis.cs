/*
 * Makes the player the trigger collider of the attached particle system. Particles are tinted red
 * as they enter the player and green as they leave. The player gets a trap death on any frame in
 * which at least one particle enters.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleAxis : MonoBehaviour
{
    ControlPlayer player;
    ParticleSystem ps;
    // Capture all particles in these lists
    List<ParticleSystem.Particle> enter = new List<ParticleSystem.Particle>();
    List<ParticleSystem.Particle> exit = new List<ParticleSystem.Particle>();

    void OnEnable()
    {
        // Fetched in OnEnable so ps is set before Start uses it.
        ps = GetComponent<ParticleSystem>();
    }

    void Start()
    {
        player = ControlPlayer.Instance;
        // Slot 0 of the trigger module's collider list becomes the player, so OnParticleTrigger
        // reports contact with the player.
        ps.trigger.SetCollider(0, player);

    }

    void OnParticleTrigger()
    {
        int numEnter = ps.GetTriggerParticles(ParticleSystemTriggerEventType.Enter, enter);
        int numExit = ps.GetTriggerParticles(ParticleSystemTriggerEventType.Exit, exit);

        for (int i = 0; i < numEnter; i++)
        {
            // Particle is a struct, so the copy is edited and stored back; SetTriggerParticles
            // below writes the lists back into the system.
            ParticleSystem.Particle p = enter[i];
            p.startColor = new Color32(255, 0, 0, 255);
            enter[i] = p;
        }

        for (int i = 0; i < numExit; i++)
        {
            ParticleSystem.Particle p = exit[i];
            p.startColor = new Color32(0, 255, 0, 255);
            exit[i] = p;
        }

        ps.SetTriggerParticles(ParticleSystemTriggerEventType.Enter, enter);
        ps.SetTriggerParticles(ParticleSystemTriggerEventType.Exit, exit);
        if(numEnter > 0)
        {
                player.CheckDie(TypeDie.DieTrap);
        }
    }
}
