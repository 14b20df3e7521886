/*
 * Runs the investigation phase of a level. The constructor hides the player, puts a clue marker
 * over each decoration and target spawn, aims the camera at the lookout spawn and starts the level
 * timer. Clicking a marker calls MarkerSelected, which shows that clue's description and moves the
 * camera close to its spawn. A second click, or a zoom-out, calls UnselectTarget to return to the
 * lookout view. UpdateState ticks the timer each frame until the score controller's change event
 * sets _backupSelected, then disposes this state and returns a RescueTrip.
 */
using UnityEngine;
using System.Collections.Generic;
using CinemaDirector;
using Marker3DOptions;
using Pathfinding;
public class AccidentObservation : LevelState
{

    private ScoringObjectType _rightAnswerType;
    private ScoringObjectType _playerAnswerType;
    /// <summary>
    /// Set inside the score event handler, but acted on only at the next UpdateState.
    /// </summary>
    private bool _backupSelected;
    
    /// <summary>
    /// Every marker created by CreateMarkerFor; Dispose destroys each one and then sets the list to
    /// null.
    /// </summary>
    private List<Marker3D> _markers;
    /// <summary>
    /// The lookout spawn the camera returns to when no clue is selected; Dispose destroys its
    /// GameObject.
    /// </summary>
    private Transform _lookoutTransform;
    /// <summary>
    /// The camera target MarkerSelected last looked at; UnselectTarget switches it off.
    /// </summary>
    private GoatCameraTarget _target;

    /// <summary>
    /// Ticked in UpdateState; Dispose saves its current time to prefs.
    /// </summary>
    private Timer _timer;
    private bool _timeUp;

    public AccidentObservation(GameManager input) : base()
    {
        _markers = new List<Marker3D>();
        GameRoot.Game.uiManager.descriptionPanel.gameObject.SetActive(false);

        input.ShowInvestigationScreen();
        input.SwitchTimer(true);

        // Read before the markers and the camera are set up, because both use it; it needs the
        // level chosen by SelectLevel in CampaignPreload.
        _lookoutTransform = input.levelOutController.GetSpawnByType(SpawnType.LookoutPoint);

        // The player object stays hidden while the scene is viewed from the lookout.
        DisablePlayer(input);
        MarkAttentionLocus(input);
        SetUpCameraRandom(input);

        SetUpLevelTimer(input);

        // Both are removed in Dispose, so a later zoom-out or answer no longer reaches this state.
        input.onZoomOut += UnselectTarget;

        // Any score change counts, whatever the answer, and ends this state on the next update.
        ScoreController.instance.scoreChangeEvent += OnBackupSelected;
        
        Debug.Log("Investigation > Level: " + input.levelInController.GetCurrentLevel().info.id + " loaded");
    }

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// The flag is checked before ticking, so the frame that switches to RescueTrip neither ticks
    /// nor redraws the timer. Dispose runs before RescueTrip is built, so the handlers are detached
    /// first.
    /// </summary>
    public override LevelState UpdateState(GameManager input)
    {
        if (_backupSelected)
        {
            Dispose();

            return new RescueTrip(input);
        }

        _timer.Tick();
        // The remaining time is formatted by Timer.TimeStatusInString and pushed to the game
        // manager every frame.
        input.UpdateTimer(Timer.TimeStatusInString(_timer.GetTimeRest));

        return this;
    }

    bool IsBackupCorrect(GameManager input)
    {
        foreach (AnswerType answer in input.levelInController.GetCurrentLevel().correctAnswer)
        {
            if (answer == ScoreController.instance.playerAnswer)
            {
                return true;
            }

            return false;
        }
        return false;
    }

    /// <summary>
    /// Decoration and target spawns get the same marker prefab; they differ only by the type and
    /// description CreateMarkerFor copies from each spawn's ClueInfo.
    /// </summary>
    void MarkAttentionLocus(GameManager input)
    {
        Transform[] decoChildren = input.levelOutController.GetSpawnsByParentType(SpawnType.Deco);
        Transform[] targetChildren = input.levelOutController.GetSpawnsByParentType(SpawnType.Target);

        foreach (Transform child in decoChildren)
        {
            CreateMarkerFor(child, input.uiManager.clueMarker);
        }

        foreach (Transform child in targetChildren)
        {
            CreateMarkerFor(child, input.uiManager.clueMarker);
        }
    }

