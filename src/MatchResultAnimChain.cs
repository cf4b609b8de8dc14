/*
 * Base for result views whose animation is started, awaited as a coroutine, and ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.GameKit.Match;

public abstract class MatchResultAnimChain : MonoBehaviour
{
    public abstract void StartAnimate();
    public abstract IEnumerator OnAnimate();
    public abstract void EndChain();
}
