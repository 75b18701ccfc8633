/*
 * An empty component class that declares no fields or methods.
 */
using UnityEngine;

namespace Scripts_SelleNia.Debuging
{
	class CustomConsole : MonoBehaviour
	{
	}
}
