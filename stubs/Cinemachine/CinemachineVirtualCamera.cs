// Stand-in for the camera plug-in: a virtual camera with its priority.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        /// <summary>
        /// The live camera is the one with the highest priority.
        /// </summary>
        public int m_Priority = 10;
    }
}
