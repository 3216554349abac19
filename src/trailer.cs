/*
 * Holds only a static flag, Race, that any script can read or set.
 */
using UnityEngine;

public class trailer : MonoBehaviour {

	public static bool Race;
}
