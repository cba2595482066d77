using UnityEngine;
using System.Collections;

//Đây là code để tìm mục tiêu khi bắn đạn
public class FindTargetController : MonoBehaviour {
	public enum TargetType {
		player,
		enemy
	}
	//1 tham số để xác định loại mà gameObject này tìm đến
	//nếu gameObject này là enemy player thì nên chọn player để tìm mục tiêu là player
	//ngược lại
	public TargetType targetType;

	public bool lockTargetOnAwake;

	//Đây là mục tiêu mà gameObject này đang khóa
	private GameObject targetLocked;

	//hàm làm cho gameObject tự động khóa mục tiêu
	//khi có mục tiêu mới nó tự khóa dựa trên điều kiện khoảng cách gần nhất
	//khi gmaeObject này đang khóa 1 mục tiêu mà mục tiêu đó vẫn còn active =>nó tiếp tục khóa
	//khi gameObject này đang khóa 1 mục tiêu mà mục tiêu đó không còn active thì nó sẽ tìm mục tiêu mới dựa trên điều kiện khoảng cách gần nhất
	private IEnumerator lockTargetAction;

	private void Start ()
	{
		if (lockTargetOnAwake)
			SetUpAutoLockTarget ();
	}

	/// <summary>
	/// True while the auto-lock coroutine is running, even if no target is held at that moment.
	/// </summary>
	public bool HasLockedTarget {
		get {
			if (lockTargetAction == null) {
				return false;
			} else {
				return true;
			}
		}
	}

	/// <summary>
	/// Starts only one lock coroutine. Repeated calls while running do nothing.
	/// </summary>
	public void SetUpAutoLockTarget ()
	{
		if (lockTargetAction == null) {
			lockTargetAction = DoActionLockTarget ();
			StartCoroutine (lockTargetAction);
		}
	}

	IEnumerator DoActionLockTarget ()
	{
		while (true) {
			// A target that is inactive or out of view is only dropped on this step. The new
			// search happens on the next fixed step.
			yield return new WaitForFixedUpdate ();
			//nếu mục tiêu hiện tại không có, thì tìm mục tiêu mới
			if (targetLocked == null) {
				//tìm mục tiêu mới
				targetLocked = FindTarget ();
				//kiểm tra xem mục tiêu mình đang khóa có còn active không,
				//nếu không còn active=>>tìm mục tiêu mới
			} else if (targetLocked.activeSelf == false) {

				//vô hiệu hóa mục tiêu mình khóa, khi vô hiệu hóa sẽ tìm mục tiêu mới
				targetLocked = null;

				//kiểm tra xem mục tiêu mình đang khóa có ra khỏi camera không,
				//nếu ra khỏi camera =>> không khóa mục tiêu nữa
			} else if ((targetLocked.transform.position.x < Camera.main.transform.position.x - StaticObj.SizeOfCamera ().x / 2 - 1)
						|| (targetLocked.transform.position.x > Camera.main.transform.position.x + StaticObj.SizeOfCamera ().x / 2 + 1)
						|| (targetLocked.transform.position.y < Camera.main.transform.position.y - StaticObj.SizeOfCamera ().y / 2 - 1)
						|| (targetLocked.transform.position.y > Camera.main.transform.position.y + StaticObj.SizeOfCamera ().y / 2 + 1)) {
				//vô hiệu hóa mục tiêu mình khóa, khi vô hiệu hóa sẽ tìm mục tiêu mới
				targetLocked = null;
			}
		}
	}


	public void StopAutoLockTarget ()
	{
		StopCoroutine (lockTargetAction);
		lockTargetAction = null;
	}

	//trả về mục tiêu mà gameObject này đang khóa
	//trả về null khi gameObject này không khóa mục tiêu
	public GameObject TargetLocked {
		get {
			return targetLocked;
		}
	}

	//hàm này dùng để tìm được mục tiêu, có hay không tìm được mục tiêu
	public GameObject FindTarget ()
	{
		if (targetType == TargetType.enemy) {
			return FindEnemy ();
		}
		return FindPlayer ();
	}

