/*
 * Builds spinning shop previews of the player's model. CreateMannequin keeps one shared template
 * made from a copy of Player, clones it per shop item, gives the item a preview camera, then calls
 * Initialize, which strips physics and every ability except CustomizeAbillity and renders the
 * model into a new texture for the item's skinImage. Awake is empty, so animal setup runs only
 * from Initialize, after the camera is assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mannequin : Animal
{
    protected static Mannequin mainMannequin;
    public CustomizeAbillity mainCustomize;
    public RenderTexture texture;
    public Camera camera;
    public static float modelScale = 1;

    public static Mannequin CreateMannequin(ShopItem shopItem)
    {
        Mannequin mannequin;
        if (mainMannequin == null)
        {
            mannequin = new GameObject("Mannequin", typeof(Mannequin)).GetComponent<Mannequin>();
            // Cloning the Player component copies its whole object under the mannequin;
            // DestroyImmediate then removes only the Player component, leaving the model.
            var main = Instantiate(Player.Instance, mannequin.transform);
            main.transform.Set(mannequin.transform, false, false);
            main.transform.localScale = Vector3.one * modelScale;
            mannequin.transform.localScale = Vector3.one;
            DestroyImmediate(main);
            shopItem.mannequin = mannequin;
            mainMannequin = shopItem.mannequin;
        }
        else if (shopItem.mannequin == null)
        {
            mannequin = shopItem.mannequin = Instantiate(mainMannequin);
        }
        else
        {
            mannequin = shopItem.mannequin;
            // Initialize makes a fresh RenderTexture, so a reused mannequin releases its old one
            // here.
            Destroy(mannequin.texture);
        }

        if (shopItem.mannequinTarget == null)
        {
            shopItem.camera = Instantiate(GamePrefabs.Instance.mannequinCamera, shopItem.transform).GetComponent<Camera>();
            shopItem.mannequinTarget = shopItem.camera.transform.GetChild(0);
        }

        mannequin.transform.Set(shopItem.mannequinTarget, false, true);
        mannequin.transform.localScale = mainMannequin.transform.localScale;
        // camera must be set before Initialize, which gives it the new target texture.
        mannequin.camera = shopItem.camera;

        mannequin.Initialize();

        if (shopItem.skinImage == null || mannequin.texture == null)
        {
            Debug.Log(shopItem.name + shopItem.transform.parent.name + shopItem.transform.parent.parent.name);
        }

        shopItem.skinImage.texture = mannequin.texture;
        return mannequin;
    }

    protected override void Awake()
    {
    }

    public void Initialize()
    {
        var renderers = GetComponentsInChildren<Renderer>(true);
        foreach (var item in renderers)
        {
            item.gameObject.layer = LayerMask.NameToLayer("Shop");
        }
        texture = new RenderTexture(256, 256, 16);
        camera.targetTexture = texture;

        var objects = new List<Object>();
        objects.AddRange(GetComponentsInChildren<Rigidbody>(true));
        objects.AddRange(GetComponentsInChildren<Collider>(true));
        var abilities = new List<Ability>(GetComponentsInChildren<Ability>(true));
        for (int i = 0; i < abilities.Count; i++)
        {
            // CustomizeAbillity and its subclasses are kept and relinked to this mannequin; every
            // other ability, collider and rigidbody is destroyed below.
            if (abilities[i] as CustomizeAbillity)
            {
                abilities[i].animal = this;
                abilities.RemoveAt(i);
                i--;

            }
        }
        objects.AddRange(abilities.ToArray());

        // Destroy would wait until the end of the frame, so lookups during the setup below would
        // still find these components; DestroyImmediate removes them now.
        foreach (var item in objects)
        {
            DestroyImmediate(item);
        }

        base.Awake();
        // Unscaled time keeps the preview animating while Time.timeScale is zero.
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        animator.SetFloat("moveForward", 1);
        transform.localScale = Vector3.one;
        GetAbility<CustomizeMaterialAbility>().ClearAdiitionals();
    }

    /// <summary>
    /// Abilities are linked and indexed first, the dictionary keeping the first ability of each
    /// type; then every AbilityAwake runs before any AbilityStart.
    /// </summary>
    protected override void InitializeAbilities()
    {
        collisionCheckers = new List<Ability>();
        abilities = new List<Ability>(GetComponentsInChildren<Ability>(true));
        foreach (Ability ability in abilities)
        {
            ability.animal = this;
        }

        abilitiesDictionary = new Dictionary<System.Type, Ability>();
        foreach (Ability ability in abilities)
        {
            if (!abilitiesDictionary.ContainsKey(ability.GetType()))
            {
                abilitiesDictionary.Add(ability.GetType(), ability);
            }
        }

        foreach (Ability ability in abilities)
        {
            ability.AbilityAwake();
        }

        foreach (Ability ability in abilities)
        {
            ability.AbilityStart();
        }
    }

    void OnEnable()
    {
        if (animator != null)
        {
            Update();
        }
    }

    protected override void Update()
    {
        // The yaw is absolute, 30 degrees per unscaled second (90 degrees at 3 s), so all
        // mannequins turn in step.
        transform.eulerAngles = Vector3.up * 30 * Time.unscaledTime;
        animator.SetFloat("moveForward", .3f);
    }
}
