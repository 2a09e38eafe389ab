using UnityEngine;

public class AddMissingsObjectToMenu : MonoBehaviour
{
	public HUDManager hudManager;
	public string[] objects;
	// Use this for initialization
	void Start ()
	{
		// Editor-only helper: outside the editor the object destroys itself, so F4 does nothing in
		// builds.
		if (!Application.isEditor) {
			Destroy (gameObject);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.F4)) {
			AddPredmets ();
		}
	}
	
	public void AddPredmets ()
	{
		if (hudManager) {
			foreach (string s in objects) {
				hudManager.AddPredmetInsideMenu (s, s);
			}
		}
	}
}
