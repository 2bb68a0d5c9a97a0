/*
 * Holds the two camp lists of battle units and the rules between them. ToInit creates empty lists.
 * InitCatUnitData builds Cats at full hp from cat data, and InitDogUnitData builds Dogs from named
 * templates. AttackUnit applies damage, removes a unit at zero hp and checks for the end of the
 * battle. unitTotalNum gives each unit an index that is unique across both camps until the next
 * reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class SBattle_Client_Unit {

	public interface IUnit{
		int unitIndex{ get; set; }
		SBattle_Client_Unit.ECamp eCamp { get; set; }
		string unitName{ get; set; }
		int maxHp{ get; set; }
		int hp{ get; set; }
		int atk{ get; set; }
		int def{ get; set; }
		int roundIntervalInt{ get; set; }
		int beforeAttackRound{ get; set; }
		bool isDo{ get; set; }

		void ToInit(int theUnitIndex,SBattle_Client_Unit.ECamp theECamp,SBattle_Client_Unit.TUnit theTUnit);
	}

	public enum ECamp{
		Cat,Dog
	}

	public struct TUnit{
		public string unitName;
		public int maxHp;
		public int hp;
		public int atk;
		public int def;
		public int roundIntervalInt;
		public int beforeAttackRound;

		/// <summary>
		/// Parses seven underscore-separated fields in order; e.g. "Unit_10_8_4_2_3_3" gives maxHp
		/// 10, hp 8, atk 4, def 2, interval 3 and a first turn at round 3.
		/// </summary>
		public TUnit(string theDatasStr){
			string[] arryByLine = theDatasStr.Split ('_');
			int i = 0;
			this.unitName = arryByLine [i++];
			this.maxHp = int.Parse (arryByLine [i++]);
			this.hp = int.Parse (arryByLine [i++]);
			this.atk = int.Parse (arryByLine [i++]);
			this.def = int.Parse (arryByLine [i++]);
			this.roundIntervalInt = int.Parse (arryByLine [i++]);
			this.beforeAttackRound = int.Parse (arryByLine [i++]);
		}

		public string GetTStr(){
			string theDatasStr = string.Empty;
			theDatasStr += this.unitName;
			theDatasStr += "_" + this.maxHp;
			theDatasStr += "_" + this.hp;
			theDatasStr += "_" + this.atk;
			theDatasStr += "_" + this.def;
			theDatasStr += "_" + this.roundIntervalInt;
			theDatasStr += "_" + this.beforeAttackRound;
			return theDatasStr;
		}
	}

	public static List<CBattle_Client_Unit> listCatUnitC;
	public static List<CBattle_Client_Unit> listDogUnitC;
	public static int unitTotalNum;
	public static CBattle_Client_Unit currentRoundUnitC;

	public static void ToInit(){
		listCatUnitC = new List<CBattle_Client_Unit>();
		listDogUnitC = new List<CBattle_Client_Unit>();
		unitTotalNum = 0;
		currentRoundUnitC = null;
	}

	public static void InitCatUnitData(SData_Client.TCat[] theTCats){
		foreach (SData_Client.TCat currentTCat in theTCats) {
			SBattle_Client_Unit.TUnit tUnit = new SBattle_Client_Unit.TUnit ();
			tUnit.unitName = currentTCat.catName;
			tUnit.maxHp = currentTCat.maxHp;
			// Cats start at full hp.
			tUnit.hp = currentTCat.maxHp;
			tUnit.atk = currentTCat.atk;
			tUnit.def = currentTCat.def;
			tUnit.roundIntervalInt = currentTCat.roundIntervalInt;
			// A Cat's first turn comes one interval after round 0.
			tUnit.beforeAttackRound = currentTCat.roundIntervalInt;

			CBattle_Client_Unit currentBattle_Client_UnitC = new CBattle_Client_Unit ();
			currentBattle_Client_UnitC.ToInit (unitTotalNum++, SBattle_Client_Unit.ECamp.Cat, tUnit);
			SBattle_Client_Unit.listCatUnitC.Add (currentBattle_Client_UnitC);
		}
	}

	public static void InitDogUnitData(string theUnitNamesStr){
		// Names are comma-separated, and names missing from the unit table are skipped; a repeated
		// name adds another Dog, which gets its own copy of the template because TUnit is a
		// struct.
		string[] unitNameStrs = theUnitNamesStr.Split (',');
		foreach (string currentUnitNameStr in unitNameStrs) {
			if (SData_Client.hashUnitNameAndTUnit.ContainsKey (currentUnitNameStr)) {
				SBattle_Client_Unit.TUnit tUnitName = (SBattle_Client_Unit.TUnit)SData_Client.hashUnitNameAndTUnit [currentUnitNameStr];
				CBattle_Client_Unit currentBattle_Client_UnitC = new CBattle_Client_Unit ();
				currentBattle_Client_UnitC.ToInit (unitTotalNum++, SBattle_Client_Unit.ECamp.Dog, tUnitName);
				listDogUnitC.Add (currentBattle_Client_UnitC);
			}
		}
	}

	public static void AttackUnit(CBattle_Client_Unit theUnitC,CBattle_Client_Unit theTargetUnitC){
		int hurtAmount = 0;
		// Damage is atk minus half the target's def, truncated, with a floor of 1; e.g. atk 5
		// against def 3 gives 5 - 1 = 4, and atk 2 against def 9 gives 2 - 4, raised to 1.
		hurtAmount = theUnitC.atk - (int)(theTargetUnitC.def / 2f);
		if (hurtAmount <= 0) {
			hurtAmount = 1;
		}
		// A hit that would leave under 1 hp sets hp to 0 while the target is still listed, so its
		// bar updates, then removes it and checks whether either side is empty.
		if (theTargetUnitC.hp - hurtAmount >= 1) {
			theTargetUnitC.hp -= hurtAmount;
		} else {
			theTargetUnitC.hp = 0;
			theTargetUnitC.ToDestroy ();
			SBattle_Client.CheckBattleResult ();
		}
		AManage_Box currentBoxC = SManage_Box.GetBoxC ((int)MiveVik_Client.EBox.CManage_Client_Box_Battle);
		if (currentBoxC != null) {
			currentBoxC.ToRefreshLayout ((int)CManage_Client_Box_Battle.ELayoutName.DogListRefresh);
			currentBoxC.ToRefreshLayout ((int)CManage_Client_Box_Battle.ELayoutName.CatListRefresh);
		}
	}

	/// <summary>
	/// Finds the unit's position in its camp list by unitIndex, or -1 if the unit is not there.
	/// </summary>
	public static int GetListIndex(CBattle_Client_Unit theUnitC){
		int tempInt = -1;
		if (theUnitC.eCamp == SBattle_Client_Unit.ECamp.Cat) {
			int index = 0;
			foreach (CBattle_Client_Unit currentC in listCatUnitC) {
				if (currentC.unitIndex == theUnitC.unitIndex) {
					tempInt = index;
					break;
				}
				index++;
			}
		} else if (theUnitC.eCamp == SBattle_Client_Unit.ECamp.Dog) {
			int index = 0;
			foreach (CBattle_Client_Unit currentC in listDogUnitC) {
				if (currentC.unitIndex == theUnitC.unitIndex) {
					tempInt = index;
					break;
				}
				index++;
			}
		}
		return tempInt;
	}

	public static void ToDestroy(){
		// Iterates copies, because each unit's ToDestroy removes it from the list being emptied.
		foreach (CBattle_Client_Unit currentC in new List<CBattle_Client_Unit> (listCatUnitC)) {
			currentC.ToDestroy ();
		}
		listCatUnitC = null;
		foreach (CBattle_Client_Unit currentC in new List<CBattle_Client_Unit> (listDogUnitC)) {
			currentC.ToDestroy ();
		}
		listDogUnitC = null;
		unitTotalNum = 0;
		currentRoundUnitC = null;
	}
}
