/*
 * Plays a UI sequence in which one player's score flies as six heart bullets into a central moon,
 * which then fires six bullets at each other player before fading out. Each step method starts
 * DOTween tweens and reports completion by sending ANIM_FINISHED to the PlayMakerFSM on this
 * object. UpdateInfo must run before the two shooting steps because it caches the shooting
 * player's view in _playerShootTheMoon. Durations come from the shootTheMoon section of the speed
 * config in the injected GameData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using Zenject;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.ScreenManagement;
using LanvaTia.App.Localization;
using LanvaTia.Widget;

public class ShootTheMoonAnimation : MonoBehaviour
{
  /// <summary>
  /// Sent by OnAnimationFinish when a step ends; DisappearAnim, AppearAnim and both shooting steps
  /// raise it.
  /// </summary>
  private const string EVENT_ANIM_FINISH = "ANIM_FINISHED";
  /// <summary>
  /// Shader float on the gray moon material: Prepare sets it to 0 and DisappearAnim tweens it to
  /// 100.
  /// </summary>
  private const string PROPERTY_OVERLAP_PERCENT = "_OverlapPercent";

  [Inject]
  private GameData _gameData;

  [Inject]
  private LocalizationManager _localization;

  private CanvasGroup _canvasGroup;
  [SerializeField] private TextMeshProUGUI _textName;
  [SerializeField] private TextMeshProUGUI _textHasShot;
  [SerializeField] private RectTransform _theMoon;
  [SerializeField] private Material _theGrayMoonMaterial;
  [SerializeField] private Transform _bulletContainer;
  [SerializeField] private GameObject _prefabHeartBullet;
  [SerializeField] private List<PlayerUIView> _playerUIViews;
  /// <summary>
  /// Null until UpdateInfo fills it from the MemCached store; both shooting steps read it.
  /// </summary>
  private PlayerUIView _playerShootTheMoon;
  /// <summary>
  /// Receives SHOOT and HEART_COUNT once per bullet, while _playMakerMain only gets the start
  /// event.
  /// </summary>
  [SerializeField] private PlayMakerFSM _playMaker;
  [SerializeField] private PlayMakerFSM _playMakerMain;
  [SerializeField] private UIWindow _window;
  private const string EVENT_SHOOT = "SHOOT";
  private const string EVENT_HEART_COUNT = "HEART_COUNT";
  private const string EVENT_SHOT_THE_MOON_ANIM_START = "SHOT_THE_MOON_ANIM_START";

  [Inject]
  private UIScreenManager m_UIScreenManager;

  /// <summary>
  /// Raised by EndAnim and skipped when nobody has subscribed.
  /// </summary>
  public Action onAnimEnd;

  // Lifecyle

  void Awake()
  {
    _canvasGroup = GetComponent<CanvasGroup>();
  }

  // Methods

  public void StartAnim()
  {
    m_UIScreenManager.PresentWindow(_window);
    _playMakerMain.SendEvent(EVENT_SHOT_THE_MOON_ANIM_START);
  }

  public void EndAnim()
  {
    if (onAnimEnd != null)
    {
      onAnimEnd();
    }
  }

  private void SendShootEvent()
  {
    _playMaker.SendEvent(EVENT_SHOOT);
  }

  private void SendHeartCountEvent()
  {
    _playMaker.SendEvent(EVENT_HEART_COUNT);
  }

  /// <summary>
  /// Resets to the start pose: the moon at scale zero so AppearAnim can grow it, both texts hidden,
  /// and the material overlap at 0.
  /// </summary>
  public void Prepare()
  {
    _canvasGroup.alpha = 1;
    _theMoon.localScale = Vector3.zero;
    _theGrayMoonMaterial.SetFloat(PROPERTY_OVERLAP_PERCENT, 0);
    _textName.alpha = 0;
    _textHasShot.alpha = 0;
  }

  public void UpdateInfo()
  {
    _playerShootTheMoon = _gameData.MemCached.Get<PlayerUIView>("ShootTheMoonPlayerView", true);
    string name = _playerShootTheMoon.GetPlayerName();
    // An empty name switches both the shown name and the first word of the caption to other
    // localized strings, while the caption's second string stays the same.
    if(string.IsNullOrEmpty(name)) {
	  name = _localization.GetString(-1955869579);
	  _textHasShot.text = _localization.GetString(-197476947) + " " + _localization.GetString(-388673453);
    } else {
	 _textHasShot.text = _localization.GetString(-1344139325) + " " + _localization.GetString(-388673453);
	}
	_textName.text = name.ToUpper();
  }

  public void AppearAnim()
  {
    float appearTime = _gameData.SpeedConfig().shootTheMoon.appearTime;

    // Only the moon's tween reports finish: the text fades end at 0.6 and 0.7 of appearTime,
    // before the moon's scale ends at 1.0.
    _theMoon.DOScale(1, appearTime).SetEase(Ease.OutBack).OnComplete(OnAnimationFinish);
    _textName.DOFade(1, 0.3f * appearTime).SetDelay(0.3f * appearTime);
    _textHasShot.DOFade(1, 0.3f * appearTime).SetDelay(0.4f * appearTime);
	}

  public void ScaleUpAnim()
  {
    float scale = _theMoon.localScale.x;
    float scaleTime = _gameData.SpeedConfig().shootTheMoon.scaleTime;
    Sequence scaleUpAnim = DOTween.Sequence();
    // Duration scales with the distance left to 1.15. From scale 1 it takes scaleTime/2, and from
    // 1.075 it takes 0.075/0.15*scaleTime/2 = scaleTime/4. The return to 1 always takes
    // scaleTime/2.
    scaleUpAnim.Append(_theMoon.DOScale(1.15f, (1.15f - scale) / 0.15f * scaleTime / 2).SetEase(Ease.OutQuad));
    scaleUpAnim.Append(_theMoon.DOScale(1, scaleTime / 2));
  }

  public void PlayerShootTheMoonAnim()
  {
    float bulletMoveTime = _gameData.SpeedConfig().shootTheMoon.bulletMoveTime;
    float bulletObjectSpawnTime = _gameData.SpeedConfig().shootTheMoon.bulletShootDelay;
    Vector3 playerScorePosition = _playerShootTheMoon.GetImgScore().transform.position;
    Sequence allShootAnim = null;
    // Six bullets, each carrying the intermediate score from GetScoreAtStep(i + 1, 6).
    for(int i = 0; i < 6; i++)
    {
      GameObject bullet = CreateBulletAt(playerScorePosition);
      Image bulletImage = bullet.GetComponent<Image>();
      int score = _playerShootTheMoon.GetScoreAtStep(i + 1, 6);

      // Kích thước
      Sequence bulletScaleAnim = DOTween.Sequence();
      bulletScaleAnim.Append(bullet.transform.DOScale(1, 0.3f * bulletMoveTime));
      bulletScaleAnim.Append(bullet.transform.DOScale(0.5f, 0.7f * bulletMoveTime));

      // Chuyển động
      Sequence bulletMoveAnim = DOTween.Sequence();
      bulletMoveAnim.Append(bulletImage.DOFade(0, 0));
      // Staggers launches: with bulletShootDelay 0.1 the bullets leave at 0, 0.1 and so on up to
      // 0.5 seconds.
      bulletMoveAnim.AppendInterval(bulletObjectSpawnTime*i);
      bulletMoveAnim.Append(bulletImage.DOFade(1, 0));
      bulletMoveAnim.AppendCallback(() => { SendHeartCountEvent(); });
      // Pulses the moon halfway through this bullet's flight, and the score text drops as the
      // bullet leaves.
      bulletMoveAnim.AppendCallback(() => { Invoke("ScaleUpAnim", bulletMoveTime/2); });
      bulletMoveAnim.AppendCallback(() => { _playerShootTheMoon.SetScoreText(score, true); });
      // The flight targets this object's position, and Join runs the spin and size change over the
      // same span.
      bulletMoveAnim.Append(bullet.transform.DOMove(transform.position, bulletMoveTime));
      bulletMoveAnim.Join(RotateBullet(bullet, bulletMoveTime));
      bulletMoveAnim.Join(bulletScaleAnim);
      bulletMoveAnim.AppendCallback(() => { Destroy(bullet); });
      bulletMoveAnim.AppendCallback(() => { SendShootEvent(); });

      // Only the last sequence is kept: it starts latest and all six share the same durations, so
      // it ends last and carries the finish callback.
      allShootAnim = bulletMoveAnim;
    }

    if(allShootAnim != null)
    {
      allShootAnim.AppendCallback(OnAnimationFinish);
    }
  }

  public void TheMoonShootOtherPlayersAnim()
  {
    int playerIndex = _playerUIViews.IndexOf(_playerShootTheMoon);
    int totalPlayers = _playerUIViews.Count;
    // Walks the list circularly from the seat after the shooter. With four players and the shooter
    // at 2 the order is 3, 0, 1, with delays 0, 0.8 and 1.6. The loop ends only when it comes back
    // to playerIndex, so it relies on the shooter being in _playerUIViews.
    int next = (playerIndex + 1)%totalPlayers;
    int index = 0;
    while(next != playerIndex)
    {
      PlayerUIView playerView = _playerUIViews[next];
      Sequence delayShoot = DOTween.Sequence();
      delayShoot.AppendInterval(index * 0.8f);
      delayShoot.AppendCallback(() => { TheMoonShoot(playerView); });
      next = (next + 1)%totalPlayers;
      index++;
    }

    // Finish comes after a fixed 2.8 seconds, independent of the speed config and of how many
    // players are shot.
    Invoke("OnAnimationFinish", 2.8f);
  }

  void TheMoonShoot(PlayerUIView playerView)
  {
    float bulletMoveTime = _gameData.SpeedConfig().shootTheMoon.bulletMoveTime;
    // Half the launch stagger used for the player's own shot.
    float bulletShootDelay = _gameData.SpeedConfig().shootTheMoon.bulletShootDelay/2;
    float scaleUpDelay = _gameData.SpeedConfig().shootTheMoon.scaleUpDelay;
    for(int i = 0; i < 6; i++)
    {
      GameObject bullet = CreateBulletAt(transform.position);
      Image bulletImage = bullet.GetComponent<Image>();
      int score = playerView.GetScoreAtStep(i + 1, 6);

      // Kích thước
      Sequence bulletScaleAnim = DOTween.Sequence();
      // Fixed sizes totalling 0.5 seconds, unlike the player shot, which scales with
      // bulletMoveTime.
      bulletScaleAnim.Append(bullet.transform.DOScale(1, 0.15f));
      bulletScaleAnim.Append(bullet.transform.DOScale(0.5f, 0.35f));

      // Chuyển động
      Sequence bulletMoveAnim = DOTween.Sequence();
      bulletMoveAnim.Append(bulletImage.DOFade(0, 0));
      bulletMoveAnim.AppendInterval(bulletShootDelay*i);
      bulletMoveAnim.Append(bulletImage.DOFade(1, 0));
      bulletMoveAnim.AppendCallback(() => { Invoke("ScaleUpAnim", scaleUpDelay); });
      bulletMoveAnim.AppendCallback(() => { SendShootEvent(); });
      bulletMoveAnim.Append(bullet.transform.DOMove(playerView.GetImgScore().transform.position, bulletMoveTime));
      bulletMoveAnim.Join(RotateBullet(bullet, bulletMoveTime));
      bulletMoveAnim.Join(bulletScaleAnim);
      // The target's score updates on arrival, whereas the player's shot updates it at launch.
      bulletMoveAnim.AppendCallback(() => { playerView.SetScoreText(score, true); });
      bulletMoveAnim.AppendCallback(() => { Destroy(bullet); });
      bulletMoveAnim.AppendCallback(() => { SendHeartCountEvent(); });
    }
  }

  public void DisappearAnim()
  {
    float disappearTime = _gameData.SpeedConfig().shootTheMoon.disappearTime;

    // Overlap runs over the first 0.75 of disappearTime and the fade from 0.25 to 1.0, so the
    // fade's completion marks the end.
    _theGrayMoonMaterial.DOFloat(100, PROPERTY_OVERLAP_PERCENT, 0.75f * disappearTime);
    _canvasGroup.DOFade(0, 0.75f * disappearTime).SetDelay(0.25f * disappearTime).OnComplete(OnAnimationFinish);
  }

  public void OnAnimationFinish()
  {
    GetComponent<PlayMakerFSM>().SendEvent(EVENT_ANIM_FINISH);
  }

  private GameObject CreateBulletAt(Vector3 position)
  {
    GameObject bullet = Instantiate<GameObject>(_prefabHeartBullet);
    bullet.transform.position = position; 
    // worldPositionStays true keeps the world position set just above.
    bullet.transform.SetParent(_bulletContainer, true);
    bullet.transform.localScale = new Vector3(.5f, .5f, .5f);
    bullet.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0f, 360f));
    return bullet;
  }

  Tweener RotateBullet(GameObject bullet, float time)
  {
    // Mathf.Sign yields +1 or -1, giving 1 for zero, so each bullet adds 180 to 360 degrees of
    // spin in a random direction.
    float sigh = Mathf.Sign(UnityEngine.Random.Range(-1.0f, 1.0f));
    float degreesZ = sigh*UnityEngine.Random.Range(180f, 360f);
    return bullet.transform.DORotate(new Vector3(0, 0, degreesZ), time, RotateMode.LocalAxisAdd);
  }

  public float GetWaitTime()
  {
    return _gameData.SpeedConfig().shootTheMoon.waitTime;
  }
}
