/*
 * Test hook that shows the whole-row popup with fixed text when clicked.
 */
using UnityEngine;

public class WholeRowTest : MonoBehaviour {

	void Awake () {
		
	}

    public void OnClickShow()
    {
        WholeRowManager.DoShow( "+9.000");
    }
}
