/*
 * Holds a running integer score on a Unity component and exposes the most recently awakened
 * instance through a static accessor, cleared when that object is destroyed.
 */
using UnityEngine; 

public class ScoreManager : MonoBehaviour
{
				private int score;
				private static ScoreManager ins;

				void Start() {
								score = 0;
				}

				void Awake ()
				{
								// Assigned in Awake, so other scripts can reach the instance from
								// their Start methods.
								ins = this;
				}

				public static ScoreManager GetInstance ()
				{
								return ins;
				}

				public int GetCurrentScore ()
				{
								return score;
				}

				public void AddScore (int _scoreBonus)
				{
								score += _scoreBonus;
				}

				public void SetScore (int _newScore)
				{
								score = _newScore;
				}

				void OnDestroy ()
				{
								ins = null;
				}
}
