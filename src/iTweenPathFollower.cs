/*
 * Starts a looping iTween move along a path's nodes, with the duration either given directly or
 * derived from path length divided by speed.
 */
using UnityEngine;

public class iTweenPathFollower : MonoBehaviour {

	public enum FollowType { Speed, Time };

	public float followSpeed;
	public iTweenPath pathRef;
	public float followTime = 1f;
	public FollowType followType = FollowType.Time;
	public iTween.EaseType easing = iTween.EaseType.easeInSine;
	public bool orientToPath = true;

	void Start () {
		if (pathRef == null) {
			Debug.LogWarning("iTweenPathFollower > path not defined");
			return;
		}

		float calculatedTime = 0f;

		if (followType == FollowType.Time) {
			calculatedTime = followTime;
		}
		else if (followType == FollowType.Speed) {
			// With fewer than two nodes or zero speed, calculatedTime stays 0.
			if (pathRef.nodeCount > 1 && followSpeed != 0) {
				float pathLength = 0f;
				Vector3 lastNode = pathRef.nodes[0];
				for (int i=1; i < pathRef.nodeCount; i++) {
					pathLength += Vector3.Distance(lastNode, pathRef.nodes[i]);
					lastNode = pathRef.nodes[i];
				}
				// Example: nodes (0,0,0), (3,4,0), (3,4,12) give length 5+12=17, and speed 2
				// yields 8.5 seconds.
				calculatedTime = pathLength / followSpeed;
			}
		}

		iTween.MoveTo(gameObject, iTween.Hash("path", pathRef.nodes.ToArray(), "time", calculatedTime, "loopType", "loop", "easetype",  easing, "orientToPath", orientToPath));
	}
}
