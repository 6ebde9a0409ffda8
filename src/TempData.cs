/// <summary>
/// One static game state, set to Playing or Menu by the host and tests.
/// </summary>
public enum GameState { Menu, Playing }

public class TempData {

	public static GameState GameState;
}
