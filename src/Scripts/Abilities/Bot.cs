/*
 * Drives an AI animal: each frame it turns the path finder's world heading into local move input
 * and, once the target is reached, can face it. Bots join BotManager's bots list from Awake and
 * leave it in OnDestroy. When a manager exists, Start deactivates the bot so the manager's
 * distance checks decide when it runs again. Start also gives allies and bosses a map mark.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bot : Animal
{
    MoveAbility moveAbility;
    PathFindAbility pathFindAbility;
    public bool mustLookOnTarget;
    Health health;

    void Start()
    {
        moveAbility = GetAbility<MoveAbility>();
        pathFindAbility = GetAbility<PathFindAbility>();
        CreateMark();
        health = GetAbility<Health>();
        if (BotManager.Instance != null)
        {
            gameObject.SetActive(false);
        }
    }

    //в списке с создания: BotManager сразу выключает далёких ботов, и их Start ещё не скоро
    protected override void Awake()
    {
        base.Awake();
        if (BotManager.Instance != null)
            BotManager.Instance.bots.Add(this);
    }

    /// <summary>
    /// Allies get a green mark when they also carry ChildAbility and yellow otherwise, bosses get
    /// red, and any other bot gets no mark. Renderer.material hands back a per-renderer copy, so
    /// each color affects only this mark.
    /// </summary>
    void CreateMark()
    {
        if (GetAbility<AllyAbility>())
        {
            GameObject mapMarkPref = GamePrefabs.Instance.mapMark;

            mapMark = Instantiate(mapMarkPref, transform.position, mapMarkPref.transform.rotation);
            mapMark.transform.parent = LANRIDOR.GameManager.Instance.mapMarksContainer;
            Renderer mapMarkRend = mapMark.GetComponentInChildren<Renderer>();
            Material mapMarkMat = mapMarkRend.material;
            if (GetAbility<ChildAbility>())
            {
                mapMarkMat.color = Color.green;
            }
            else
            {
                mapMarkMat.color = Color.yellow;
            }
        }
        else if (GetAbility<BossAbility>())
        {
            GameObject mapMarkPref = GamePrefabs.Instance.mapMark;

            mapMark = Instantiate(mapMarkPref, transform.position, mapMarkPref.transform.rotation);
            mapMark.transform.parent = LANRIDOR.GameManager.Instance.mapMarksContainer;
            Renderer mapMarkRend = mapMark.GetComponentInChildren<Renderer>();
            Material mapMarkMat = mapMarkRend.material;
                mapMarkMat.color = Color.red;
        }
    }

    protected override void Update()
    {
        base.Update();
        if (pathFindAbility.active)
        {
            // The world heading is moved into the bot's local frame; local x and z fill the two
            // input axes, the same sideways/forward layout Player fills from its joystick.
            var moveDirection = transform.InverseTransformDirection(pathFindAbility.moveDirection);
            moveAbility.moveDirection = new Vector3(moveDirection.x, moveDirection.z);
        }

        // Facing is skipped without Health or at zero health, so a dead bot keeps its last
        // rotation.
        if (mustLookOnTarget && pathFindAbility.TargetReached && health != null && health.Value > 0)
        {
            transform.LookAt(pathFindAbility.target.position.XZ(transform.position));
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (BotManager.Instance != null && BotManager.Instance.bots != null)
        {
            BotManager.Instance.bots.Remove(this);
        }
    }
}
