/*
 * Holds one bundle version string as a serialized field.
 */
using UnityEngine;

public class ZGBundleVersionData : MonoBehaviour
{
	public string BundleVersion;
}
