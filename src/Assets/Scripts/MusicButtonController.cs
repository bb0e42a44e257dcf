using UnityEngine;

public class MusicButtonController : MonoBehaviour {
	
	private tk2dButton button;

	// Use this for initialization
	private void Start () {
		
		// GetComponent must find a tk2dButton on this object, or the next line throws.
		button = this.GetComponent<tk2dButton>();
		
		button.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(ButtonDown);
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Called on each press; it performs no action.
	/// </summary>
	public void ButtonDown(tk2dButton button) {
		
	}
}
