/// <summary>
/// Game 10's table root, as far as the rest of the program reaches it: while it is on the scene the
/// heartbeat sends its logic sequence.
/// </summary>
public class UIGame10Root : UIGame9Root<UIGame10Root>
{
}
