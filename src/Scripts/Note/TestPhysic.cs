using UnityEngine;

public class TestPhysic : MonoBehaviour 
{
	bool test;
	// Use this for initialization
	void Start () {
		float width = StaticObj.SizeOfCamera ().x / 5;
		float startPointX = Camera.main.transform.position.x - StaticObj.SizeOfCamera ().x / 2 + width / 2;
		for (int i = 0; i < 5; i++) 
		{
			print (startPointX + i * width);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton (0) && !test) 
		{
			test = true;
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (-1, 10);
		}
	}
}
