// Sound-effect ids that MusicManager.PlaySE takes.
public static class SEList {
	public const int XJ = MusicManager.SE_CLIP_CUBE_SWAP;
}
