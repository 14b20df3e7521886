/*
 * Inspector-editable pair of an Extinguishers value and its extinguish rate.
 */
using UnityEngine;

[System.Serializable]
public class ExtinguisherHelper
{
    public Extinguishers extinguisher;
    public float extinguishRate;
}
