using UnityEngine;

public class FollowLink : MonoBehaviour {

	private string _link;	

	// Use this for initialization
	void Start () {
		_link = "https://play.google.com/store/apps/details?id=com.example.app.pro";
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// An empty link opens nothing.
	/// </summary>
	void OnClick() {
		if (_link != string.Empty)
			Application.OpenURL(_link);
	}
}
