// Stands in for the Cinema Director asset: a cutscene that plays for its duration in game time.
using System;
using UnityEngine;

namespace CinemaDirector {
	public class CutsceneEventArgs : EventArgs {
	}

	public class Cutscene : MonoBehaviour {
		enum CutsceneState { Inactive, Playing, Paused }

		public float duration = 30f;
		private float runningTime;
		private CutsceneState State;

		public event EventHandler<CutsceneEventArgs> CutsceneFinished;

		public void Play() {
			State = CutsceneState.Playing;
		}

		public void Pause() {
			if (State == CutsceneState.Playing) State = CutsceneState.Paused;
		}

		// Ends the cutscene at once and finishes it.
		public void Skip() {
			if (State != CutsceneState.Inactive) Finish();
		}

		void Update() {
			if (State != CutsceneState.Playing) return;
			runningTime += Time.deltaTime;
			if (runningTime >= duration) Finish();
		}

		void Finish() {
			runningTime = 0f;
			State = CutsceneState.Inactive;
			Debug.Log("Cutscene > " + name + " finished");
			if (CutsceneFinished != null) CutsceneFinished(this, new CutsceneEventArgs());
		}
	}
}
