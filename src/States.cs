/// <summary>
/// Game states shared through SceneManager.state; Sap's Update and the menus act on it.
/// </summary>
public enum States
{
	WaitingStart,
	GoingToPlay,
	GoingToStart,
	Playing,
	Menu,
	Dersler,
	Adjusting,
	Acording,
	Transpoze,
	Info
}
