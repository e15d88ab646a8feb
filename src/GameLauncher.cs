/*
 * Holds the game name and an empty hook that Unity calls once before the first scene loads.
 */
using UnityEngine;

public class GameLauncher
{
	public const string GameName = "Yarrrdmen";

	[RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
	public static void OnGameLaunch()
	{
	}
}
