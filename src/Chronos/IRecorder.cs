/*
 * Contract for a recorder that can be cleared and can estimate its memory use.
 */
using UnityEngine;
using UnityEngine.Assertions;



namespace Chronos
{
    public interface IRecorder
    {
        void Reset();
        int EstimateMemoryUsage();
    }
}
