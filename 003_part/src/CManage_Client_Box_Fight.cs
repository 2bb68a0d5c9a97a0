/*
 * Runs the aim-and-bounce shot that sets a unit's attack power. Pressing the cat button starts an
 * aim line that follows the mouse, and releasing after a long enough upward drag launches a ball.
 * The ball raycasts, moves to each hit point, reflects, and counts down its bounces. Each cube hit
 * raises the power and damages the cube. When the bounces run out, or a collider named WallEnd is
 * hit, the power goes to the current unit's ChooseAttack, its round ends and the box closes.
 * InitBallRefresh has to run before each opening, because the fields carry over from the previous
 * shot; -Vector3.one marks an unset position.
 */
using FDAsset;
using UnityEngine;
using UnityEngine.UI;

public class CManage_Client_Box_Fight : AManage_Box {

    public enum ELayoutName
    {
        InitBallRefresh
    }

    public enum ETexBarName
    {
        PowerTexBar
    }

    public enum EButtonName
    {
        PropButton,
        PropButtonE,
        SkillButton,
        SkillButtonE = 3,
        CatButton
    }

    /// <summary>
    /// Bounces left. It is shown on the ball's Text child and counted down on each arrival.
    /// </summary>
    private int reflexCount;

    /// <summary>
    /// The direction of the next raycast. After a hit it becomes the reflected direction.
    /// </summary>
    private Vector3 ballRayDir;
    /// <summary>
    /// The point the ball is moving to. A value of -Vector3.one means a new raycast is due.
    /// </summary>
    private Vector3 ballTargetPos;

    private Transform ballTra;

    private Collider hitCollider;

    private Vector3 buttonDownPos;

    private RectTransform rayLineRectTra;

    private float startMoveTime;

    /// <summary>
    /// Cube hits this shot. It is passed to ChooseAttack and shown on the power bar in tenths.
    /// </summary>
    private int currentCubePower;

    /// <summary>
    /// True from launch until the ball is destroyed. It blocks aiming and any second launch.
    /// </summary>
    private bool isRun;

    public override int GetEBoxInt()
    {
        return (int)MiveVik_Client.EBox.CManage_Client_Box_Fight;
    }

