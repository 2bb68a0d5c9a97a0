/*
 * Abstract scene controller whose Unity callbacks drive the shared static managers and call
 * virtual hooks in subclasses. Awake stores the scene index, the parent Canvas, the EventSystem
 * beside that Canvas and the main camera in SManage, then calls ToAwake. Each FixedUpdate runs
 * ToUpdate and the update event, fires ToIntervalUpdate on a timer, counts steps per second, and
 * finally applies any scene switch queued in SManage_Scene.targetESceneInt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// ToManage
/// </summary>
public abstract class AManage_Scene : MonoBehaviour
{
    protected float intervalUpdateTime;
    private float beforeUpdateTime;
    private int frameCount;
    private float beforeFrameUpdateTime;
    protected virtual void ToAwake() { }
    protected virtual void ToStart() { }
    protected virtual void ToUpdate() { }
    protected virtual void ToIntervalUpdate() { }

    private void Awake()
    {
        intervalUpdateTime = 0.5f;
        // Starting one interval in the past makes the first FixedUpdate pass the timer check, so
        // ToIntervalUpdate fires on the very first step.
        beforeUpdateTime = Time.fixedTime - intervalUpdateTime;
        frameCount = 0;
        beforeFrameUpdateTime = 0;//如果注释则会闪烁一个色板
        SManage_Scene.LoadSceneFinish();
        SManage.uiCanvas = transform.parent.GetComponent<Canvas>();
        // The component must sit directly under the Canvas, and the Canvas's parent must own a
        // child named "EventSystem"; SManage_Box.LoadUi builds exactly this
        // Ui/Canvas/CManage_Scene layout.
        SManage.uiEventSystem = transform.parent.parent.FindChild("EventSystem").GetComponent<EventSystem>();
        SManage.mainCam = Camera.main;
        ToAwake();
    }
    private void Start()
    {
        ToStart();
        SManage_Scene.StartSceneEvent();
    }
    private void FixedUpdate()
    {
        //控制器组平刷
        ToUpdate();
        SManage_Scene.UpdateSceneEvent();
        // With the 0.5 s interval and 0.02 s steps, this fires at about 0, 0.5, 1.0 and so on, on
        // the first step at or past each mark.
        if (Time.fixedTime >= beforeUpdateTime + intervalUpdateTime)
        {
            beforeUpdateTime = Time.fixedTime;
            ToIntervalUpdate();
        }

        //帧统计
        frameCount++;
        // frameCount counts FixedUpdate calls, so systemFrame holds physics steps per second
        // (about 50 with a 0.02 s timestep), not rendered frames.
        if (Time.fixedTime >= beforeFrameUpdateTime + 1)
        {
            beforeFrameUpdateTime = Time.fixedTime;
            SManage.systemFrame = frameCount;
            frameCount = 0;
        }

        // -1 means no switch is pending; the switch runs at the end of the step, after this step's
        // hooks have finished.
        if (SManage_Scene.targetESceneInt != -1)
        {
            SManage_Scene.SwitchScene(SManage_Scene.targetESceneInt);
            SManage_Scene.targetESceneInt = -1;
        }
    }
}
