/// <summary>
/// Fire subtype that adds no members of its own.
/// </summary>
public class FireD : Fire
{
	
}
