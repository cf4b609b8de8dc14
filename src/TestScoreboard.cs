/*
 * Drives ScoreboardLayer with fixed data. The first call fills four players with one round each,
 * then changes two scores over about four seconds. Every later call only calls Show.
 */
using System.Collections;
using UnityEngine;

public class TestScoreboard : MonoBehaviour
{
	[SerializeField] protected ScoreboardLayer _layer;

	private bool _nexttime = false;

	public void TestMethod()
	{
		if (_nexttime)
		{
			_layer.Show();
			return;
		}
		
		_layer.InitLayer(new System.Collections.Generic.List<ScoreboardViewPlayerData>() {
			new ScoreboardViewPlayerData() { 
				playerName = "You", 
				scores = new System.Collections.Generic.List<int>() {
					23
				} 
			},
			new ScoreboardViewPlayerData() {
				playerName = "You 2",
				scores = new System.Collections.Generic.List<int>() {
					37
				}
			},
			new ScoreboardViewPlayerData() {
				playerName = "You 3",
				scores = new System.Collections.Generic.List<int>() {
					36
				}
			},
			new ScoreboardViewPlayerData() {
				playerName = "You 4",
				scores = new System.Collections.Generic.List<int>() {
					33
				}
			}
		});
		StartCoroutine(TestMethod2());
	}

	private IEnumerator TestMethod2()
	{
		yield return new WaitForSeconds(2);
		// Round 1 is past player 0's single score, so 200 is appended as a second round. The next
		// call overwrites player 1's round 0 with 100.
		_layer.UpdateData(1, 0, 200);
		yield return new WaitForSeconds(2);
		_layer.UpdateData(0, 1, 100);
		_nexttime = true;
	}
}
