using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

// Walks the mechanic by the joystick while it is enabled.
public class HeroCtrl : MonoBehaviour {
	public bool joystickEnabled = true;
	public float speed = 3f;
	private CharacterController cc;

	void Start () {
		cc = GetComponent<CharacterController> ();
	}

	void Update () {
		if (joystickEnabled) {
			cc.Move (new Vector3 (CrossPlatformInputManager.GetAxis ("Horizontal"), 0, CrossPlatformInputManager.GetAxis ("Vertical")) * speed * Time.deltaTime);
		}
	}
}
