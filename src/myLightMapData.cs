/*
 * Serializable pairing of a GameObject with a Vector4 offset.
 */
using System;
using UnityEngine;

[Serializable]
public class myLightMapData
{
	public GameObject prob;

	public Vector4 tOfset;
}
