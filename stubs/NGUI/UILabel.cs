// NGUI 2.x replacement: a widget that shows text.
public class UILabel : UIWidget
{
	public string text;
}
