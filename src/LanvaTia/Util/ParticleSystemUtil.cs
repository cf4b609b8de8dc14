/*
 * Extension methods that read and write a particle system's emission rate through its constantMax,
 * and that switch emission on or off.
 */
using UnityEngine;

namespace LanvaTia.Util
{
    public static class ParticleSystemUtil
    {
        public static float GetEmissionRate(this ParticleSystem particleSystem)
        {
            return particleSystem.emission.rate.constantMax;
        }

        public static void SetEmissionRate(this ParticleSystem particleSystem, float emissionRate)
        {
            // The emission module and its rate curve are structs, so the changed curve must be
            // assigned back to the module for the change to take effect.
            var emission = particleSystem.emission;
            var rate     = emission.rate;
            rate.constantMax = emissionRate;
            emission.rate = rate;
        }

        public static void EnableEmission( this ParticleSystem particleSystem, bool enabled )
        {
            // Setting enabled on this local module copy still applies, because the module writes
            // through to its particle system.
            var emission = particleSystem.emission;
            emission.enabled = enabled;
        }
    }
}
