using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps every scored object under its type, and the backup the player chose.
/// </summary>
public class ScoreController : MonoBehaviour {

	public delegate void ScoreIncHandler(ScoringObjectType type);
	public event ScoreIncHandler scoreIncEvent;

	public delegate void ScoreChangeHandler();
	public event ScoreChangeHandler scoreChangeEvent;

	public static ScoreController instance;

	private List<ScoringData> _scores = new List<ScoringData>();
	private AnswerType _playerAnswer;

	void Awake() {
		instance = this;
	}

	public void AddPoints(ScoringData data) {
		_scores.Add(data);
		Debug.Log("ScoreController > " + data.points + " points for " + data.type);
		if (scoreIncEvent != null) {
			scoreIncEvent(data.type);
		}
	}

	/// <summary>
	/// Records a penalty under its type, as positive points that Success subtracts; it raises no
	/// scoreIncEvent.
	/// </summary>
	public void SubsPoints(ScoringData data) {
		_scores.Add(data);
		Debug.Log("ScoreController > " + data.points + " penalty points for " + data.type);
	}

	public int CountObjectsByType(ScoringObjectType type) {
		return _scores.FindAll(s => s.type == type).Count;
	}

	public int PointsByType(ScoringObjectType type) {
		int points = 0;
		foreach (ScoringData data in _scores.FindAll(s => s.type == type)) {
			points += data.points;
		}
		return points;
	}

	/// <summary>
	/// Choosing a backup sets this, and that raises scoreChangeEvent.
	/// </summary>
	public AnswerType playerAnswer {
		get { return _playerAnswer; }
		set {
			_playerAnswer = value;
			if (scoreChangeEvent != null) {
				scoreChangeEvent();
			}
		}
	}
}
