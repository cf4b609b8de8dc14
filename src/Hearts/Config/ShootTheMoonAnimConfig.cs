/*
 * Timings for the shoot-the-moon animation phases, kept per game speed in SpeedConfig.
 */
namespace Hearts.Config
{
    public class ShootTheMoonAnimConfig
    {
        public float appearTime;
        public float scaleTime;
        public float bulletShootDelay;
        public float bulletMoveTime;
        public float disappearTime;
        public float scaleUpDelay;
        public float waitTime;
    }
}
