/// <summary>
/// Indices of the connection messages in Localiz.str.
/// </summary>
public static class SEID
{
	public const int ID698 = 698;
	public const int ID699 = 699;
	public const int ID700 = 700;
	public const int ID701 = 701;
	public const int ID702 = 702;
	public const int ID717 = 717;
}
