/*
 * Serializable level settings: one of fifteen DirectionMove patterns, a grid defaulting to 8 rows
 * by 11 columns, unlockItem, maxTime and bonnusTimes values, plus a jagged map and FIX_ROW/FIX_COL
 * hidden from the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class LevelDetail {
	public enum DirectionMove{
		None = 0,
		BotToTop=1,
		TopToBot=2,
		BotTopToMid =3,
		MidToBotTop =4,
		LeftToRight=5,
		RightToLeft =6,
		LeftRightToMid=7,
		MidToLeftRight =8,
		TopToLeft_BotToRight =9,
		TopToRight_BotToLeft = 10,
		RightToTop_LeftToBot = 11,
		RightToBot_LeftToTop = 12,
		Mid_To_LeftRightBotTop = 13,
		LeftRightBotTop_To_Mid = 14
	};
	public int level;
	public DirectionMove directionType;
	[HideInInspector]
	public int[][] map;
	public int row=8;
	public int col = 11;
	public int unlockItem = 20;
	public float maxTime = 5;
	public float bonnusTimes = 2;
	[HideInInspector]
	public int FIX_ROW = 6;
	[HideInInspector]
	public int FIX_COL = 11;
}
