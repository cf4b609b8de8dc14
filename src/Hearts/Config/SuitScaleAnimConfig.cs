/*
 * Suit scale-up, scale-down and ripple timings, kept per game speed in SpeedConfig.
 */
namespace Hearts.Config
{
    public class SuitScaleAnimConfig
    {
        public float scaleUpTime;
        public float scaleDownTime;
        public float rippleEffectTimer;
    }
}
