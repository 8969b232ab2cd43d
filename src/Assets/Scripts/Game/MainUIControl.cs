/// <summary>
/// A scene singleton that holds the profile panel, whose LoadData logs the player's money.
/// </summary>
public class MainUIControl : SingletonMono<MainUIControl>
{
    public PlayerProfileUI playerProfileUI = new PlayerProfileUI();
}
