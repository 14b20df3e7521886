/*
 * Fills the result dashboard from GameController each time it is enabled: the fire class letter,
 * the time spent and whether the fire was put out.
 */
using UnityEngine;

public class Dashboard : MonoBehaviour {

    public UILabel fireClass;
    public UILabel extinguished;
    public UILabel timeSpend;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        // A fire type outside the three classes leaves the class label unchanged.
        switch (GameController.instance.fireType)
        {
            case Rooms.ClassA:
                fireClass.text = FireTypes.CLASS_A;
                break;
            case Rooms.ClassB:
                fireClass.text = FireTypes.CLASS_B;
                break;
            case Rooms.ClassC:
                fireClass.text = FireTypes.CLASS_C;
                break;
        }

        // Only minutes and seconds are shown, so 1h 05m 07s appears as 05:07.
        timeSpend.text = string.Format("{0:D2}:{1:D2}", GameController.instance.TimeSpend.Minutes, GameController.instance.TimeSpend.Seconds);

        if (GameController.instance.Extinguished)
        {
            extinguished.text = "Да";
        }
        else
        {
            extinguished.text = "Нет";
        }

    }
}
