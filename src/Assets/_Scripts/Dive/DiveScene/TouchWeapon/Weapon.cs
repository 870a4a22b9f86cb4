using UnityEngine;


public class Weapon : MonoBehaviour
{
    public enum Type { Punch, Spray };

    public Type type = Type.Punch;

    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
