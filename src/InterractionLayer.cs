/*
 * Serializable pairing of a physics layer with a physic material.
 */
using System;
using UnityEngine;

[Serializable]
public class InterractionLayer
{
	public PhysicLayers layer;
	public PhysicMaterial material;
}
