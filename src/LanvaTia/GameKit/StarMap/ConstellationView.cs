/*
 * Builds and animates one constellation on the star map from a ConstellationModel. Setup takes
 * node and line objects from pools, places each node at its model coordinates and joins it to the
 * node before it with a line, all hidden at first. PrepareTransitionIn and then TransitionsIn
 * reveal the main sprite, lines and nodes in order; UnlockNode and AnimFinish play later progress,
 * and the transition-out methods fade every child sprite. The animation methods return DOTween
 * sequences for the caller to play or chain.
 */
using System.Collections.Generic;
using System.Linq;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Localization;
using TMPro;
using UnityEngine;
using Zenject;
using DG.Tweening;

namespace LanvaTia.GameKit.StarMap
{
    public class ConstellationView : MonoBehaviour
    {
        [Inject] LocalizationManager _localization;
        [Inject] ModuleManager _module;
        [Inject] GameEventManager _gameEvent;

        /// <summary>
        /// TransitionsIn fades the main sprite up to this alpha, and AnimFinish starts its own fade
        /// from the same 0.5, so the two meet.
        /// </summary>
        public const float normalAlpha = .5f;
        public const float maxScale = 1.4f;

        public List<NodeView> NodeViews { get { return _nodeViews; } }

        /// <summary>
        /// Matches by reference and returns null when no view shows this model.
        /// </summary>
        public NodeView GetNodeView(NodeModel model) { return NodeViews.FirstOrDefault(x => x.Model == model); }

        [SerializeField] List<NodeView> _nodeViews = new List<NodeView>();
        [SerializeField] List<LineView> _lineViews = new List<LineView>();

        [SerializeField] GameObjectPoolManager _poolNode;
        [SerializeField] GameObjectPoolManager _poolLine;

        [SerializeField] SpriteRenderer _mainSprite;
        public SpriteRenderer eclipseSprite;
        [SerializeField] Animator _animComplete;

        [SerializeField] TextMeshPro _txtName;
        [SerializeField] TextMeshPro _txtCompleted;

        public List<ParticleSystemRenderer> particleRenderers;

        [SerializeField] StarMapAnimConfig _animConfig;

        public ConstellationModel model;

        public void SetAlpha(float alpha, bool isShow)
        {
        }

        public void Setup(ConstellationModel _model, string completedText)
        {
            // Returns any earlier node and line objects to their pools before building again.
            Clear();
            model = _model;

            name = _model.Id;

            _txtName.text = _localization.GetString("StarMap_Context", model.global.name);
            _txtCompleted.text = completedText;

            NodeView before = null;

            _mainSprite.sprite = model.asset.fill;
            foreach (var node in model.nodes) {
                // Clearing the callback drops any handler that an earlier view attached to this
                // node model.
                node.OnChangedUnlock = null;

                var nodeView = _poolNode.AcquireInstantiate(Vector3.zero).GetComponent<NodeView>();
                nodeView.transform.localPosition = new Vector3(node.x, node.y, 0);

                _nodeViews.Add(nodeView);

                nodeView.Model = node;
                nodeView.Show(isShow:false);

                // Each line runs from the previous node to this one, so the first node has none
                // and n nodes get n - 1 lines.
                if (before != null) {
                    var line = _poolLine.AcquireInstantiate(Vector3.zero).GetComponent<LineView>();
                    _lineViews.Add(line);

                    line.start = before;
                    line.end = nodeView;
                    line.SetupNode();

                    line.Show(false, false);
                }

                before = nodeView;
            }

            // Gives this view its own material instance, so changes to it affect no other renderer
            // that shares the original.
            var temp = Instantiate(eclipseSprite.material);
            eclipseSprite.material = temp;

            foreach(var pr in particleRenderers)
            {
                pr.transform.localScale = _model.asset.scale;
            }
        }

        [ContextMenu("Clear")]
        public void Clear() {

            foreach (var item in _nodeViews) {
                _poolNode.ReturnInstance(item.gameObject);
            }
            _nodeViews.Clear();

            foreach (var item in _lineViews) {
                _poolLine.ReturnInstance(item.gameObject);
            }
            _lineViews.Clear();

            _poolNode.Clear();
            _poolLine.Clear();
        }

        /// <summary>
        /// Call this before TransitionsIn: it hides the nodes, resets the completion animator and
        /// makes the main sprite fully transparent, so the reveal starts from nothing.
        /// </summary>
        public void PrepareTransitionIn()
        {
            foreach(var node in _nodeViews)
            {
                node.Show(false);
            }

            _animComplete.SetTrigger("hide");

            var c = Color.white;
            c.a = 0f;

            _mainSprite.color = c;
        }


