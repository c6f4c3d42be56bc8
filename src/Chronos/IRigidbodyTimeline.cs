/*
 * Rigidbody properties a timeline exposes for reading and writing.
 */
namespace Chronos
{
    public interface IRigidbodyTimeline
    {
        float mass { get; set; }
        float drag { get; set; }
        float angularDrag { get; set; }
    }
}
