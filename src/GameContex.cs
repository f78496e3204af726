/*
 * Holds game-wide state in static fields, so score, coins, lives, level and power-up flags outlive
 * scene loads until code resets them.
 */
using UnityEngine;

public class GameContex {
	//static status supper marior
	public static bool isSupperMario = false;
	public static bool isShooting = false;
	public static bool isShield = false;
	public static int numScore;
	public static int numCoin;
	public static int numLifes = 6;
	public static int curLevel = 1;
	public static int nextLevel = 2;
	public static bool admobShowReadyScene = true;
}
