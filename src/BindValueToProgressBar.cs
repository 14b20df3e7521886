using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class BindValueToProgressBar : MonoBehaviour {
	
	public PropertyReference source;
	private UISlider slider;

	// Use this for initialization
	void Start () {
		slider = GetComponent<UISlider>();
	}
	
	// Update is called once per frame
	void Update () {
		// The cast unboxes, so the source must hold a float; another numeric type such as int
		// throws at runtime.
		slider.value = (float)source.Get();
	}
}
