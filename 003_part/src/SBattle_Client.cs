/*
 * Drives the battle's turn loop. ToInit resets unit and cube state. RoundUpdate refreshes the unit
 * lists and, while isRun is true, hands the turn to the first ready unit or else advances the
 * round. CheckBattleResult returns to the house scene once either side is empty. isRun stays false
 * while a unit acts, and that unit's RoundEnd sets it again.
 */
using UnityEngine;

public class SBattle_Client {

	public static int roundCount;
	public static bool isRun = false;

	public static void ToInit(){
		SBattle_Client_Unit.ToInit ();
		SBattle_Client_Cube.ToInit ();
		roundCount = 0;
		isRun = true;
	}

	public static void RoundUpdate(){
		AManage_Box currentBoxC = SManage_Box.GetBoxC ((int)MiveVik_Client.EBox.CManage_Client_Box_Battle);
		if (currentBoxC != null) {
			currentBoxC.ToRefreshLayout ((int)CManage_Client_Box_Battle.ELayoutName.DogListRefresh);
			currentBoxC.ToRefreshLayout ((int)CManage_Client_Box_Battle.ELayoutName.CatListRefresh);
		}
		if (!isRun) {
			return;
		}

		CBattle_Client_Unit currentDoC = null;
		if (currentDoC == null) {
			// Cats are checked before Dogs, so a ready Cat acts first; a unit is ready once
			// roundCount reaches its beforeAttackRound.
			foreach (CBattle_Client_Unit currentC in SBattle_Client_Unit.listCatUnitC) {
				if (roundCount >= currentC.beforeAttackRound) {
					currentDoC = currentC;
					break;
				}
			}
		}
		if (currentDoC == null) {
			foreach (CBattle_Client_Unit currentC in SBattle_Client_Unit.listDogUnitC) {
				if (roundCount >= currentC.beforeAttackRound) {
					currentDoC = currentC;
					break;
				}
			}
		}
		if (currentDoC != null) {
			isRun = false;
			SBattle_Client_Unit.currentRoundUnitC = currentDoC;
			// Schedules the unit's next turn; e.g. at round 5 with interval 3 it is ready again at
			// round 8.
			currentDoC.beforeAttackRound = roundCount + currentDoC.roundIntervalInt;
			currentDoC.isDo = true;
		} else {
			// A round advances only when no unit is ready, so several units can act in the same
			// round.
			roundCount++;
		}
	}

	public static void CheckBattleResult(){
		bool isBattleEnd = false;
		if (SBattle_Client_Unit.listCatUnitC.Count <= 0) {
			isBattleEnd = true;
		}
		if (SBattle_Client_Unit.listDogUnitC.Count <= 0) {
			int roomIndex = SData_Client.GetFightRoomListIndex (SData_Client.currentRoomName);
			if (roomIndex != -1) {
				SData_Client.TRoom tempTRoom = SData_Client.listFightTRoom [roomIndex];
				// The room's next furniture unlocks only when the current furniture index equals
				// the room's furniture count.
				if (SData_Client.currentFurnitureListIndex == tempTRoom.currentFurnitureCount) {
					SData_Client.UnlockFightRoomFurniture (SData_Client.currentRoomName);
				}
			}
			isBattleEnd = true;
		}

		if (isBattleEnd) {
			// Either side being empty ends the battle, back in the house.
			SManage_Scene.SwitchScene ((int)MiveVik_Client.EScene.Client_House);
		}
	}

	public static void ToDestroy(){
		SBattle_Client_Unit.ToDestroy ();
		SBattle_Client_Cube.ToDestroy ();
		roundCount = 0;
		isRun = false;
	}
}
