/*
 * A plain C# battle unit, not a MonoBehaviour, that keeps its stats in a TUnit value and keeps the
 * battle screen's hp bars in step with them. SBattle_Client.RoundUpdate picks a unit and sets
 * isDo. On the next scene update a Dog attacks a random Cat and ends its turn at once. A Cat does
 * nothing in ToUpdate, so its turn stays open until RoundEnd is called. ToDestroy unhooks the
 * update handler and removes the unit from its camp list.
 */
using FDAsset;
using UnityEngine;

public class CBattle_Client_Unit : SBattle_Client_Unit.IUnit {

	private int ownUnitIndex;
	private SBattle_Client_Unit.ECamp ownECamp;
	private bool ownIsDo;
	private SBattle_Client_Unit.TUnit tUnit;

	public int unitIndex { get{ return ownUnitIndex;} set{ownUnitIndex = value;} }
	public SBattle_Client_Unit.ECamp eCamp { get{ return ownECamp;} set{ownECamp = value;} }
	public string unitName { get{ return tUnit.unitName;} set{tUnit.unitName = value;} }
	public int maxHp { get{ return tUnit.maxHp;} set{
			tUnit.maxHp = value;
			// The bar index is the camp's base bar id plus the unit's position in its camp list;
			// e.g. the second Dog drives DogHpTexBar + 1.
			int listIndex = SBattle_Client_Unit.GetListIndex (this);
			AManage_Box currentBoxC = SManage_Box.GetBoxC ((int)MiveVik_Client.EBox.CManage_Client_Box_Battle);
			if (currentBoxC != null) {
				if (this.eCamp == SBattle_Client_Unit.ECamp.Cat) {
					// hp and maxHp are read back through the list entry, which is this unit when
					// GetListIndex finds it; the float cast keeps the ratio fractional, e.g. 3 /
					// 4f gives 0.75.
					currentBoxC.texBarC.SetTexBarPercent ((int)CManage_Client_Box_Battle.ETexBarName.CatHpTexBar + listIndex, SBattle_Client_Unit.listCatUnitC [listIndex].hp / (float)SBattle_Client_Unit.listCatUnitC [listIndex].maxHp);
					currentBoxC.texBarC.SetActive ((int)CManage_Client_Box_Battle.ETexBarName.CatHpTexBar + listIndex, (int)EXActiveName.Active);
				} else if (this.eCamp == SBattle_Client_Unit.ECamp.Dog) {
					currentBoxC.texBarC.SetTexBarPercent ((int)CManage_Client_Box_Battle.ETexBarName.DogHpTexBar + listIndex, SBattle_Client_Unit.listDogUnitC [listIndex].hp / (float)SBattle_Client_Unit.listDogUnitC [listIndex].maxHp);
					currentBoxC.texBarC.SetActive ((int)CManage_Client_Box_Battle.ETexBarName.DogHpTexBar + listIndex, (int)EXActiveName.Active);
				}

			}
		} }
	public int hp { get{ return tUnit.hp;} set{
			tUnit.hp = value;
			// This is the same bar refresh as in maxHp, so every hp change, including damage from
			// AttackUnit, redraws this unit's bar.
			int listIndex = SBattle_Client_Unit.GetListIndex (this);
			AManage_Box currentBoxC = SManage_Box.GetBoxC ((int)MiveVik_Client.EBox.CManage_Client_Box_Battle);
			if (currentBoxC != null) {
				if (this.eCamp == SBattle_Client_Unit.ECamp.Cat) {
					currentBoxC.texBarC.SetTexBarPercent ((int)CManage_Client_Box_Battle.ETexBarName.CatHpTexBar + listIndex, SBattle_Client_Unit.listCatUnitC [listIndex].hp / (float)SBattle_Client_Unit.listCatUnitC [listIndex].maxHp);
					currentBoxC.texBarC.SetActive ((int)CManage_Client_Box_Battle.ETexBarName.CatHpTexBar + listIndex, (int)EXActiveName.Active);
				} else if (this.eCamp == SBattle_Client_Unit.ECamp.Dog) {
					currentBoxC.texBarC.SetTexBarPercent ((int)CManage_Client_Box_Battle.ETexBarName.DogHpTexBar + listIndex, SBattle_Client_Unit.listDogUnitC [listIndex].hp / (float)SBattle_Client_Unit.listDogUnitC [listIndex].maxHp);
					currentBoxC.texBarC.SetActive ((int)CManage_Client_Box_Battle.ETexBarName.DogHpTexBar + listIndex, (int)EXActiveName.Active);
				}
			}
		} }
	public int atk { get{ return tUnit.atk;} set{tUnit.atk = value;} }
	public int def { get{ return tUnit.def;} set{tUnit.def = value;} }
	public int roundIntervalInt { get{ return tUnit.roundIntervalInt;} set{tUnit.roundIntervalInt = value;} }
	public int beforeAttackRound { get{ return tUnit.beforeAttackRound;} set{tUnit.beforeAttackRound = value;} }
	public bool isDo { get{ return ownIsDo;} set{ownIsDo = value;} }

