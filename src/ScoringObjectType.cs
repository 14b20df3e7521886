/// <summary>
/// Kinds of scored objects; ScoreController counts and sums points per kind.
/// </summary>
public enum ScoringObjectType {
	Bonus,
	Car,
	Pedestrian,
	TrafficOutlaw,
	Checkpoint
}
