// The start: loads the menu, goes on to the game as the play button does, pushes the joystick and runs the game.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        EngineHost.Step();
        UnityEngine.Object.FindObjectOfType<SceneSwaper>().NextScene();
        EngineHost.Step();

        // first start: the tutorial stops time until its panels are clicked through
        var tutorial = UnityEngine.Object.FindObjectOfType<Tutorial>();
        while (tutorial != null && tutorial.gameObject.activeInHierarchy) tutorial.NextPanel();

        CrossPlatformInputManager.SetAxis("Horizontal", .3f);
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        var player = Player.Instance;
        for (int second = 1; second <= 5; second++)
        {
            EngineHost.Run(1);
            var move = player.GetAbility<MoveAbility>();
            Console.WriteLine("t={0}s velocity={1} heading={2:F0} health={3:F1} satiety={4:F1} endurance={5:F1} sleepiness={6:F1} money={7} task=\"{8}\"",
                second, player.rb.velocity, player.transform.eulerAngles.y, player.GetAbility<Health>().Value, player.GetAbility<Satiety>().Value,
                player.GetAbility<Endurance>().Value, player.GetAbility<Sleepinness>().Value, LANRIDOR.GameManager.Instance.scores,
                MissionManager.Instance.missionName.text);
        }
    }
}
