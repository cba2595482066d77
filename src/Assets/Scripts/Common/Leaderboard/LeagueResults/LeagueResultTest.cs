/*
 * MonoBehaviour whose Start and Update contain no code.
 */
using UnityEngine;

public class LeagueResultTest : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
