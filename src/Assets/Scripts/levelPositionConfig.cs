/*
 * On Awake, hands the level positions set in the Inspector to the shared static field on
 * globalManager.
 */
using pkflightdll;
using UnityEngine;

public class levelPositionConfig : MonoBehaviour
{
	public levelPositions[] levelPositionsInfo;

	private void Awake()
	{
		globalManager.levelPositionsInfo = null;
		globalManager.levelPositionsInfo = levelPositionsInfo;
	}
}
