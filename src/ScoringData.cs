/// <summary>
/// Points scored for one object, kept by ScoreController under the object's type.
/// </summary>
public class ScoringData {

	public int points;
	public ScoringObjectType type;

	public ScoringData(int points, ScoringObjectType type) {
		this.points = points;
		this.type = type;
	}
}
