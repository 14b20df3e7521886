/// <summary>
/// Mission texts shown on the game HUD.
/// </summary>
public class Descriptions {

	public static string LOOKOUT = "Drive to the lookout point and find out what happened";
	public static string RESCUE = "Get to the victim before the time is up";
}
