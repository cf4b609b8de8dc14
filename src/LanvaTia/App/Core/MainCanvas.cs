using UnityEngine;

namespace LanvaTia.App.Core
{
	/// <summary>
	/// Marks the application's main canvas so it can be bound in the container.
	/// </summary>
	public class MainCanvas : MonoBehaviour
	{
	}
}
