/*
 * Runs the star map scene. It builds one ConstellationView per model, moves the camera between
 * them, and plays node unlocks while it listens for pause, resume and first-time text events.
 * OnShow rebuilds the views when StarMapSystem is dirty, then LoadInProcessContesllation calls
 * MoveTo, whose transition either waits for the first-time text or starts ProcessUnlock.
 * CoProcessUnlock asks StarMapSystem for a plan and animates and completes each node. It then
 * moves to the next constellation, runs again while stars remain, or reports
 * StarMap_AnimationComplete. IsMoving blocks new camera moves while any of this is active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Hearts.UI.GenericDialog;
using UnityEngine;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem;
using Zenject;

namespace LanvaTia.GameKit.StarMap
{
    public class StarMapView : BaseScene, IGameEventHandler
    {
        #region Member Function
        public delegate void StarMapChange(ConstellationModel model, int level);
        /// <summary>
        /// Raised by MoveTo with the newly shown model and its 1-based position.
        /// </summary>
        public StarMapChange onStarMapChange;

        public delegate void UnlockNode(int number, NodeView node);
        /// <summary>
        /// Raised once at the start of an unlock run with the planned node count and a node view
        /// just before the first planned node.
        /// </summary>
        public UnlockNode onUnlockNode;

        [Inject] private DiContainer _container;
        [Inject] private DialogManager _dialogManager;
        [Inject] private StarMapSystem _starMap;
        [Inject] private RewardManager _rewardManager;
        [Inject] private GameEventManager _gameEvent;
        [Inject] private LocalizationManager _localization;
        [Inject] private PlayerStorage _playerStorage;
        [Inject] private RewardChainAnimationController _rewardAnimation;
        #endregion

        #region Member variable
        public float cameraZ = 0f;
        public Camera mainCamera;
        public float cameraSizeUnit = 5.4f;
        public GameObject prefabConstellationView;
        /// <summary>
        /// Index of the view the camera is on. CurrentView reads the list with it directly.
        /// </summary>
        public int currentIndex;
        /// <summary>
        /// One slot per model, filled across frames by CreateConstellations. Slots stay null until
        /// their view is created.
        /// </summary>
        public List<ConstellationView> listConstellationViews;
        public Sequence _sequence;
        public Sequence _sequenceTransition;
        /// <summary>
        /// True from the moment a plan is taken until the run ends or hands over to the next
        /// constellation. It makes IsMoving block MoveTo.
        /// </summary>
        private bool _processUnlocking;

        [SerializeField]
        private StarMapAnimConfig _animConfig;

        private IEnumerator WaitPauseAfterReward(StarMapSystem.ResultUnlock result)
        {
            yield return null;
            // Waits at least one frame, then keeps waiting while paused before ending the run
            // through OnAnimUnlockFinish.
            while (_isPaused)
            {
                yield return null;
            }

            OnAnimUnlockFinish(result);
        }

        /// <summary>
        /// Set by StarMap_Pause and cleared by StarMap_Resume. The reward waits hold while it is
        /// true.
        /// </summary>
        private bool _isPaused;
        /// <summary>
        /// Set when the first-time transition completes and cleared by
        /// StarMap_OnFirstTimeGetStarFinish. The first unlock waits on it.
        /// </summary>
        private bool _isWaitingTextPresented;
        #endregion

        #region Properties
        public ConstellationView CurrentView { get { return listConstellationViews[currentIndex]; } }

        public int AvailableConstellationCount
        {
            get
            {
                // Reachable constellations are counted from the completed ones. MoveTo adds one
                // for the in-process constellation.
                return _starMap.UserStarMap.getCompletedConstellations().Count;
            }
        }

        public bool IsMoving
        {
            get
            {
                // True while either tween sequence plays, an unlock run is active, or the
                // first-time text is awaited.
                return (_sequence != null && _sequence.IsPlaying()) || (_sequenceTransition != null && _sequenceTransition.IsPlaying()) ||
                       _processUnlocking || _isWaitingTextPresented;
            }
        }

        #endregion

        #region Test

        [ContextMenu("Next")]
        public void TransitionNextFinish()
        {
            MoveTo(true);
        }

        [ContextMenu("Previours")]
        public void TransitionPreviousFinish()
        {
            MoveTo(false);
        }
        #endregion

        
        #region Override
        public override void OnShow(params object[] args)
        {
            mainCamera = _moduleManager.starMapCamera;
            mainCamera.orthographicSize = cameraSizeUnit;
            // Listens for game events only while shown. OnHide removes the listener.
            _gameEvent.AddListener(this);

            if (_starMap.dirty)
            {
                // Old views are destroyed only after the models were rebuilt, so a view never
                // pairs with a stale model.
                if (listConstellationViews.Count > 0)
                {
                    foreach (var cons in listConstellationViews)
                    {
                        if (cons != null) Destroy(cons.gameObject);
                    }
                    listConstellationViews.Clear();
                }
            }

            _starMap.dirty = false;

            int concellationCount = listConstellationViews.Count;

            if (concellationCount == 0)
            {
                // Views are built over several frames. Existing views are instead set to alpha 0,
                // so MoveTo can fade the current one in.
                StartCoroutine(CreateConstellations());
            }
            else
            {
                foreach (var item in listConstellationViews)
                {
                    if (item != null)
                    {
                        item.SetAlpha(0f, false);
                    }
                }
            }

            // An empty id means the config lists no constellations, so no transition or unlock is
            // started.
            if (string.IsNullOrEmpty(_starMap.InProcessConstellationId))
            {
                Debug.LogError("Can not find out inprocess constellation id");
                return;
            }
            
            // false makes the camera move take zero time, but the view's TransitionsIn and the
            // follow-up unlock still run.
            LoadInProcessContesllation(false);
        }

        public override void OnHide(params object[] args)
        {
            _gameEvent.RemoveListener(this);
            StopAimation();
        }

        [ContextMenu("ProcessUnLockNode")]
        public void ProcessUnlock()
        {
            StartCoroutine(CoProcessUnlock());
        }

        private IEnumerator CoProcessUnlock()
        {
            // The plan is taken before any animation. Progress is applied node by node by
            // CompleteUnlockNode inside the loop below.
            StarMapSystem.ResultUnlock result = _starMap.ProcessUnlockNode();
            _processUnlocking = true;

            if (result.nodes.Count > 0)
            {
                if (onUnlockNode != null)
                {
                    var tmpNode = this.CurrentView.GetNodeView(result.nodes[0].model);

                    ///Find out a suitable node
                    int tmpIndex = this.CurrentView.NodeViews.IndexOf(tmpNode);

                    // Steps back from the first planned node to the one before it, the last node
                    // already unlocked, so the star flies there. At index 0 it stays.
                    if(tmpIndex > 0)
                    {
                        tmpIndex--;
                    }                
                    
                    tmpNode = this.CurrentView.NodeViews[tmpIndex];

                    onUnlockNode(result.nodes.Count, tmpNode);                    
                }

                // star fly to node when unlock
                var starFlyTime = _animConfig.unlock.starFly;

                yield return new WaitForSeconds(starFlyTime);

                for (int i = 0; i < result.nodes.Count; i++)
                {
                    StarMapSystem.UnlockNode unlockNode = result.nodes[i];
                    Sequence unlockSequence = CurrentView.UnlockNode(unlockNode.model);

                    // Polls each frame until this node's unlock tween ends, so the nodes animate
                    // strictly one after another.
                    while (unlockSequence.IsPlaying())
                    {
                        yield return null;
                    }
                    
                    
                    _gameEvent.Track((int)GameEventId.StarMap_OnNodeUnlockFinish,
                        unlockNode.starChange.storyProgression);
                    

                    yield return new WaitForSeconds(0.32f);
                    // The star spend, rewards and progress are committed only after the node
                    // animation and a short pause, one node at a time.
                    _starMap.CompleteUnlockNode(unlockNode);

                    if (unlockNode.IsHasReward)
                    {
                        bool waitingStarMapChainAnimation = true;
                        // Holds the loop until the reward manager reports through the callback
                        // that the popup sequence is done.
                        _rewardManager.QueryForRewardAnimation(BundleRewardGiveType.POPUP_SEQUENCE,
                            () =>
                            {
                                waitingStarMapChainAnimation = false;
                            });

                        while (waitingStarMapChainAnimation)
                        {
                            yield return null;
                        }
                        
                        _gameEvent.Track((int)GameEventId.StarMap_OnPopupChestAnimationComplete, null);

                        // Wait until MainMenu star map animation finish
                        yield return null;
                
                        // Wait star text highlight anim complete
                        while (_isPaused)
                        {
                            yield return null;
                        }
                    }
                    // Wait until StarPurchase dialog was shown. :)
                    while (_playerStorage.CheckPurchaseItem("feature_narrative_star_map"))
                    {
                        yield return null;
                    }
                }
            }

            if (result.isFinishConstellation && result.justFinish)
            {
                _gameEvent.Track((int)GameEventId.StarMap_OnCompleteConstellation, null);
                
                // Plays the completion transition and waits for it before choosing what follows.
                Sequence seq = CurrentView.TransitionsComplete();
                while (seq.IsPlaying())
                {
                    yield return null;
                }

                if (result.isFinishCycle)
                {
                    // The level counter has reached the constellation count, so the run ends on
                    // the finished constellation.
                    _processUnlocking = false;
                    _gameEvent.Track((int)GameEventId.StarMap_AnimationComplete, null);
                }
                else
                {
                    yield return new WaitForSeconds(_animConfig.completed.delayNextConstellation);
                    
                    
                    var level = new StarMapSystem.LevelCompleted()
                    {
                        level = _starMap.InProcessLevel,
                        constellation = _starMap.InProcessConstellation
                    };
                                    
                    // Cleared before LoadInProcessContesllation, because MoveTo does nothing while
                    // IsMoving is true.
                    _processUnlocking = false;

                    
                    // Announces the new level and constellation before the camera moves to it.
                    _gameEvent.Track((int)GameEventId.StarMap_SelectLevel, level);
                    
                    //check whether star is game over
                    if (_starMap.InProcessLevel> listConstellationViews.Count)
                    {
                        _processUnlocking = false;
                        _gameEvent.Track((int)GameEventId.StarMap_AnimationComplete, null);
                    }
                    else
                    {
                        // Moves to the next in-process constellation. Its transition ends by
                        // calling ProcessUnlock again unless the first-time flag is set.
                        LoadInProcessContesllation();    
                    }                    
                }
            }
            else if (result.nodes.Count > 0 && _starMap.HasEnoughStar())
            {
                // Starts another run when the player still holds a star after this run's nodes.
                // That run re-plans from the updated model.
                ProcessUnlock();
            }
            else
            {
                // Nothing more to unlock, so the view is released and listeners are told the
                // animation ended.
                _processUnlocking = false;
                _gameEvent.Track((int)GameEventId.StarMap_AnimationComplete, null);
            }
        }

        /// <summary>
        /// A tween-based way to end an unlock run. On a finished constellation it plays the
        /// completion transition, waits, announces the level and loads the next view. Otherwise it
        /// runs again or reports completion, depending on the stars held.
        /// </summary>
        private Sequence OnAnimUnlockFinish(StarMapSystem.ResultUnlock result)
        {
            _sequence = DOTween.Sequence();
            if (result.isFinishConstellation)
            {
                _sequence.Append(CurrentView.TransitionsComplete());
                _sequence.AppendInterval(_animConfig.completed.delayNextConstellation).AppendCallback(() =>
                {
                    var level = new StarMapSystem.LevelCompleted()
                    {
                        level = _starMap.InProcessLevel,
                        constellation = _starMap.InProcessConstellation
                    };
                    _gameEvent.Track((int)GameEventId.StarMap_SelectLevel, level);
                });

                _sequence.AppendCallback(() =>
                {
                   LoadInProcessContesllation();
                });
            }
            else if (result.nodes.Count > 0)
            {
                _sequence.AppendCallback(() =>
                {
                    if (_starMap.HasEnoughStar())
                    {
                        ProcessUnlock();
                    }
                    else
                    {
                        _gameEvent.Track((int)GameEventId.StarMap_AnimationComplete, null);
                    }
                });
            }
            else
            {
                _gameEvent.Track((int)GameEventId.StarMap_AnimationComplete, null);
            }

            return _sequence;
        }

        /// <summary>
        /// Fills the slots in priority order: the in-process view first, then its left and right
        /// neighbours, then any still missing. It waits between creations to spread the cost over
        /// frames.
        /// </summary>
        private IEnumerator CreateConstellations()
        {
            if (listConstellationViews == null)
            {
                listConstellationViews = new List<ConstellationView>();
            }
            if (listConstellationViews.Count == 0)
            {
                for (int i = 0; i < _starMap.models.Count; i ++)
                {
                    listConstellationViews.Add(null);
                }
            }
            
            //sometimes star never category "has completed all level" so need update to show correct star.
            int firstIndex = _starMap.UserStarMap.getCompletedConstellations().Count;
            // When everything is completed, the count equals the model count and would fall
            // outside the list, so the last view is used. For example, 5 of 5 gives index 4, and 2
            // of 5 gives index 2.
            if(firstIndex==_starMap.models.Count)
            {
                firstIndex-=1;
            }
            else
            {
                firstIndex=firstIndex%_starMap.models.Count;
            }
            if (listConstellationViews[firstIndex] == null)
            {
                var firstModel = _starMap.models[firstIndex];
                var view = this.CreateConstellation(firstModel);
                listConstellationViews[firstIndex] = view;
                yield return new WaitForSeconds(1f);
            }

            int leftIndex = firstIndex - 1;
            if (leftIndex >= 0 && listConstellationViews[leftIndex] == null)
            {
                var constell = CreateConstellation(_starMap.models[leftIndex]);
                listConstellationViews[leftIndex] = constell;
                yield return new WaitForSeconds(0.5f);
            }

            int rightIndex = firstIndex + 1;
            if (rightIndex < _starMap.models.Count && listConstellationViews[rightIndex] == null)
            {
                var constell = CreateConstellation(_starMap.models[rightIndex]);
                listConstellationViews[rightIndex] = constell;
                yield return new WaitForSeconds(1f);
            }

            for (int i = 0; i < _starMap.models.Count; i++)
            {
                if (listConstellationViews[i] == null)
                {
                    var constell = CreateConstellation(_starMap.models[i]);
                    listConstellationViews[i] = constell;
                    yield return new WaitForSeconds(1f);
                }
            }
        }

        private ConstellationView CreateConstellation(ConstellationModel model)
        {
            GameObject goConstell = Instantiate(prefabConstellationView);
            // Injects dependencies into the new object before Setup. It is then placed from the
            // asset's position and scale and starts invisible.
            _container.InjectGameObject(goConstell);
            ConstellationView view = goConstell.GetComponent<ConstellationView>();

            view.transform.SetParent(transform);
            view.transform.localPosition = model.asset.position;
            view.transform.localScale = model.asset.scale;

            string levelName = string.Format("- {0} -", _localization.GetString(-1416587939));
            view.Setup(model, levelName);
            view.SetAlpha(0f, false);

            return view;
        }
        #endregion

        #region Main Function
        [ContextMenu("Process Node")]
        public void LoadInProcessContesllation(bool animation = true)
        {
            // Set to one before the in-process view (completed count minus one), so MoveTo's +1
            // shift lands on it. For example, 2 completed gives 1, which shifts to 2. When it is
            // already the last view, MoveTo runs without a shift.
            currentIndex = _starMap.UserStarMap.getCompletedConstellations().Count - 1;
            if (currentIndex == (listConstellationViews.Count - 1))
            {
                MoveTo(false, animation, true);
            }
            else
            {
                MoveTo(true, animation);
            }
        }

        public void StopAimation()
        {
            int status = 0;
            // Kills the tweens on each direct child transform. Tweens on the camera are not
            // targeted here.
            foreach (Transform child in transform)
            {
                status += child.DOKill();
            }
        }

        public Sequence MoveTo(bool iNext, bool animation = true, bool dontShift = false)
        {
            // Returns null while any transition or unlock is active, so callers may get null.
            if (IsMoving) return null;

            float cameraMoveTime = _animConfig.transitionIn.cameraMove;
            if (animation == false) cameraMoveTime = 0.0f;

            var shift = dontShift ? 0 : (iNext ? +1 : -1);
            var completeConstellations = _starMap.UserStarMap.getCompletedConstellations();
            // Only the completed constellations plus the in-process one are reachable, capped at
            // the view count. For example, 2 completed and 5 views gives 3, and the index wraps
            // within 0..2.
            var totalConstellations = completeConstellations.Count + 1;
            if (totalConstellations >= listConstellationViews.Count)
            {
                totalConstellations = listConstellationViews.Count;
            }

            int previousIndex = currentIndex;
            currentIndex += shift;
            // Moving back from index 0 wraps to the last reachable view.
            if (currentIndex < 0) currentIndex = totalConstellations - 1;

            // Determine index of current constellation
            currentIndex %= totalConstellations;
            if (onStarMapChange != null)
            {          
                 onStarMapChange(CurrentView.model, currentIndex + 1);
            }

            Vector3 newPosition = CurrentView.transform.position;
            // The camera stops 2 units above the view's centre, at cameraZ depth.
            newPosition.y += 2.0f;
            newPosition.z = cameraZ;

            CurrentView.PrepareTransitionIn();
            _sequenceTransition = DOTween.Sequence()
                .AppendCallback(() =>
                {
                    float startCameraSize = mainCamera.orthographicSize;
                    // The camera size scales with the view's x scale. For example, scale 1.5 with
                    // cameraSizeUnit 5.4 gives 8.1.
                    float endCameraSize = CurrentView.transform.localScale.x * cameraSizeUnit;
                    DOTween.To(() => startCameraSize, f => mainCamera.orthographicSize = f, endCameraSize, cameraMoveTime);
                    // Cross-fades the previous view out and the current view in over the same time
                    // as the camera move.
                    DOTween.To(() => 0f, f =>
                    {
                        if (previousIndex >= 0 && previousIndex < totalConstellations && listConstellationViews[previousIndex] != null)
                        {
                            listConstellationViews[previousIndex].SetAlpha(1f - f, false);
                        }
                        CurrentView.SetAlpha(f, true);
                    }, 1f, cameraMoveTime).SetEase(Ease.Linear);
                })
                .Append(mainCamera.transform.DOMove(newPosition, cameraMoveTime))
                .Append(CurrentView.TransitionsIn());

            // With the first-time flag, the unlock waits until StarMap_OnFirstTimeGetStarFinish
            // clears the text wait. Otherwise ProcessUnlock is appended to run right after the
            // transition.
            if (_playerStorage.CheckPurchaseItem("feature_first_time_star_map"))
            {
                _sequenceTransition.OnComplete(() =>
                {
                    _isWaitingTextPresented = true;
                    StartCoroutine(WaitingTextPresented());
                    _gameEvent.Track((int) GameEventId.StarMap_OnFirstTimeGetStar, null);
                });
            }
            else
            {
                _sequenceTransition.AppendCallback(() =>
                {
                    ProcessUnlock();
                });
            }
            return _sequenceTransition;
        }


        public void HandleEvent(int eventId, object data)
        {
            // Only these three events change state. Any other id is ignored.
            switch (eventId)
            {
                case (int) GameEventId.StarMap_OnFirstTimeGetStarFinish:
                    _isWaitingTextPresented = false;
                    break;
                case (int) GameEventId.StarMap_Pause:
                    _isPaused = true;
                    break;
                case (int) GameEventId.StarMap_Resume:
                    _isPaused = false;
                    break;
            }
        }

        private IEnumerator WaitingTextPresented()
        {
            while (_isWaitingTextPresented)
            {
                yield return null;
            }
            
            // Starts the unlock that MoveTo deferred while the first-time text was shown.
            ProcessUnlock();
        }
        #endregion
    }
}
