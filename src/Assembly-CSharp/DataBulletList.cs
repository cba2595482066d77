/*
 * Data asset that pairs an IDPlayer value with a list of bullet controllers.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataBulletList : DataObject<DataBulletList> {

	public IDPlayer idPlayer;
	public List<BulletControler> listBullet;
}