	//hàm tìm mục tiêu enemy dựa theo khoảng cách
	//mục tiêu phải trong camera
	//nếu trả về null là không tìm được enemy
	private GameObject FindEnemy ()
	{
		//tìm trong MonsterManagerControler
		if (MonsterManagerControler.GetInstance () != null) {
			float _distance = -1;
			int _firstIndexGO = -1;
			int _secondIndexGO = -1;
			// Only grandchildren of the monster manager are candidates. They must be active,
			// tagged "Enemy", and have an active parent.
			for (int i = 0; i < MonsterManagerControler.GetInstance ().transform.childCount; ++i) {
				var _child = MonsterManagerControler.GetInstance ().transform.GetChild (i);
				if (_child.gameObject.activeSelf == true) {//nếu mà cả cha lẫn cả con cái :))
					for (int j = 0; j < _child.transform.childCount; ++j) {
						var _grandson = _child.transform.GetChild (j);
						//nếu con của con đang hoạt động và nó là Enemy 
						if (_grandson.gameObject.activeSelf == true && _grandson.gameObject.CompareTag ("Enemy")) {
							//trước hết kiểm tra xem đang trong camera hay không
							if (_grandson.transform.position.x >= Camera.main.transform.position.x - StaticObj.SizeOfCamera ().x / 2 - 1) {
								if (_grandson.transform.position.x <= Camera.main.transform.position.x + StaticObj.SizeOfCamera ().x / 2 + 1) {
									if (_grandson.transform.position.y >= Camera.main.transform.position.y - StaticObj.SizeOfCamera ().y / 2 - 1) {
										if (_grandson.transform.position.y <= Camera.main.transform.position.y + StaticObj.SizeOfCamera ().y / 2 + 1) {
											//tính khoảng cách từ gamObject này đến đối tượng này
											float _dis = Vector2.Distance (new Vector2 (this.transform.position.x, this.transform.position.y), new Vector2 (_grandson.transform.position.x, _grandson.transform.position.y));
											//nếu mục tiêu đầu tiên thì mới tính
											if (_distance == -1) {
												_firstIndexGO = i;
												_secondIndexGO = j;
												_distance = _dis;
											} else {
												//so sánh khoảng cách
												//nếu khoảng cách này nhỏ hơn cái hiện tại thì thế mục tiêu bằng đối tượng đang xét
												if (_dis < _distance) {
													_firstIndexGO = i;
													_secondIndexGO = j;
													_distance = _dis;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			//kiểm tra xem đã tìm được mục tiêu hay chưa
			if (_distance != -1 && _firstIndexGO != -1 && _secondIndexGO != -1) {
				// The target is fetched again by index, so it must be read before the hierarchy
				// changes.
				return MonsterManagerControler.GetInstance ().transform.GetChild (_firstIndexGO).transform.GetChild (_secondIndexGO).gameObject;
			}
		}

		//tìm trong BossManagerControler
		if (BossManagerControler.GetInstance () != null) {
			float _distance = -1;
			int _firstIndexGO = -1;
			int _secondIndexGO = -1;
			int _thirdIndexGO = -1;
			// Boss targets sit three levels down, under an active child and an active grandchild.
			for (int i = 0; i < BossManagerControler.GetInstance ().transform.childCount; ++i) {
				var _child = BossManagerControler.GetInstance ().transform.GetChild (i);
				if (_child.gameObject.activeSelf == true) {
					for (int j = 0; j < _child.transform.childCount; ++j) {
						var _grandson = _child.transform.GetChild (j);
						if (_grandson.gameObject.activeSelf == true) {
							for (int k = 0; k < _grandson.gameObject.transform.childCount; ++k) {
								var _bigGrandson = _grandson.gameObject.transform.GetChild (k).gameObject;
								if (_bigGrandson.activeSelf == true && _bigGrandson.CompareTag ("Enemy")) {
									//trước hết kiểm tra xem đang trong camera hay không
									if (_bigGrandson.transform.position.x >= Camera.main.transform.position.x - StaticObj.SizeOfCamera ().x / 2 - 1) {
										if (_bigGrandson.transform.position.x <= Camera.main.transform.position.x + StaticObj.SizeOfCamera ().x / 2 + 1) {
											if (_bigGrandson.transform.position.y >= Camera.main.transform.position.y - StaticObj.SizeOfCamera ().y / 2 - 1) {
												if (_bigGrandson.transform.position.y <= Camera.main.transform.position.y + StaticObj.SizeOfCamera ().y / 2 + 1) {
													//tính khoảng cách từ gamObject này đến đối tượng này
													float _dis = Vector2.Distance (new Vector2 (this.transform.position.x, this.transform.position.y), new Vector2 (_bigGrandson.transform.position.x, _bigGrandson.transform.position.y));
													//nếu mục tiêu đầu tiên thì mới tính
													if (_distance == -1) {
														_firstIndexGO = i;
														_secondIndexGO = j;
														_thirdIndexGO = k;
														_distance = _dis;
													} else {
														//so sánh khoảng cách
														//nếu khoảng cách này nhỏ hơn cái hiện tại thì thế mục tiêu bằng đối tượng đang xét
														if (_dis < _distance) {
															_firstIndexGO = i;
															_secondIndexGO = j;
															_thirdIndexGO = k;
															_distance = _dis;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			//kiểm tra xem đã tìm được mục tiêu hay chưa
			if (_distance != -1 && _firstIndexGO != -1 && _secondIndexGO != -1 && _thirdIndexGO != -1) {
				return BossManagerControler.GetInstance ().transform.GetChild (_firstIndexGO).gameObject.transform.GetChild (_secondIndexGO).gameObject.transform.GetChild (_thirdIndexGO).gameObject;
			}
		}

		// Null when no candidate is found in either manager.
		return null;
	}

	private GameObject FindPlayer ()
	{
		// Returns null when there is no player manager.
		if (PcPlayerManager.GetInstance () == null) {
			return null;
		}
		return PcPlayerManager.GetInstance ().GetPlayer ();
	}


}
