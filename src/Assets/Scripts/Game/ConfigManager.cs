/// <summary>
/// Exposes one static owned-gun list that lasts for the whole process, so the tests clear it
/// themselves.
/// </summary>
public class ConfigManager
{
    public static ConfigGunCraf configGunCraf = new ConfigGunCraf();
}
