using DG.Tweening;
using UnityEngine;

namespace LanvaTia.GameKit.StarMap
{
	/// <summary>
	/// The line from one node to the next. A line still to be unlocked can carry a collectable
	/// star, which flies to the end node when the line unlocks.
	/// </summary>
	public class LineView : MonoBehaviour
	{
		public NodeView start;
		public NodeView end;

		[SerializeField] SpriteRenderer _line;
		[SerializeField] SpriteRenderer _unlockEffect;
		[SerializeField] Transform _star;
		[SerializeField] float _showDuration = 0.2f;
		[SerializeField] float _unlockDuration = 0.3f;

		/// <summary>
		/// Stretches the line from start to end.
		/// </summary>
		public void SetupNode()
		{
			Vector3 from = start.transform.position;
			Vector3 delta = end.transform.position - from;
			transform.position = from + delta * 0.5f;
			transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg);
			Vector3 scale = transform.localScale;
			scale.x = delta.magnitude;
			transform.localScale = scale;
		}

		/// <summary>
		/// Without showAnim the line is hidden at once; with it the line fades in, lit when the end
		/// node is unlocked, otherwise carrying a collectable star if asked.
		/// </summary>
		public Sequence Show(bool showAnim, bool isContainUnlockEffect, bool isCollectableStar = false)
		{
			Sequence sequence = DOTween.Sequence();
			_line.color = new Color(1f, 1f, 1f, 0f);
			_unlockEffect.color = new Color(1f, 1f, 1f, 0f);
			_star.gameObject.SetActive(false);
			if (!showAnim)
				return sequence;

			sequence.Append(_line.DOFade(1f, _showDuration));
			if (isContainUnlockEffect)
				sequence.Join(_unlockEffect.DOFade(1f, _showDuration));
			else if (isCollectableStar)
				sequence.AppendCallback(() =>
				{
					_star.position = start.transform.position;
					_star.gameObject.SetActive(true);
				});
			return sequence;
		}

		public Sequence ShowUnlock(bool showAnim, bool isCollectableStar)
		{
			float duration = showAnim ? _unlockDuration : 0f;
			Sequence sequence = DOTween.Sequence();
			if (isCollectableStar)
			{
				sequence.AppendCallback(() =>
				{
					_star.position = start.transform.position;
					_star.gameObject.SetActive(true);
				});
				sequence.Append(_star.DOMove(end.transform.position, duration));
				sequence.AppendCallback(() => _star.gameObject.SetActive(false));
			}
			sequence.Append(_unlockEffect.DOFade(1f, duration));
			return sequence;
		}
	}
}