    public override void ToRefreshLayout(int theNum)
    {
        if (theNum == (int)EXRefreshName.Init)
        {
            intervalUpdateTime = 0.02f;
        }
        else if (theNum == (int)EXRefreshName.Update)
        {
            if (!isRun)
            {
                if (buttonDownPos != -Vector3.one && rayLineRectTra != null)
                {
                    Vector2 tempSizeDelta = rayLineRectTra.sizeDelta;
                    // Only the upward drag sets the length: 15 pixels up gives 75, and the clamp
                    // keeps the length between 10 and 100.
                    tempSizeDelta.y = (Input.mousePosition.y - buttonDownPos.y) * 5;
                    rayLineRectTra.sizeDelta
                        = new Vector2(tempSizeDelta.x, Mathf.Clamp(tempSizeDelta.y, 10, 100));

                    // Points the line along the drag vector, then takes 60 degrees off its local z
                    // angle.
                    rayLineRectTra.rotation
                        = Quaternion.FromToRotation(Vector3.up, Input.mousePosition - buttonDownPos);
                    rayLineRectTra.localEulerAngles
                        = new Vector3(rayLineRectTra.localEulerAngles.x, rayLineRectTra.localEulerAngles.y, rayLineRectTra.localEulerAngles.z - 60);
                }
            }
            else
            {
                if (ballTargetPos == -Vector3.one)
                {
                    // With no bounces left, the shot ends. Its references are cleared so the next
                    // launch starts fresh, and the power is handed to the current unit before the
                    // box closes.
                    if (reflexCount == 0)
                    {
                        if (ballTra != null)
                        {
                            Destroy(ballTra.gameObject);
                            ballTra = null;
                            hitCollider = null;
                            rayLineRectTra = null;
                            isRun = false;

                            SBattle_Client_Unit.currentRoundUnitC.ChooseAttack(currentCubePower);
                            SBattle_Client_Unit.currentRoundUnitC.RoundEnd();
                            CloseBox();
                        }
                    }
                    else
                    {
                        RaycastHit rayHit;
                        // A miss leaves the target unset, so the raycast repeats on the next
                        // update.
                        if (ballTra != null && Physics.Raycast(ballTra.position, ballRayDir, out rayHit, 2000))
                        {
                            // The incoming vector, reflected about the surface normal, becomes the
                            // direction of the next leg from the hit point.
                            ballRayDir = Vector3.Reflect(rayHit.point - ballTra.position, rayHit.normal);
                            ballTargetPos = rayHit.point;
                            hitCollider = rayHit.collider;
                            startMoveTime = Time.fixedTime;
                        }
                    }
                }
                else if (ballTra != null)
                {
                    // The ball counts as arrived within 10 units of the target, or after 20
                    // seconds of fixed time on one leg. Each step covers fixedDeltaTime times the
                    // screen width.
                    if (Vector3.Distance(ballTra.position, ballTargetPos) >= 10 && Time.fixedTime - startMoveTime <= 20)
                    {
                        ballTra.position = Vector3.MoveTowards(ballTra.position, ballTargetPos, Time.fixedDeltaTime * Screen.width);
                    }
                    else
                    {
                        reflexCount--;

                        ballTra.position = ballTargetPos;
                        ballTra.FindChild("Text").GetComponent<Text>().text = reflexCount.ToString();

                        ballTargetPos = -Vector3.one;

                        // Hitting WallEnd ends the shot on the next update, whatever bounces
                        // remain.
                        if (hitCollider.name == "WallEnd")
                        {
                            reflexCount = 0;
                        }
                        else
                        {
                            CBattle_Client_Cube hitCubeC = hitCollider.collider.GetComponent<CBattle_Client_Cube>();
                            if (hitCubeC != null)
                            {
                                // Power keeps rising while it is at most 10.
                                if (currentCubePower <= 10)
                                {
                                    currentCubePower++;
                                    texBarC.SetTexBarPercent((int)ETexBarName.PowerTexBar, currentCubePower / 10f);
                                }

                                hitCubeC.ToHurt(1);
                            }
                        }
                    }
                }
            }
        }
        else if (theNum == (int)ELayoutName.InitBallRefresh)
        {
            reflexCount = 10;

            ballRayDir = -Vector3.one;
            ballTargetPos = -Vector3.one;

            hitCollider = null;
            buttonDownPos = -Vector3.one;
            rayLineRectTra = null;
            startMoveTime = Time.fixedTime;

            currentCubePower = 0;
            texBarC.SetTexBarPercent((int)ETexBarName.PowerTexBar, 0);

            SBattle_Client_Cube.CreateRowCube();
        }
    }

    protected override void ToButtonDown(int theIndex)
    {
        if (theIndex == (int)EButtonName.CatButton)
        {
            if (isRun) { return; }
            buttonDownPos = Input.mousePosition;
            rayLineRectTra = SManage_Box.CreateUi("Battle_Line").GetComponent<RectTransform>();
        }
    }

    protected override void ToButtonUp(int theIndex)
    {
        if (theIndex == (int)EButtonName.CatButton)
        {
            if (rayLineRectTra != null)
            {
                // A launch needs the line at its full clamped length of 100, which takes a drag at
                // least 20 pixels upward, with no ball already out.
                if (rayLineRectTra.sizeDelta.y >= 100 && ballTra == null && !isRun)
                {
                    ballTra = SManage_Box.CreateUi("Battle_Ball");
                    ballTra.SetParent(fixedTra);
                    ballTra.FindChild("Text").GetComponent<Text>().text = reflexCount.ToString();

                    ballRayDir = Input.mousePosition - buttonDownPos;
                    // A zero drag vector gives no ray direction, so straight up is used instead.
                    if (ballRayDir == Vector3.zero)
                    {
                        ballRayDir = Vector3.up;
                    }

                    buttonDownPos = -Vector3.one;

                    isRun = true;
                }
            }

            // The aim line is destroyed on every release, whether or not a ball was launched.
            if (rayLineRectTra != null)
            {
                Destroy(rayLineRectTra.gameObject);
                rayLineRectTra = null;
            }
        }
    }
}
