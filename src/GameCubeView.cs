// The board's waiting states, passed to GameEngine.InState/ToState as ints.
public static class GameCubeView {
	public static class WaitingState {
		public const int GWS_INITIALIZING = 1;
		public const int GWS_NORMAL = 2;
	}
}
