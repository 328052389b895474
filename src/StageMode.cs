// The stage modes that code names (StageManager.StageMode holds the current one; the first meta row
// of a stage grid gives it).
public class StageMode
{
	public const int GATHER = 3;
}
