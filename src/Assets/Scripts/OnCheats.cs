/*
 * At Start, shows or hides its own object to follow ScriptForCheats.onCheats.
 */
using UnityEngine;

public class OnCheats : MonoBehaviour {
	void Start () {

        if (ScriptForCheats.onCheats == true)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }

	}
}
