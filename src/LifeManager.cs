/*
 * Holds the player's lives. Play is refused when none are left; nothing in the game spends a
 * life, so the count only grows, by the lives that a rewarded video adds.
 */
public class LifeManager
{
	static LifeManager _instance = null;

	public const int MAX_LIVES = 5;

	int _currentLives = MAX_LIVES;

	public static LifeManager GetInstance ()
	{
		if (_instance == null) {
			_instance = new LifeManager ();
		}
		return _instance;
	}

	public int CurrentLives {
		get { return _currentLives; }
	}

	public void AddLives (int lives)
	{
		_currentLives += lives;
	}
}
