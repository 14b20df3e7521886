/*
 * Loads a campaign level. Init selects the level's output data and resets time spent, then sets up
 * the player, decoration, lookout, target, weather, sound, minimap and pedestrians, hides the
 * gameplay camera and starts the level's cutscene. UpdateState waits for gameLoaded. For ids 199,
 * 299 and 399 it marks the level complete, sets a progress flag, returns to the menu and hands
 * back Empty; any other id moves on to Briefing. If no level output matches, only an error is
 * logged and the state keeps waiting.
 */
using UnityEngine;
using CinemaDirector;

public class CampaignPreload : LevelState {

    /// <summary>
    /// Camera.main, captured in Init; HandleCutsceneFinished turns it back on.
    /// </summary>
    private Camera _mainCamera;
    private GameObject _cutscene;

    /// <summary>
    /// Stored by the constructor because Init takes no arguments.
    /// </summary>
    private GameManager _gameManager;
    public CampaignPreload(GameManager input)
    {
        _gameManager = input;
    }

    public override void Init()
    {
        // SelectLevel also applies the level's time-of-day lighting, and every setup step below
        // reads the level it selects.
        if(_gameManager.levelOutController.SelectLevel(_gameManager.levelInController.GetCurrentLevel().info))
        {
            PlayerPrefsExt.SetFloat(PlayerPrefsExt.PrefKeys.timeSpent, 0);
            _mainCamera = Camera.main;
            _gameManager.ShowEmptyScreen();
            _gameManager.gameCamera = _mainCamera;
            _gameManager.HideCarSelectButton();
            // GameLoaded is called before the cutscene starts, not when it ends.
            _gameManager.GameLoaded();
            SetupPlayer(_gameManager);
            SetupDecoGroup(_gameManager);
            SetupLookoutPoint(_gameManager);
            SetupTarget(_gameManager);
            // Needs input.target, so it follows SetupTarget.
            SetupWeather(_gameManager);
            PlayAmbientSounds();
            SetupMinimap(_gameManager);
            // Must follow SetupPlayer, because the spawner centres on input.player.
            SetupPedestrianAI(_gameManager);
            // Hidden while the cutscene plays; Briefing turns it back on.
            _gameManager.gameCamera.gameObject.SetActive(false); 

            _gameManager.StartCutsceneByType(_gameManager.levelInController.GetCurrentLevel().cutsceneType);

            Debug.Log("Preload > Level: " + _gameManager.levelInController.GetCurrentLevel().info.id + " loaded");
        }
        else
        {
            Debug.LogError("Preload > LevelOutput NotFound!");
        }
    }

    /// <summary>
    /// Instantiates the level's cutscene prefab and plays the Cutscene on its first child. The main
    /// camera and target stay hidden until HandleCutsceneFinished. Without a cutscene it calls
    /// GameLoaded directly.
    /// </summary>
    void SetupCutscene(GameManager input)
    {
        if (input.levelInController.GetCurrentLevel().cutscene != null)
        {
            _mainCamera.gameObject.SetActive(false);
            input.target.gameObject.SetActive(false);
            _cutscene = GameObject.Instantiate(input.levelInController.GetCurrentLevel().cutscene.gameObject) as GameObject;
            _cutscene.transform.GetChild(0).GetComponent<Cutscene>().Play();
            _cutscene.transform.GetChild(0).GetComponent<Cutscene>().CutsceneFinished += HandleCutsceneFinished;
        }
        else
        {
            input.GameLoaded();
        }
    }

    /// <summary>
    /// Shows the target and camera again, destroys the cutscene object that raised the event, and
    /// calls GameLoaded.
    /// </summary>
    void HandleCutsceneFinished(object sender, CutsceneEventArgs e)
    {
        GameRoot.instance.game.target.gameObject.SetActive(true);
        _mainCamera.gameObject.SetActive(true);
        Cutscene cutscene = (Cutscene)sender;
        GameObject.Destroy(cutscene.gameObject);
        GameRoot.instance.game.GameLoaded();
    }

