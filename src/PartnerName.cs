/// <summary>
/// Partner platforms known by name: DALDERIO_COM and KONGREGATE.
/// </summary>
public enum PartnerName
{
	DALDERIO_COM,
	KONGREGATE,
}
