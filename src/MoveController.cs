using UnityEngine;

/// <summary>
/// Moves a character between three lanes along the z axis. The middle lane is the z it starts on
/// (zMoveTo's first value); up is toward +z and down toward -z, one lane at a time.
/// </summary>
public class MoveController : BaseBehaviour
{
    [Header("Lanes")]
    [Tooltip("Z position of the lane the character moves to")]
    public float zMoveTo;
    [Tooltip("Distance between two lanes")]
    public float laneDistance;

    int lane; // -1 is the lower lane, 0 the middle one and 1 the upper one

    /// <summary>
    /// Moves one lane up, unless already on the upper lane
    /// </summary>
    public void MoveUp()
    {
        if (lane < 1)
        {
            lane++;
            zMoveTo += laneDistance;
        }
    }

    /// <summary>
    /// Moves one lane down, unless already on the lower lane
    /// </summary>
    public void MoveDown()
    {
        if (lane > -1)
        {
            lane--;
            zMoveTo -= laneDistance;
        }
    }
}
