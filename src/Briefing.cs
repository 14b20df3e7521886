/*
 * Shows the briefing screen, turns on the gameplay camera in far clue mode aimed at the game
 * target, and points the weather at that target. UpdateState waits for gameStarted and then moves
 * to InvestigationCutscene.
 */
using UnityEngine;
using CinemaDirector;

public class Briefing : LevelState
{
    public Briefing(GameManager input) : base()
    {
        input.ShowBriefing();

        SetUpCamera(input);
        SetupWeather(input);

        Debug.Log("Briefing > Level: " + input.levelInController.GetCurrentLevel().info.id + " loaded");
    }

    public override void Init()
    {
        base.Init();
    }

    public override LevelState UpdateState(GameManager input)
    {
        // Polled every update; Dispose is empty, so nothing is torn down on the switch.
        if (input.gameStarted)
        {
            return new InvestigationCutscene(input);
        }

        return this;
    }

    void SetUpCamera(GameManager input)
    {
        input.gameCamera.gameObject.SetActive(true);
        input.gameCamera.transform.parent.GetComponent<GoatCamera>().enabled = true;
        input.gameCamera.transform.parent.GetComponent<GoatCamera>().target = input.target;
        input.gameCamera.transform.parent.GetComponent<GoatCamera>().mode = GoatCameraMode.ClueFar;
    }

    void SetupWeather(GameManager input)
    {
        WeatherManager.instance.SetTarget = input.target.gameObject;
    }

    protected override void Dispose()
    {
    }
}
