/// <summary>
/// The info dialog's pages, see InfoDialog.openDialog.
/// </summary>
public enum INFO
{
	menu,
	dersler,
	proinfo,
	position,
	acord
}