        [ContextMenu("Trans In")]
        public Sequence TransitionsIn() {

            var sequence = DOTween.Sequence();

            // Starts enlarged so that the tween below can shrink it back to normal size.
            _mainSprite.transform.localScale = new Vector3(
                maxScale, maxScale, maxScale
            );

            sequence.AppendCallback(()=>{
                // A callback starts this tween instead of the sequence appending it, so the
                // sequence does not wait for it; it runs over constellationFade alongside the
                // steps after it. At v = 0.5 the sprite has alpha 0.25 and scale 1.2; at v = 1 it
                // has alpha 0.5 and scale 1.
                DOTween.To(
                    () => 0f,
                    (v) => {

                        _mainSprite.color = new Color(1f, 1f, 1f, v * normalAlpha);

                        var scale = maxScale - (maxScale - 1) * v;

                        _mainSprite.transform.localScale = new Vector3(
                            scale, scale, scale
                        );

                        
                    },
                    1f,
                    _animConfig.transitionIn.constellationFade
                );
            });

            sequence.AppendCallback(()=>{
                _mainSprite.transform.localScale = Vector3.one;
            });

            foreach (var node in _nodeViews) {
                // The line into each node plays before the node itself appears, so the figure is
                // drawn node by node in list order. The unlock effect plays only on lines that end
                // at unlocked nodes.
                var line = _lineViews.Find(l => l.end == node);
                if (line != null) {
                    sequence.Append(line.Show(showAnim : true, isContainUnlockEffect : node.Model.Unlock, isCollectableStar : true));
                }
                
                sequence.AppendCallback(()=> {_gameEvent.Track(GameEvent.START_CONSTELLATION_NODE_SHOW_ANIM);});

                if (_nodeViews.Last() == node) {
                    
                    sequence.AppendCallback(() => {node.Show(isShow:true);});
                } else {
                    sequence.AppendCallback(() =>{
                        node.Show(isShow:true);
                    });
                }

            }

			// A finished constellation goes straight on to the completion animation at the end of
			// the reveal.
			if (model.IsFinished) sequence.Append(AnimFinish());

            return sequence;

		}

        [ContextMenu("Trans Out")]
        public Sequence TransitionsOut()
        {
            var sequence = DOTween.Sequence();

            sequence.AppendInterval(.5f);

            // Passing true also gathers renderers on inactive children, and every fade is joined
            // so they all run together.
            var list = GetComponentsInChildren<SpriteRenderer>(true);
            foreach (var l in list)
            {
                sequence.Join(l.DOFade(0f, .5f));
            }

            return sequence;
        }

        [ContextMenu("De-Trans Out")]
        public Sequence DeTransitionsOut()
        {
            var sequence = DOTween.Sequence();

            sequence.AppendInterval(.5f);

            var list = GetComponentsInChildren<SpriteRenderer>(true);
            foreach (var l in list)
            {
                sequence.Join(l.DOFade(1f, .5f));
            }

            return sequence;
        }

        [ContextMenu("Trans Complete")]
        public Sequence TransitionsComplete() { return AnimFinish(); }

        public Sequence UnlockNode(NodeModel node) {

            // An unknown node leaves the sequence empty.
            var nodeView = _nodeViews.Find((n) => n.Model == node);

            var sequence = DOTween.Sequence();

            if (nodeView != null) {
                var line = _lineViews.Find(l => l.end == nodeView);
                if (line != null) {
                    // Events are tracked before and after the line animation, and before the node
                    // animation when the node carries a reward, so listeners can time themselves
                    // to each step.
                    sequence.AppendCallback(()=> {_gameEvent.Track(GameEvent.START_CONSTELLATION_NODE_UNLOCK_ANIM);});
                    sequence.Append(line.ShowUnlock(showAnim : true, isCollectableStar : true));
                    sequence.AppendCallback(()=> {_gameEvent.Track(GameEvent.FINISH_CONSTELLATION_NODE_UNLOCK_ANIM);});
                }
                if(nodeView.Model.HasReward){
                    sequence.AppendCallback(()=> {_gameEvent.Track(GameEvent.START_CONSTELLATION_NODE_REWARD_SHOW_ANIM);});
                }
                sequence.Append(nodeView.AnimUnlock());
            }

            return sequence;
        }

        [ContextMenu("Anim Finish")]
        public Sequence AnimFinish() {

            var sequence = DOTween.Sequence();

            sequence.AppendCallback(() => {
                _animComplete.SetTrigger("show");
            });

            // Fades the main sprite from 0.5 to full alpha over the configured fade time, then
            // waits delayNextConstellation before the sequence completes.
            sequence.Append(
                DOTween.To(
                    () => 0.5f,
                    (v) => {
                        var c = Color.white;
                        c.a = v;
                        _mainSprite.color = c;
                    },
                    1f,
                    _animConfig.completed.fade
                )
            );

            sequence.AppendInterval(_animConfig.completed.delayNextConstellation);

            return sequence;
        }
    }
}
