using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.Purchasing.MiniJSON;

namespace UnityEngine.Purchasing
{
}
