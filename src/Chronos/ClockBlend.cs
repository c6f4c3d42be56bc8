/*
 * Lists two ways clock scales combine: multiplied or added.
 */
namespace Chronos
{
    public enum ClockBlend
    {
        Multiplicative,
        Additive
    }
}
