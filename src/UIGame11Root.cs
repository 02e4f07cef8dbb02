/// <summary>
/// Game 11's table root, as far as the rest of the program reaches it: while it is on the scene the
/// heartbeat sends its logic sequence.
/// </summary>
public class UIGame11Root : UIGame9Root<UIGame11Root>
{
}
