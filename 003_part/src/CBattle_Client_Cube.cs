/*
 * A cube on the battle board that keeps its stats in a TCube value, shows its hp in a child Text,
 * and glides toward a target position on each scene update. ToInit must run first, because it
 * hooks ToUpdate to the scene update event; ToDestroy unhooks it and drops the cube from the
 * shared cube table.
 */
using UnityEngine;
using UnityEngine.UI;

public class CBattle_Client_Cube : MonoBehaviour, SBattle_Client_Cube.ICube {

	private int ownCubeIndex;
	private SBattle_Client_Cube.ECamp ownECamp;
	private SBattle_Client_Cube.TCube tCube;

	private Vector3 targetPos;

	public int cubeIndex { get{ return ownCubeIndex;} set{ownCubeIndex = value;} }
	public SBattle_Client_Cube.ECamp eCamp { get{ return ownECamp;} set{ownECamp = value;} }
	public string cubeName { get{ return tCube.cubeName;} set{tCube.cubeName = value;} }
	public int maxHp { get{ return tCube.maxHp;} set{tCube.maxHp = value;} }
	public int hp {
		get { 
			return tCube.hp; 
		}
		set {
			tCube.hp = value; 
			transform.FindChild("Text").GetComponent<Text>().text = "" + hp;
		}
	}
	public int currentRow { get{ return tCube.currentRow;} set{tCube.currentRow = value;} }

	public void ToInit(int theCubeIndex,SBattle_Client_Cube.ECamp theECamp,SBattle_Client_Cube.TCube theTCube){
		cubeIndex = theCubeIndex;
		eCamp = theECamp;
		tCube = theTCube;
		// The self-assignment runs the hp setter, so the child Text shows the starting hp.
		hp = hp;
		// -Vector3.one marks that no move is pending, and ToUpdate does nothing while it holds.
		this.targetPos = -Vector3.one;
		SManage_Scene.WhenOnceUpdateSceneEvent += ToUpdate;
	}

	public void ToUpdate(){
		if (this.targetPos != -Vector3.one) {
			// Within 10 units the cube snaps to the target and clears it, which ends the Slerp
			// approach.
			if (Vector3.Distance (transform.localPosition, this.targetPos) >= 10) {
				transform.localPosition = Vector3.Slerp (transform.localPosition, this.targetPos, Time.fixedDeltaTime * 5);
			} else {
				transform.localPosition = this.targetPos;
				this.targetPos = -Vector3.one;
			}
		}
	}

	public void MoveDown(){
		this.targetPos = transform.localPosition - new Vector3 (0, 60, 0);
	}

	public void ToHurt(int theHurtAmount){
		// Damage that would leave less than 1 hp sets hp to 0 and destroys the cube; e.g. hp 3 and
		// hurt 3 gives 0.
		if (hp - theHurtAmount >= 1) {
			hp -= theHurtAmount;
		} else {
			hp = 0;
			ToDestroy ();
		}
	}

	public void ToDestroy(){
		SManage_Scene.WhenOnceUpdateSceneEvent -= ToUpdate;
		if (SBattle_Client_Cube.hashCubeIndexAndCubeC.ContainsKey (cubeIndex)) {
			SBattle_Client_Cube.hashCubeIndexAndCubeC.Remove (cubeIndex);
		}
		Destroy (this.gameObject);
	}
}
