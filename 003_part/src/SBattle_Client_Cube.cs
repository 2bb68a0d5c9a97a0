/*
 * Manages the cubes on the fight board in a table keyed by cube index. ToInit creates the table.
 * CreateRowCube adds a new row, moves older cubes down and destroys the ones that have fallen far
 * enough. ToDestroy tears every cube down. TCube packs a cube's name, max hp, hp and creation row
 * into an underscore-separated string and parses it back.
 */
using UnityEngine;
using System.Collections;

public class SBattle_Client_Cube {

	public interface ICube{
		int cubeIndex{ get; set; }
		SBattle_Client_Cube.ECamp eCamp { get; set; }
		string cubeName{ get; set; }
		int maxHp{ get; set; }
		int hp{ get; set; }
		int currentRow{ get; set; }

		void ToInit(int theCubeIndex,SBattle_Client_Cube.ECamp theECamp,SBattle_Client_Cube.TCube theTCube);
	}

	public enum ECamp{
		Num
	}

	public struct TCube{
		public string cubeName;
		public int maxHp;
		public int hp;
		public int currentRow;

		/// <summary>
		/// Fields are read in the order name, maxHp, hp, row; e.g. "Cube_2_2_5" gives name "Cube",
		/// maxHp 2, hp 2, row 5.
		/// </summary>
		public TCube(string theDatasStr){
			string[] arryByLine = theDatasStr.Split ('_');
			int i = 0;
			this.cubeName = arryByLine [i++];
			this.maxHp = int.Parse (arryByLine [i++]);
			this.hp = int.Parse (arryByLine [i++]);
			this.currentRow = int.Parse (arryByLine [i++]);
		}

		public string GetTStr(){
			string theDatasStr = string.Empty;
			theDatasStr += this.cubeName;
			theDatasStr += "_" + this.maxHp;
			theDatasStr += "_" + this.hp;
			theDatasStr += "_" + this.currentRow;
			return theDatasStr;
		}
	}

	public static System.Collections.Hashtable hashCubeIndexAndCubeC;
	public static int cubeTotalNum;
	public static int createRowCount;

	public static void ToInit(){
		hashCubeIndexAndCubeC = new System.Collections.Hashtable ();
		cubeTotalNum = 0;
		createRowCount = 0;
	}

	public static void CreateRowCube(){

		createRowCount++;

		// There are seven columns, 60 units apart, and each gets a cube with a 7 in 10 chance,
		// since Random.Range(1, 11) yields 1 to 10.
		for (int i = 0; i <= 6; i++) {
			if (Random.Range (1, 11) <= 7) {
				Transform currentTra = SManage_Box.CreateUi ("Battle_Cube");
				currentTra.localPosition = new Vector3 (currentTra.localPosition.x + i * 60, currentTra.localPosition.y, currentTra.localPosition.z);
				currentTra.SetParent (SManage_Box.GetBoxC ((int)MiveVik_Client.EBox.CManage_Client_Box_Fight).fixedTra);
				CBattle_Client_Cube currentC = currentTra.gameObject.AddComponent<CBattle_Client_Cube> ();

				// Yields 1 to 3, which is used as both maxHp and hp.
				int tempRandomInt = Random.Range (1, 4);
				currentC.ToInit (cubeTotalNum++, SBattle_Client_Cube.ECamp.Num, new SBattle_Client_Cube.TCube ("Cube_" + tempRandomInt + "_" + tempRandomInt + "_" + createRowCount));
				if (!hashCubeIndexAndCubeC.ContainsKey (currentC.cubeIndex)) {
					hashCubeIndexAndCubeC.Add (currentC.cubeIndex, currentC);
				}
			}
		}

		string cubeIndexListStr = string.Empty;
		foreach (DictionaryEntry currentEntry in SBattle_Client_Cube.hashCubeIndexAndCubeC) {
			CBattle_Client_Cube tempCubeC = (CBattle_Client_Cube)currentEntry.Value;
			// A cube made eight or more rows ago is queued for removal, and the others move down
			// 60 units; e.g. at row 9 a cube from row 1 is removed. The new row is already in the
			// table, so it moves down at once.
			if (createRowCount - tempCubeC.currentRow >= 8) {
				if (cubeIndexListStr != string.Empty) {
					cubeIndexListStr += "|";
				}
				cubeIndexListStr += tempCubeC.cubeIndex;
			} else {
				tempCubeC.MoveDown ();
			}
		}
		// Removal is deferred to this index string because destroying a cube during the
		// enumeration would change the table; "-1" means none.
		if (cubeIndexListStr == string.Empty) {
			cubeIndexListStr = "-1";
		}
		string[] currentStrs = cubeIndexListStr.Split ('|');
		foreach (string str in currentStrs) {
			if (cubeIndexListStr != "-1") {
				if (SBattle_Client_Cube.hashCubeIndexAndCubeC.ContainsKey (int.Parse (str))) {
					((CBattle_Client_Cube)SBattle_Client_Cube.hashCubeIndexAndCubeC [int.Parse (str)]).ToDestroy ();
				}
			}
		}
	}
	
	public static void ToDestroy(){
		// Enumerates a copy, because each cube's ToDestroy removes it from the live table.
		foreach (DictionaryEntry currentEntry in new System.Collections.Hashtable (SBattle_Client_Cube.hashCubeIndexAndCubeC)) {
			CBattle_Client_Cube tempCubeC = (CBattle_Client_Cube)currentEntry.Value;
			tempCubeC.ToDestroy ();
		}
		hashCubeIndexAndCubeC = null;
		cubeTotalNum = 0;
		createRowCount = 0;
	}
}
