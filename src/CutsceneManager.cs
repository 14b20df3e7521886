/*
 * Plays cutscenes by type. CutsceneManager.Play picks the first CutsceneInfo whose type matches,
 * and that entry instantiates its prefab, hooks the Cutscene finish event and starts it. On
 * finish, the caller's callback runs and the instance is destroyed. Holding the left mouse button
 * while one plays skips it. An unmatched type calls the callback at once, so the caller carries on
 * without a cutscene.
 */
using UnityEngine;
using System;
using CinemaDirector;


[Serializable]
public class CutsceneInfo
{
    public CutsceneType type;
    public GameObject cutscene;
    public bool playing;

    private GameObject _cutsceneObject;
    private Cutscene _cutscene;
    private Action _cutsceneFinishCallback;

    public void Init(Action CutsceneFinishedCallback)
    {
        // A fresh copy is made on every Init, and the Cutscene component is read from its first
        // child, so the prefab must have one.
        _cutsceneObject = (GameObject)GameObject.Instantiate(cutscene.gameObject);
        _cutscene = _cutsceneObject.transform.GetChild(0).GetComponent<Cutscene>();
        _cutscene.CutsceneFinished += OnFinish;
        _cutsceneFinishCallback = CutsceneFinishedCallback;
        playing = false;
    }

    void OnFinish(object sender, CutsceneEventArgs args)
    {
        playing = false;
        _cutsceneFinishCallback();
        GameObject.Destroy(_cutsceneObject);
    }

    public void Play()
    {
        _cutscene.Play();
        playing = true;
    }

    public void Skip()
    {
        _cutscene.Skip();
        playing = false;
    }

    public void Pause()
    {
        _cutscene.Pause();
        // A paused cutscene counts as not playing, so the mouse-held skip in CutsceneManager
        // ignores it.
        playing = false;
    }

}

public class CutsceneManager : MonoBehaviour
{
    public CutsceneInfo[] cutscenes;

	// Use this for initialization
    void Start()
    {
	}

    private CutsceneInfo _currentCutscne;

    void Update()
    {
        if (Input.GetMouseButton(0) && _currentCutscne != null && _currentCutscne.playing)
        {
            this.Skip();
        }
    }

    public void Play(CutsceneType cutsceneType, Action completeCallback)
    {
        foreach (var cutscene in cutscenes)
        {
            if (cutscene.type == cutsceneType)
            {
                _currentCutscne = cutscene;
                _currentCutscne.Init(completeCallback);
                _currentCutscne.Play();
                return;
            }
        }
        
        completeCallback();
    }

    public void Pause()
    {
        _currentCutscne.Pause();
    }

    public void Skip()
    {
        _currentCutscne.Skip();
    }

}
