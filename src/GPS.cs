/*
 * Start and Update have empty bodies, so the component does nothing per frame.
 */
using UnityEngine;

public class GPS : MonoBehaviour
{


	void Start ()
	{

	
	}

	void Update ()
	{
	
	}

}