    /// <summary>
    /// Adds the prefab under a UI screen's active root and binds it to the spawn. It copies the
    /// spawn's ClueInfo type and description onto the camera target and hooks MarkerSelected to its
    /// click. The spawn needs a ClueInfo, and the prefab needs a Marker3D and a GoatCameraTarget.
    /// </summary>
    void CreateMarkerFor(Transform targetTransform, Marker3D customMarkerPrefab = null)
    {
        GameObject marker = NGUITools.AddChild(GameRoot.Game.uiManager.Screens[7].stateOn, customMarkerPrefab.gameObject);

        Marker3D clueMarker = marker.GetComponent<Marker3D>();

        clueMarker.targetTransform = targetTransform;
        marker.GetComponent<GoatCameraTarget>().type = targetTransform.GetComponent<ClueInfo>().type;
        _markers.Add(clueMarker);
        // _markers[_markers.Count - 1] is the marker just added, so the handler and description go
        // on clueMarker.
        _markers[_markers.Count - 1].GetComponent<GoatCameraTarget>().ClickEvent += MarkerSelected;
        _markers[_markers.Count - 1].GetComponent<GoatCameraTarget>().description = targetTransform.GetComponent<ClueInfo>().description;
    }

    /// <summary>
    /// Gets the clicked camera target as object and compares it by reference with each marker's
    /// GoatCameraTarget. An unselected match is selected and zoomed to, and a selected match is
    /// unselected. The loop returns at the first match.
    /// </summary>
    void MarkerSelected(object marker)
    {
        // A marker still selected is let go first, so only the clicked one ends up selected.
        if (_target != null && _target.selected && (object)_target != marker)
        {
            UnselectTarget();
        }

        for (int i = 0; i < _markers.Count; i++)
        {
            // _target is overwritten on each pass, so once a match returns it refers to the
            // clicked marker.
            _target = _markers[i].GetComponent<GoatCameraTarget>();

            if ((object)_target == marker && !_target.selected)
            {
                _target.Switch(true);

                // Decoration clues hide the make-move button; every other type shows it.
                if (_target.type == SpawnType.Deco)
                {
                    GameRoot.Game.uiManager.makeMoveButton.gameObject.SetActive(false);
                }
                else
                {
                    GameRoot.Game.uiManager.makeMoveButton.gameObject.SetActive(true);
                }

                GameRoot.Game.uiManager.descriptionPanel.gameObject.SetActive(true);
                GameRoot.Game.uiManager.SetDescriptionLabel(_target.description);

                // The offset is saved before the camera is moved; UnselectTarget calls
                // RestoreAngleOffset when it returns to the lookout.
                Camera.main.transform.parent.GetComponent<GoatCamera>().SaveOffset();
                Camera.main.transform.parent.GetComponent<GoatCamera>().target = _target.GetComponent<Marker3D>().targetTransform;
                Camera.main.transform.parent.GetComponent<GoatCamera>().mode = GoatCameraMode.ClueClose;
                Camera.main.transform.parent.GetComponent<GoatCamera>().returnOnEndDrag = true;
                // The far clip drops from 600 to 80 in close mode; UnselectTarget sets it back to
                // 600.
                Camera.main.farClipPlane = 80;
                return;
            }

            if ((object)_target == marker && _target.selected)
            {
                UnselectTarget();
                return;
            }
        }
    }

