using UnityEngine;

public partial class GameEngine : MonoBehaviour {

	// Training boards: the starting cube type of each cell, [x, y] with x = 0 the bottom row,
	// for the tutorial stages until trained. Plain jewels in no line of three, except the one
	// swap that the tutorial hint shows (MessageWindow.ShowStageTargetBanner); a cell that holds
	// an object or a hole in the stage's grid (StageData.Grids) shows it, the grid deciding.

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

	// stage 2: the same first swap as stage 1, under the hole at (3,2) (0: no cube); the match leaves
	// (2,2) empty for the second step to move (2,1) into.
	private static int[,] stage2 = {
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 2, 1, 2, 1, 3, 1, 3 },
		{ 4, 2, 0, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 3, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 }
	};

	// stage 325: swap (4,4) down into (3,4) to match blue (2) on row 3, by the bottle (960) at (2,4).
	private static int[,] stage325 = {
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 960, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 2, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 3, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 }
	};

	// stage 561: swap (3,4) down into (2,4) to match green (4) on row 2, by the windmill (759) at
	// (1,4); once row 2 has fallen, the same swap matches red (1) there.
	private static int[,] stage561 = {
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 759, 4, 2, 4, 2 },
		{ 3, 1, 3, 4, 2, 4, 3, 1, 3 },
		{ 4, 2, 4, 1, 4, 1, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 3, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 }
	};

	// stage 605: swap (5,4) down into (4,4) to match green (4) on row 4, by the green flower (684) at (3,4).
	private static int[,] stage605 = {
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 3, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 684, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 4, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 3, 1, 3, 1, 3 }
	};

	// stage 621: swap (4,4) down into (3,4) to match blue (2) on row 3, by the blue flower (672) at (2,4).
	private static int[,] stage621 = {
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 672, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 2, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 },
		{ 3, 1, 3, 1, 3, 1, 3, 1, 3 },
		{ 4, 2, 4, 2, 4, 2, 4, 2, 4 },
		{ 1, 3, 1, 3, 1, 3, 1, 3, 1 },
		{ 2, 4, 2, 4, 2, 4, 2, 4, 2 }
	};
}
