/*
 * Contract for a region clock: scale per timeline, point containment, blending and releasing
 * captured timelines.
 */
using UnityEngine;

namespace Chronos
{
    public interface IAreaClock
    {
        void Release(Timeline timeline);
        void ReleaseAll();
        float TimeScale(Timeline timeline);
        float timeScale { get; }
        AreaClockMode mode { get; }
        ClockBlend innerBlend { get; set; }
        bool ContainsPoint(Vector3 point);
    }
}
