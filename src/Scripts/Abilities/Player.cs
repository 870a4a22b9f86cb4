/*
 * The controlled animal, kept as a singleton: Awake registers the first instance and disables
 * later ones, Start adds a deactivator to every ability in the scene with build index 0, and
 * Update sends the cross-platform Horizontal and Vertical axes to MoveAbility.
 */
using UnityEngine;

public class Player : Animal
{
    private static Player instance;
    MoveAbility moveAbility;

    [SerializeField]
    Vector2 joystick;
    public static Player Instance {
        get {
            if (instance == null)
            {
                instance = FindObjectOfType<Player>();
            }
            return instance;
        }
    }

    void Awake()
    {
        // A duplicate skips base.Awake and, once disabled, gets no Start or Update.
        if (instance != null && instance != this)
        {
            Debug.Log("There is more than one player in scene! This 'Player' will be disabled.");
            enabled = false;
        }
        else
        {
            instance = this;
            base.Awake();
        }
    }

    void Start()
    {
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0)
        {
            foreach (var item in abilities)
            {
                item.AddDeactivator(this);
            }
        }

        moveAbility = GetAbility<MoveAbility>();
    }

    protected override void Update()
    {
        base.Update();

        joystick = new Vector2(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal"),
                               UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical"));
        moveAbility.moveDirection = joystick;
    }
}
