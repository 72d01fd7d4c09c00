/// <summary>
/// Where the game is: whether the sounds have loaded, and the current and previous page ids.
/// </summary>
public class GameStatus
{
	public static bool hasLoadSound = false;
	public static int currentPage = 0;
	public static int prePage = 0;
}