	public void ToInit(int theUnitIndex,SBattle_Client_Unit.ECamp theECamp,SBattle_Client_Unit.TUnit theTUnit){
		unitIndex = theUnitIndex;
		eCamp = theECamp;
		tUnit = theTUnit;
		isDo = false;
		SManage_Scene.WhenOnceUpdateSceneEvent += ToUpdate;
	}

	public void ToUpdate(){
		// SBattle_Client.RoundUpdate sets isDo for the unit whose turn it is, and RoundEnd clears
		// it.
		if (!isDo) {
			return;
		}
		if (this.eCamp == SBattle_Client_Unit.ECamp.Dog) {
			RandomAttack ();
			RoundEnd ();
		}
	}

	public void RandomAttack(){
		CBattle_Client_Unit targetUnitC = null;
		if (this.eCamp == SBattle_Client_Unit.ECamp.Cat) {
			// Random.Range with int bounds excludes the max, so any index of the list can be
			// picked; the list must not be empty.
			targetUnitC = SBattle_Client_Unit.listDogUnitC [Random.Range (0, SBattle_Client_Unit.listDogUnitC.Count)];
		} else if (this.eCamp == SBattle_Client_Unit.ECamp.Dog) {
			targetUnitC = SBattle_Client_Unit.listCatUnitC [Random.Range (0, SBattle_Client_Unit.listCatUnitC.Count)];
		}

		if (targetUnitC != null) {
			SBattle_Client_Unit.AttackUnit (this, targetUnitC);
		}
	}

	public void ChooseAttack(int theCubePower){
		CBattle_Client_Unit targetUnitC = null;
		AManage_Box currentBoxC = SManage_Box.GetBoxC ((int)MiveVik_Client.EBox.CManage_Client_Box_Battle);
		if (currentBoxC != null) {
			// The index selected in the Dog list widget picks the target; an index past the end of
			// the list means no target and no attack.
			int currentSelectInt = currentBoxC.singleC.GetCurrentSingle ((int)CManage_Client_Box_Battle.ESingleName.DogSingle);
			if (currentSelectInt <= SBattle_Client_Unit.listDogUnitC.Count - 1) {
				targetUnitC = SBattle_Client_Unit.listDogUnitC [currentSelectInt];
			}
		}

		if (targetUnitC != null) {
			// The cube power is added only for this attack and subtracted right after, so the
			// stored atk ends unchanged.
			atk += theCubePower;
			SBattle_Client_Unit.AttackUnit (this, targetUnitC);
			atk -= theCubePower;
		}
	}

	public void RoundEnd(){
		SBattle_Client_Unit.currentRoundUnitC = null;
		isDo = false;
		// Setting isRun lets the next RoundUpdate choose another unit.
		SBattle_Client.isRun = true;
	}

	public void ToDestroy(){
		SManage_Scene.WhenOnceUpdateSceneEvent -= ToUpdate;
		// Removing a unit shifts later units down, so their hp bar indexes from GetListIndex
		// change.
		if (this.eCamp == SBattle_Client_Unit.ECamp.Cat) {
			SBattle_Client_Unit.listCatUnitC.Remove (this);
		} else if (this.eCamp == SBattle_Client_Unit.ECamp.Dog) {
			SBattle_Client_Unit.listDogUnitC.Remove (this);
		}
	}
}