    /// <summary>
    /// The ids are checked in the order 199, 399, 299. Each branch saves the level as complete,
    /// sets its own flag, switches the root to the menu state and disposes both this state and the
    /// game before returning Empty.
    /// </summary>
    public override LevelState UpdateState(GameManager input)
    {
        if (input.gameLoaded)
        {
            if (input.levelInController.GetCurrentLevel().info.id == 199)
            {
                SaveLoader.SaveLevelStatus(GameRoot.instance.game.levelInController.GetCurrentLevel().info.id, CourseStatus.complete);

                PlayerPrefsExt.SetBool(PlayerPrefsExt.PrefKeys.firstStart, true);

                GameRoot.SetStateByType(StateEnum.MenuState);
                LevelState empty = new Empty();
                Dispose();
                GameRoot.Game.Dispose();
                return empty;
            }
            else
            if(input.levelInController.GetCurrentLevel().info.id == 399)
            {
                SaveLoader.SaveLevelStatus(GameRoot.instance.game.levelInController.GetCurrentLevel().info.id, CourseStatus.complete);

                PlayerPrefsExt.SetBool(PlayerPrefsExt.PrefKeys.eveningLevelsComplete, true);

                GameRoot.SetStateByType(StateEnum.MenuState);
                LevelState empty = new Empty();
                Dispose();
                GameRoot.Game.Dispose();
                return empty;
            }
            else
            if (input.levelInController.GetCurrentLevel().info.id == 299)
            {
                SaveLoader.SaveLevelStatus(GameRoot.instance.game.levelInController.GetCurrentLevel().info.id, CourseStatus.complete);

                PlayerPrefsExt.SetBool(PlayerPrefsExt.PrefKeys.daytimeLevelsComplete, true);

                GameRoot.SetStateByType(StateEnum.MenuState);
                LevelState empty = new Empty();
                Dispose();
                GameRoot.Game.Dispose();
                return empty;
            }
            else
            {
                // For any other id the player's rigidbody gets a velocity of (0, -5, 0) before the
                // briefing starts.
                input.player.GetComponent<Rigidbody>().velocity = Vector3.up * -5;

                return new Briefing(input);
            }
        }

        return this;
    }

    /// <summary>
    /// Generates the lifeguard spawns and puts the player at the first one; at least one spawn must
    /// exist.
    /// </summary>
    void SetupPlayer(GameManager input)
    {
        SpawnType type = SpawnType.Lifeguard;
        input.levelOutController.GenerateSpawnsByParentType(type);
        Transform[] spawnPoints = input.levelOutController.GetSpawnsByParentType(type);
        input.SetPlayer(spawnPoints[0]);
    }

    /// <summary>
    /// Each target spawn's CollectableDestruction is switched off, and the first spawn becomes the
    /// game target.
    /// </summary>
    void SetupTarget(GameManager input)
    {
        SpawnType type = SpawnType.Target;
        input.levelOutController.GenerateSpawnsByParentType(type);
        Transform[] spawnPoints = input.levelOutController.GetSpawnsByParentType(type);

        foreach(Transform point in spawnPoints)
        {
            point.GetComponentInChildren<CollectableDestruction>().Switch(false);
        }

        input.SetTarget(spawnPoints[0]);
    }

    void SetupDecoGroup(GameManager input)
    {
        input.levelOutController.GenerateSpawnsByParentType(SpawnType.Deco);
    }

    void SetupLookoutPoint(GameManager input)
    {
        input.levelOutController.GenerateSpawnsByType(SpawnType.LookoutPoint);
    }

    /// <summary>
    /// Moves the map singleton under screen 0's active root and hides it.
    /// </summary>
    void SetupMinimap(GameManager input)
    {
        input.minimap = NJGMap.instance.transform;
        input.minimap.transform.parent = input.uiManager.Screens[0].stateOn.transform;
        input.minimap.gameObject.SetActive(false);
    }

    void SetupWeather(GameManager input)
    {
        WeatherManager.instance.SetWeather(input.levelInController.GetCurrentLevel().info.weather);
        WeatherManager.instance.PlayWeather();
        WeatherManager.instance.SetTarget = input.target.gameObject;
    }

    /// <summary>
    /// The pedestrian spawner is turned off but still centred on the player.
    /// </summary>
    void SetupPedestrianAI(GameManager input)
    {
        input.levelOutController.pedestrianSpawner.gameObject.SetActive(false);
        input.levelOutController.pedestrianSpawner.spawnCenter = input.player;
    }

    void PlayAmbientSounds()
    {
        GameRoot.Sound.PlayAmbient();
        GameRoot.Sound.PlayMusic();
    }

    public override void SwitchState()
    {
        base.SwitchState();
    }

    protected override void Dispose()
    {
    }
}