    /// <summary>
    /// Undoes MarkerSelected: it switches the marker off, resets the label to the game target's
    /// name, hides the panel and puts the camera back in lookout mode. It needs _target to be set,
    /// because the zoom-out event calls it too.
    /// </summary>
    void UnselectTarget()
    {
        _target.Switch(false);
        GameRoot.Game.uiManager.SetDescriptionLabel(GameRoot.Game.target.name);
        GameRoot.Game.uiManager.descriptionPanel.gameObject.SetActive(false);

        Camera.main.transform.parent.GetComponent<GoatCamera>().RestoreAngleOffset();
        Camera.main.transform.parent.GetComponent<GoatCamera>().target = _lookoutTransform;
        Camera.main.transform.parent.GetComponent<GoatCamera>().mode = GoatCameraMode.Lookout;
        Camera.main.transform.parent.GetComponent<GoatCamera>().returnOnEndDrag = false;
        Camera.main.farClipPlane = 600;
    }

    void EnablePlayer(GameManager input)
    {
        input.player.gameObject.SetActive(true);
    }

    void DisablePlayer(GameManager input)
    {
        input.player.gameObject.SetActive(false);
    }

    void DisableTarget(GameManager input)
    {
        input.target.gameObject.SetActive(false);
    }

    void SetUpCameraTo(Transform target)
    {
        Camera.main.transform.parent.GetComponent<GoatCamera>().returnOnEndDrag = false;
        Camera.main.transform.parent.GetComponent<GoatCamera>().target = target;
        Camera.main.transform.parent.GetComponent<GoatCamera>().mode = GoatCameraMode.ClueClose;
    }

    /// <summary>
    /// Aims the camera at the lookout spawn in lookout mode with returnOnEndDrag off, the same view
    /// UnselectTarget restores.
    /// </summary>
    void SetUpCameraRandom(GameManager input)
    {
        Transform[] decoChildren = input.levelOutController.GetSpawnsByParentType(SpawnType.Deco);
        Camera.main.transform.parent.GetComponent<GoatCamera>().returnOnEndDrag = false;

        Camera.main.transform.parent.GetComponent<GoatCamera>().target = _lookoutTransform;
        Camera.main.transform.parent.GetComponent<GoatCamera>().mode = GoatCameraMode.Lookout;
    }

    void SetupNavigationAI(GameManager input)
    {
        input.levelOutController.carSpawner.DespawnAll();
        input.levelOutController.carSpawner.gameObject.SetActive(false);
    }

    void SetupWeather(GameManager input)
    {
        WeatherManager.instance.SetTarget = input.target.gameObject;
    }

    void OnBackupSelected()
    {
        _backupSelected = true;
    }

    /// <summary>
    /// The limit comes from the current level's info.timeLimit; onTimeUp is handled by
    /// LevelTimeIsUp.
    /// </summary>
    void SetUpLevelTimer(GameManager input)
    {
        _timer = new Timer();
        _timer.StartTimer();
        _timer.SetTimeLimit = input.levelInController.GetCurrentLevel().info.timeLimit;
        _timer.onTimeUp += LevelTimeIsUp;
    }

    void LevelTimeIsUp()
    {
        _timeUp = true;
    }

    /// <summary>
    /// Saves the elapsed time, destroys every marker and the lookout object, nulls the list and
    /// unhooks both handlers. It also frees the camera's rotation limit and turns drag return back
    /// on. The state must not be updated afterwards, since _markers is null.
    /// </summary>
    protected override void Dispose()
    {
        // Overwrites the timeSpent value that CampaignPreload set to 0.
        PlayerPrefsExt.SetFloat(PlayerPrefsExt.PrefKeys.timeSpent, _timer.GetCurrentTime);
        _backupSelected = false;

        for (int i = 0; i < _markers.Count; i++)
        {
            GameObject.Destroy(_markers[i].gameObject);
        }

        GameObject.Destroy(_lookoutTransform.gameObject);

        _markers = null;
        GameRoot.Game.onZoomOut -= UnselectTarget;
        ScoreController.instance.scoreChangeEvent -= OnBackupSelected;

        GameRoot.Game.uiManager.SetDescriptionLabel(GameRoot.Game.target.name);

        Camera.main.transform.parent.GetComponent<GoatCamera>().limitRotation = false;
        Camera.main.transform.parent.GetComponent<GoatCamera>().returnOnEndDrag = true;
    }
}
