using UnityEngine;

namespace Chronos
{
}
