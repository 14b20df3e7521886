/*
 * Holds a two-second camera move between the briefing and the observation. The constructor shows
 * an empty screen, starts a Timer with a 2-second limit and puts the camera in
 * investigation-cutscene mode on the player, with smoothing on. UpdateState ticks the timer until
 * onTimeUp sets _complete, then builds AccidentObservation and disposes, which turns smoothing
 * off.
 */
using UnityEngine;

public class InvestigationCutscene : LevelState
{
    private float _duration;
    private bool _complete;
    private Timer _cutsceneTimer;
    private GameObject _character;
    public InvestigationCutscene(GameManager input) : base()
    {
        _duration = 2;
        input.ShowEmptyScreen();
        SetUpTimer();
        SetUpCamera(input.player.transform);
    }

    public override void Init()
    {
        base.Init();
    }

    public override LevelState UpdateState(GameManager input)
    {

        if (_complete)
        {
            // AccidentObservation is built before Dispose, so its camera setup runs while
            // smoothing is still on.
            LevelState accidentObservation = new AccidentObservation(input);
            Dispose();

            return accidentObservation;
        }

        _cutsceneTimer.Tick();

        return this;
    }

    void SetUpTimer()
    {
        _cutsceneTimer = new Timer();
        _cutsceneTimer.onTimeUp += CutsceneEnd;
        _cutsceneTimer.SetTimeLimit = _duration;
        _cutsceneTimer.StartTimer();
    }

    void SetUpCamera(Transform target)
    {
        Camera.main.transform.parent.GetComponent<GoatCamera>().smoothCamera = true;
        Camera.main.transform.parent.GetComponent<GoatCamera>().target = target;
        Camera.main.transform.parent.GetComponent<GoatCamera>().mode = GoatCameraMode.investigationCutscene;
    }

    void PlaceIdleCharacter(GameManager input)
    {
        
    }

    void CutsceneEnd()
    {
        _complete = true;
        _cutsceneTimer.Reset();
    }

    protected override void Dispose()
    {
        Camera.main.transform.parent.GetComponent<GoatCamera>().smoothCamera = false;
    }
}
