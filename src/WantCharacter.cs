/*
 * Inspector flag saying whether this object is a character or a machine.
 */
using UnityEngine;

public class WantCharacter : MonoBehaviour {

	[Header("Machine Or Character")]
	public bool isCharacter;
	public bool IsCharacter()
	{
		return isCharacter;
	}
}
