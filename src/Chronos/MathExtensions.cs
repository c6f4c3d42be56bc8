using System;
using UnityEngine;
using Random = System.Random;

namespace Chronos
{
}
