/// <summary>
/// The slot games' lobby info (channel 35): the server's soltList.
/// </summary>
public class SlotInfoData
{
    public string[] SlotList;
}
