/*
 * Serializable pair of a shader property name and a normal flag.
 */
using UnityEngine;
using System;

[Serializable]
public class ShaderProperties {
	public bool markAsNormal;
	public string propertyName;

	public ShaderProperties(bool normal, string name) {
		markAsNormal = normal;
		propertyName = name;
	}
}
