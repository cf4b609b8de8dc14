using System;
using System.Collections;
using System.Collections.Generic;
using TinyJSON;
using UnityEngine;
using LanvaTia.GameKit.QuestSystem.Graph.State;
using LanvaTia.GameKit.QuestSystem.Graph.Utility;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
    /// <summary>
    /// Base of every quest graph action. Its GraphState drives it: Initialize when the state is
    /// entered, OnEnter once, OnUpdate each frame until the action calls Finish, then OnExit; Reset
    /// when the state exits. Only Active actions run. An action marked NeedSave is a checkpoint: its
    /// flags and InformationData go into the quest save and come back on Import.
    /// </summary>
    [Serializable]
    public abstract class GraphBaseAction : ScriptableObject, IGraphAction
    {
        [Include, SerializeField] protected bool _active = true;
        [Include, SerializeField] protected bool _needSave;

        [NonSerialized] protected bool _enable;
        [NonSerialized] protected bool _entered;
        [NonSerialized] protected bool _finished;
        [NonSerialized] protected GraphState _state;
        [NonSerialized] protected Dictionary<string, object> _informationData = new Dictionary<string, object>();

        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        public bool Entered
        {
            get { return _entered; }
            set { _entered = value; }
        }

        public bool Finished
        {
            get { return _finished; }
            set { _finished = value; }
        }

        public bool NeedSave
        {
            get { return _needSave; }
            set { _needSave = value; }
        }

        public GraphState State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// The action's own saved values, filled by ComposeInformationData before a save and read
        /// back by DecomposeInformationData after a load.
        /// </summary>
        public Dictionary<string, object> InformationData
        {
            get { return _informationData; }
            set { _informationData = value; }
        }

        public virtual void Initialize(GraphState state)
        {
            _state = state;
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnExit()
        {
        }

        public virtual void Reset()
        {
        }

        /// <summary>
        /// A debug jump passes over the action: by default it is only marked finished, without its
        /// effect or any dialog. Actions whose effect the rest of the graph needs run it here.
        /// </summary>
        public virtual void RunAsDebug()
        {
            Finish();
        }

        public virtual void ComposeInformationData()
        {
        }

        public virtual void DecomposeInformationData()
        {
        }

        public void Finish()
        {
            _finished = true;
        }

        /// <summary>
        /// Actions are assets and cannot run coroutines themselves, so the shared runner does.
        /// </summary>
        protected Coroutine StartCoroutine(IEnumerator routine)
        {
            return GraphCoroutineRunner.Run(routine);
        }
    }
}
