/*
 * Component holding one serialized choice between the Local and Server manifest load locations.
 */
using UnityEngine;

public class ManifestDebug : MonoBehaviour
{
	public ManifestLoadLocation loadLocation;

	public enum ManifestLoadLocation
	{
		Local,
		Server
	}
}
