using DG.Tweening;
using UnityEngine;

namespace LanvaTia.GameKit.StarMap
{
	/// <summary>
	/// Draws one node: locked or unlocked star, the reward it still holds and the final-node mark.
	/// Follows its model's unlock state.
	/// </summary>
	public class NodeView : MonoBehaviour
	{
		[SerializeField] SpriteRenderer _star;
		[SerializeField] Sprite _lockedSprite;
		[SerializeField] Sprite _unlockedSprite;
		[SerializeField] GameObject _reward;
		[SerializeField] GameObject _finalMark;
		[SerializeField] float _unlockDuration = 0.4f;

		private NodeModel _model;
		private bool _isShow;

		public NodeModel Model
		{
			get { return _model; }
			set
			{
				if (_model != null)
					_model.OnChangedUnlock -= OnChangedUnlock;
				_model = value;
				if (_model != null)
					_model.OnChangedUnlock += OnChangedUnlock;
				Refresh(_model != null && _model.Unlock);
			}
		}

		public void Show(bool isShow)
		{
			_isShow = isShow;
			Refresh(_model != null && _model.Unlock);
		}

		/// <summary>
		/// Turns the star on with a punch, before the model itself is unlocked.
		/// </summary>
		public Sequence AnimUnlock()
		{
			Sequence sequence = DOTween.Sequence();
			sequence.AppendCallback(() => Refresh(true));
			sequence.Append(transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), _unlockDuration, 1, 1f));
			return sequence;
		}

		private void OnChangedUnlock(NodeModel model)
		{
			Refresh(model.Unlock);
		}

		private void Refresh(bool unlocked)
		{
			if (_model == null)
				return;
			_star.sprite = unlocked ? _unlockedSprite : _lockedSprite;
			_star.color = new Color(1f, 1f, 1f, _isShow ? 1f : 0f);
			_reward.SetActive(_isShow && !unlocked && _model.HasReward && !_model.HiddenReward);
			_finalMark.SetActive(_isShow && _model.IsFinalNode);
		}
	}
}
