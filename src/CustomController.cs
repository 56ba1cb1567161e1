using UnityEngine;

/// <summary>
/// Gameplay state read by LoadScript: whether the trailer carries cargo, and which unload
/// destination point the guide arrow moves to.
/// </summary>
public class CustomController : MonoBehaviour
{
	public static bool isTrailerActive;

	public GameObject[] UnLoadDestinationPoints;
	public int RandomPos;

	void Start ()
	{
		// The upper bound is excluded, so RandomPos lies inside UnLoadDestinationPoints.
		RandomPos = Random.Range (0, UnLoadDestinationPoints.Length);
	}
}
