/// <summary>
/// One owned gun in the shared list, identified by detail_id.
/// </summary>
public class GunCrafRecord
{
    public int detail_id;
}
