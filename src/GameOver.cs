/*
 * Shared flag, set when a bullet hits a hero, that halts gameplay.
 */
using UnityEngine;

public static class GameOver {
	public static bool gameOverBool = false;
}
