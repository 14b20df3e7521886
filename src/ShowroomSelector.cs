/*
 * Runs a carousel over this object's children, showing one car at a time. Init collects and hides
 * the children and selects index 0. FocusNext moves the index with wrap-around. Each frame, Update
 * eases the selected car toward this object while sliding the previous car out until it stops
 * rendering. Every selection writes the car's stats to PlayerPrefsExt and raises CarSelectedEvent.
 */
using UnityEngine;


public class ShowroomSelector : MonoBehaviour {

	
	public delegate void CarSelected();

	public event CarSelected CarSelectedEvent;

	public static ShowroomSelector instance;

	private Transform[] _collection;

	private int _selectedObjectIndex;
	private Transform _previousObject;
	private Transform _selectedObject;

	/// <summary>
	/// True steps to the next index: the new car enters from x = +offset and the old one slides
	/// toward -offset. False mirrors both.
	/// </summary>
	private bool _direction;

	public float changingSpeed = 10f;
	public float offset = 10f;

	// Use this for initialization
	void Start () {

	}

	public void Init() {
		instance = this;
		_collection = new Transform[transform.childCount];
		for(int i = 0; i < transform.childCount; i++) {
			_collection[i] = transform.GetChild(i);
			_collection[i].gameObject.SetActive(false);
		}

		_selectedObjectIndex = 0;
		SetSelectedObject();
	}

	public void Deactivate() {
		for(int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	void Update () {
		UpdateCurrentObjectPoistion();
		UpdateSelectedObjectPoistion();
	}

	private void UpdateCurrentObjectPoistion() {
		if(_previousObject) {
			// Once no camera renders the first child MeshRenderer, the slide-out ends by hiding
			// the car and clearing the reference.
			if(_previousObject.GetComponentInChildren<MeshRenderer>().isVisible) {
				if(!_direction) {
					// With t = Time.deltaTime * changingSpeed, each frame covers a fraction of the
					// remaining distance (about 1/6 at 60 fps and speed 10), which gives an
					// ease-out.
					_previousObject.position = Vector3.Lerp(_previousObject.position, new Vector3(offset, _previousObject.position.y, _previousObject.position.z), Time.deltaTime * changingSpeed);
				} else {
					_previousObject.position = Vector3.Lerp(_previousObject.position, new Vector3(-offset, _previousObject.position.y, _previousObject.position.z), Time.deltaTime * changingSpeed);
				}
			} else {
				_previousObject.gameObject.SetActive(false);
				_previousObject = null;
			}
		}
	}

	private void UpdateSelectedObjectPoistion() {
		if (_selectedObject) {
			_selectedObject.position = Vector3.Lerp(_selectedObject.position, transform.position, Time.deltaTime * changingSpeed);
		}
	}

	public void FocusNext(bool direction) {
		_direction = direction;
		if (_direction) {
			if(_selectedObjectIndex == _collection.Length - 1) {
				_selectedObjectIndex = 0;
			} else {
				_selectedObjectIndex ++;
			}
		} else {
			if(_selectedObjectIndex == 0) {
				_selectedObjectIndex = _collection.Length - 1;
			} else {
				_selectedObjectIndex --;
			}
		}

		// A car still sliding out from the last switch is hidden at once, so at most one car
		// animates out.
		if (_previousObject) {
			_previousObject.gameObject.SetActive(false);
			_previousObject = null;
		}
		_previousObject = _selectedObject;
		SetSelectedObject();
		// With a single car the one selected is not also sent out.
		if (_previousObject == _selectedObject) {
			_previousObject = null;
		}

		if(_direction) {
			// y is kept and z forced to 0, so the entrance starts at (±offset, y, 0) before easing
			// toward this object's position.
			_selectedObject.position = new Vector3(offset, _selectedObject.position.y, 0);
		} else {
			_selectedObject.position = new Vector3(-offset, _selectedObject.position.y, 0);
		}
	}

	private void SetSelectedObject() {
		_selectedObject = _collection[_selectedObjectIndex];
		_selectedObject.gameObject.SetActive(true);

		CheckLockedCar();
		UpdatePrefs();

		SendCarSelectedEvent();
	}

	private void CheckLockedCar() {
		// A locked car is unlocked when PlayerPrefs holds 1 under its type name; nothing here
		// locks a car again.
		if(_selectedObject.GetComponent<UpgradeUnitImposter>().locked && PlayerPrefs.GetInt(_selectedObject.GetComponent<UpgradeUnitImposter>().type.ToString()) == 1) {
			_selectedObject.GetComponent<UpgradeUnitImposter>().locked = false;
		}
	}

	private void SendCarSelectedEvent() {
		if(CarSelectedEvent != null) {
			CarSelectedEvent();
		}
	}

	private void UpdatePrefs() {
		_selectedObject.GetComponent<UpgradeUnitImposter>().UpdateUnit();
		int _hp = _selectedObject.GetComponent<UpgradeUnitImposter>().hp;
		int _level = _selectedObject.GetComponent<UpgradeUnitImposter>().level;

		// Cost starts at 1200 and grows 20% per level above 1, floored at each step: level 2 is
		// 1440 and level 3 is floor(1440 * 1.2) = 1728.
		int cost = 1200;
		for (int i = 1; i < _level; i ++) {
			cost = Mathf.FloorToInt(cost * 1.2f);
		}

		PlayerPrefsExt.Set(PlayerPrefsExt.PrefKeys.carName, _selectedObject.name);
		PlayerPrefsExt.SetInt(PlayerPrefsExt.PrefKeys.selectedCarHitPoints, _hp);
		PlayerPrefsExt.SetInt(PlayerPrefsExt.PrefKeys.selectedCarSpeed, 100);
		PlayerPrefsExt.SetInt(PlayerPrefsExt.PrefKeys.selectedCarLevel, _level);
		PlayerPrefsExt.SetInt(PlayerPrefsExt.PrefKeys.selectedCarUpgradeCost, cost);
	}

	public Transform GetSelectedPlayer {
		get { return _selectedObject.GetComponent<CarStats>().GetOriginal; }
	}

	public SpawnType GetSelectedCarType {
		get { return _selectedObject.GetComponent<UpgradeUnitImposter>().type; }
	}

	public bool GetLockedStatus {
		get { return _selectedObject.GetComponent<UpgradeUnitImposter>().locked; }
	}

	public void Upgrade() {
		_selectedObject.GetComponent<UpgradeUnitImposter>().Upgrade();
		UpdatePrefs();
	}

}
