/*
 * Serializable struct holding a PS4 flag plus one string per direction and button.
 */
using System;
using UnityEngine;

[Serializable]
public struct ControllerInput
{
	public bool isPS4;
	public string up;
	public string down;
	public string left;
	public string right;
	public string a;
	public string b;
	public string c;
}
