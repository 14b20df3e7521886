using UnityEngine;

public class ToggleGroup : MonoBehaviour {

    public ToggleButton[] group;

	// Use this for initialization
	void Start () {

        foreach (var item in group)
        {
            item.ToggleEvent += new ToggleButton.EventHandler(UpdateGroup);
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Turns off every member except the sender, so at most one stays on.
    /// </summary>
    private void UpdateGroup(object sender) {

        Debug.Log(sender);

        foreach (var item in group)
        {
            // Members are switched off with Toggle, which only sets state and does not raise this
            // handler again.
            if (sender != item)
                item.Toggle(false);
        }

    }
}
