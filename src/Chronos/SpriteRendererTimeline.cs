using UnityEngine;



namespace Chronos
{
}
