/*
 * Groups one weather type's visual and sound effects: Play starts them as children of this object,
 * Stop ends them, and each physics step updates them.
 */
using UnityEngine;

public class Weather : MonoBehaviour
{
	public WeatherType type;
	
	public VisualEffect[] visualEffects;	
	public SoundEffect[] soundEffects;
	
	private void Start ()
	{
	}
	
	public void Play ()
	{
		foreach (VisualEffect effect in visualEffects) {
			effect.Start(transform);
		}
		
		foreach (SoundEffect effect in soundEffects) {
			effect.Start(transform);
		}
	}
	
	public void Stop ()
	{
		foreach (VisualEffect effect in visualEffects) {
			effect.Stop();
		}
		
		foreach (SoundEffect effect in soundEffects) {
			effect.Stop();
		}
	}
	
	private void FixedUpdate ()
	{
		foreach (VisualEffect effect in visualEffects) {
			effect.Update();
		}
		
		foreach (SoundEffect effect in soundEffects) {
			effect.Update();
		}
	}	
	
	public GameObject SetTarget {
		set {
			// Only visual effects are passed the target, while sound effects stay attached to this
			// object.
			foreach (VisualEffect effect in visualEffects) {
				effect.SetTarget = value;
			}
		}
	}
}
