/*
 * Catalog of player controllers kept as a data asset, loaded from ListPlayers on first Instance
 * access and cached in a static field afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataPlayerList : DataObject<DataPlayerList> {
	private static DataPlayerList instance;
	public List<PcPlayerControler> listPlayer;
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static DataPlayerList Instance {
		get {
			if (instance == null) {
				instance = LoadAsset ("ListPlayers");
			}
			return instance;	
		}
	}
}
