/*
 * League table kept as a data asset and loaded lazily from ListLeague. It offers static lookups of
 * a league by type and of the prize for a given rank in that league.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataLeagueList : DataObject<DataLeagueList> {

	public List<League> list;
	/// <summary>
	/// The new modifier hides an inherited member of the same name.
	/// </summary>
	public static new DataLeagueList instance;
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static DataLeagueList Instance {
		get {
			if (instance == null) {
				instance = LoadAsset ("ListLeague");
			}
			return instance;	
		}
	}

	public static League GetLeagueByType(League.LeagueType type){
		// Returns the first league whose typeLeague equals type.
		League league = Instance.list.Find (x => x.typeLeague == type);
		return league;
	}

	public static League.Prize GetPrize(League.LeagueType type, int rank){
		League league = GetLeagueByType (type);
		// The looked-up league is dereferenced directly, so the type must exist in the list.
		return league.GetPrizeByRank (rank);
	}
}
