/*
 * Component whose only content is a public Vector2 size, set in the Inspector and read by other
 * code.
 */
using UnityEngine;

public class ShadowController : MonoBehaviour {

	public Vector2 size;
	
}
