/*
 * Loads a typed asset from Resources and holds a static instance slot.
 */
using UnityEngine;

public class DataObject<T> : Object where T : DataObject<T> {

	public static T instance;

	public static T LoadAsset(string path){
		return Resources.Load<T> (path);
	}
}
