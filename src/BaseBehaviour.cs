using UnityEngine;

/// <summary>
/// The PARENT class for the game's behaviours. It gives each of them its own Chronos timeline, so it
/// can be paused, slowed or sped up with the clock that timeline follows.
/// </summary>
public class BaseBehaviour : MonoBehaviour
{
    Chronos.Timeline timeline; // The timeline found on this object

    /// <summary>
    /// The Chronos Timeline on this object, found on first use
    /// </summary>
    public Chronos.Timeline myTime
    {
        get
        {
            if (timeline == null)
            {
                timeline = GetComponent<Chronos.Timeline>();
            }
            return timeline;
        }
    }
}
