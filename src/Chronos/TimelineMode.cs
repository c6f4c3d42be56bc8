/*
 * Two modes for how a timeline is configured: local or global.
 */
namespace Chronos
{
    public enum TimelineMode
    {
        Local,
        Global
    }
}
