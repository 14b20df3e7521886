/*
 * Plays the evening outro cutscene. The constructor records Camera.main as the game camera. Init
 * selects the level, hides the minimap and that camera and starts the level's cutscene type.
 * UpdateState then sets eveningLevelsComplete and returns to the menu.
 */
using UnityEngine;
using CinemaDirector;

public class EveningOutroPreload : LevelState {
    private GameManager _gameManager;

    public EveningOutroPreload(GameManager input)
    {
        _gameManager = input;
        // Captured in the constructor, before Init hides that camera.
        _gameManager.gameCamera = Camera.main;
    }

    public override void Init()
    {
        // On a failed lookup no cutscene starts; only an error is logged.
        if (_gameManager.levelOutController.SelectLevel(_gameManager.levelInController.GetCurrentLevel().info))
        {
            NJGMap.instance.gameObject.SetActive(false);
            _gameManager.GameLoaded();
            _gameManager.gameCamera.gameObject.SetActive(false);
            _gameManager.StartCutsceneByType(_gameManager.levelInController.GetCurrentLevel().cutsceneType);

            Debug.Log("IntroPreload > Level: " + _gameManager.levelInController.GetCurrentLevel().info.id + " loaded");
        }
        else
        {
            Debug.LogError("Preload > LevelOutput NotFound!");
        }
    }

    /// <summary>
    /// Once gameLoaded, the flag is written and OnReturnToMenu runs once; the Empty state follows.
    /// </summary>
    public override LevelState UpdateState(GameManager input)
    {
        if (input.gameLoaded)
        {
            PlayerPrefsExt.SetBool(PlayerPrefsExt.PrefKeys.eveningLevelsComplete, true);
            input.OnReturnToMenu();

            return new Empty();
        }
            
        return this;
    }

    public override void SwitchState()
    {
        base.SwitchState();
    }

    protected override void Dispose()
    {
    }
}
