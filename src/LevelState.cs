/*
 * Abstract level state: UpdateState returns the next state, and SwitchState runs the subclass's
 * Dispose cleanup.
 */
using UnityEngine;

public abstract class LevelState {
    public abstract LevelState UpdateState(GameManager input);
    protected abstract void Dispose();

    void Start() { }

    public virtual void Init() {
        Debug.Log("Level state:  initiated!");
    }
    public virtual void SwitchState() {
        Dispose();
    }
}
