// Stand-in for PlayMakerFSM (PlayMaker): the component that runs an FSM given in data (its "fsm" field).
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	[SerializeField] Fsm fsm = new Fsm();

	public Fsm Fsm
	{
		get
		{
			fsm ??= new Fsm();
			fsm.Init(this);
			return fsm;
		}
	}

	public FsmVariables FsmVariables => Fsm.Variables;
	public string ActiveStateName => Fsm.ActiveStateName;

	// An event sent before the component has started starts the FSM first.
	public void SendEvent(string eventName) => Fsm.SendEvent(eventName);

	void Awake() => fsm?.Init(this);
	void OnEnable()
	{
		if (fsm != null && fsm.ranBefore) Fsm.Start();
	}
	void Start() => Fsm.Start();
	void OnDisable()
	{
		if (fsm != null && fsm.RestartOnEnable) fsm.Stop();
	}
	void Update() => Fsm.Update();
}
