/*
 * Lists the ways an area clock can apply its time scale.
 */
namespace Chronos
{
    public enum AreaClockMode
    {
        Instant,
        PointToEdge,
        DistanceFromEntry
    }
}
