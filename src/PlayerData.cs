/// <summary>
/// A plain record of one player's ID, name, score, deaths and connection flag, not a component.
/// </summary>
public class PlayerData
{
	public string ID;
	public string Name;
	public int Score;
	public int Dead;
	public bool IsConnected;
}
