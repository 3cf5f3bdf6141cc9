// Stand-in for the FastReport report engine: written from the calls in parts 006 and 007,
// not the engine's code.
namespace FastReport.Utils
{
    /// <summary>
    /// Report units in pixels at 96 dpi.
    /// </summary>
    public static class Units
    {
        public const float Centimeters = 96f / 2.54f;
    }
}
