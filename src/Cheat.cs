/*
 * Adds developer shortcuts. At start, a large amount of experience is added when the build
 * parameters' unlock flag is set. In the editor only, single key presses toggle autobot mode, end
 * the first-time tutorial and add experience. Holding W forces the player's speed and tickets.
 */
using Components;
using UnityEngine;

public class Cheat : MonoBehaviour
{
    void Start()
    {
        if (AMConfigsParser.AMBuildParamsInside.unlock)
        {
            Stats.Exp += 123499999;
        }
    }

    void Update()
    {
        if (Application.isEditor == true)
        {
            if (Input.GetKeyDown(KeyCode.S))
            {
                UISpeedLeveler.autobotMode = !UISpeedLeveler.autobotMode;
            }

            if (Input.GetKeyDown(KeyCode.T))
            {
                Tutorial.isFirstTime = false;
            }

            if (Input.GetKeyDown(KeyCode.R))
            {
                Stats.Exp += 99999;
            }

            // While W is held, every frame sets speed to 100 and tickets to 0. On release, speed
            // is set to 20 rather than to the value it had before.
            if (Input.GetKey(KeyCode.W))
            {
                Train.player.trainController.speed = 100f;
                GameController.Instance.tickets = 0;
            }
            if (Input.GetKeyUp(KeyCode.W))
            {
                Train.player.trainController.speed = 20f;
            }
        }
    }
}
