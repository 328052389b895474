using UnityEngine;

public partial class GameEngine : MonoBehaviour {

	// Training boards: the starting cube type of each cell, [x, y] with x = 0 the bottom row,
	// for the tutorial stages until trained. Plain jewels in no line of three, except the one
	// swap that the tutorial hint shows (MessageWindow.ShowStageTargetBanner).

	// stage 1: swap (3,3) down into (2,3) to match row 2.
	private static int[,] stage1 = {
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 2, 1, 2, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 3, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 }
	};

	// stage 325: swap (4,4) down into (3,4) to match blue (2) on row 3.
	private static int[,] stage325 = {
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 3, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 2, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 3, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 }
	};

	// stage 561: swap (3,4) down into (2,4) to match row 2.
	private static int[,] stage561 = {
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 4, 3, 4, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 3, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 }
	};

	// stage 605: swap (5,4) down into (4,4) to match row 4.
	private static int[,] stage605 = {
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 3, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 4, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 3, 1, 3, 1, 3 }
	};

	// stage 2 and stage 621 teach the same first step as stage 1 and stage 325.
	private static int[,] stage2 = stage1, stage621 = stage325;
}
