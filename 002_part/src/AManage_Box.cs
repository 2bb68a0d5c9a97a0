/*
 * Provides the shared behaviour of a UI panel, called a box, that loads its art, sounds and
 * translated texts by naming convention and keeps track of which box is current. Awake wraps each
 * recognised child group in a helper, removes "(Clone)" from the object name, hides the box, asks
 * for the initial layout, loads assets and registers the box with SManage_Box under GetEBoxInt.
 * OpenBox and CloseBox link boxes into a before/after chain and show or hide the listed lower
 * boxes with them. Input handlers read an index from the pressed object's name and act only when
 * this box or its topmost upper box is current. They then play a sound chosen by fallback names
 * and call a virtual hook.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Subclasses supply the box number through GetEBoxInt and react through the To* hooks and
/// ToRefreshLayout. The base class handles asset loading, input gating and the open/close
/// bookkeeping. Direct children are matched by exact name, so a renamed child gets no helper and
/// its field stays null.
/// </summary>
public abstract class AManage_Box : MonoBehaviour {

  #region 私有变量

  /// <summary>
  /// Sets the minimum number of seconds between the periodic ToRefreshLayout(-4) calls in ToUpdate.
  /// Awake sets it to 0.5. It is protected, so a subclass can change it after Awake.
  /// </summary>
  protected float intervalUpdateTime;
  /// <summary>
  /// Holds the Time.fixedTime of the last periodic refresh. Awake sets it one interval in the past
  /// so the first ToUpdate refreshes at once. At fixedTime 10 it becomes 9.5, and the test 10 &gt;=
  /// 9.5 + 0.5 passes.
  /// </summary>
  private  float beforeUpdateTime;

  #endregion

  #region 公共变量

  /// <summary>
  /// Backward link of the open chain: the box that was current when this one opened, with 0 meaning
  /// no predecessor. OpenBox sets it, a neighbour's CloseBox rewires it, and this box's CloseBox
  /// clears it.
  /// </summary>
  public int    beforeEBoxInt;
  /// <summary>
  /// Forward link of the open chain: the box opened while this one was current, with 0 meaning
  /// none. The next box's OpenBox writes it, and CloseBox carries it across to a neighbour when
  /// this box leaves the chain.
  /// </summary>
  public int    afterEBoxInt;
  public string dataStr;
  /// <summary>
  /// Set in Awake to the child named "Fixed" and passed to SManage_Box.ToAdapt. Its direct children
  /// supply the Fixed images and fixed texts. If no such child exists it stays null and those loops
  /// are skipped.
  /// </summary>
  public Transform  fixedTra;
  /// <summary>
  /// Awake builds these helpers from the children named Button, Image, InputField, More, Single,
  /// Slider, TexBar and Text. Each stays null when its child is missing. The loaders check for
  /// null, but SingleButtonDown and MoreButtonDown call singleC and moreC directly, so a box wired
  /// to those events needs the matching child.
  /// </summary>
  public CManage_Button    buttonC;
  public CManage_Image     imageC;
  public CManage_InputField    inputFieldC;
  public CManage_More      moreC;
  public CManage_Single    singleC;
  public CManage_Slider    sliderC;
  public CManage_TexBar    texBarC;
  public CManage_Text      textC;

  #endregion




  #region 最终决策函数

  /// <summary>
  /// Returns the number this box is registered under in SManage_Box, which is compared with
  /// SManage_Box.currentEBoxInt. Throughout the class, 0 stands for "no box" in the chain links and
  /// in the check on currentEBoxInt.
  /// </summary>
  public abstract int GetEBoxInt();
  /// <summary>
  /// Returns the number of the box this one sits under, where the default 0 means none.
  /// GetMaxUpperEBoxInt follows these links upward to find the top of the stack.
  /// </summary>
  public virtual int GetUpperEBoxInt() {
    return 0;
  }
  /// <summary>
  /// Lists the boxes that are opened, closed and refreshed together with this one. The default
  /// empty array means OpenBox, CloseBox and RefreshMinusOneLowerBox act on this box alone. The
  /// lists must not form a cycle, because the walks recurse with no record of boxes already
  /// visited.
  /// </summary>
  public virtual int[] GetLowerEBoxInts() {
    return new int[0];
  }
  /// <summary>
  /// Called with -5 from Awake, -4 from ToUpdate, -2 or -3 from SetActive just before the active
  /// flag changes, and -1 from RefreshMinusOneLowerBox. The base version does nothing.
  /// </summary>
  public virtual void ToRefreshLayout(int theNum) { // -5加载初始化，-4全局更新，-3关闭几何，-2打开几何，-1下缩，0.1.2.3...按钮按下
  }

  #endregion
  #region 公共函数

  /// <summary>
  /// Follows the GetUpperEBoxInt links upward and returns the last nonzero number it reads.
  /// Example: box 7 has upper 4, box 4 has upper 2, box 2 has upper 0, so the result is 2. If
  /// SManage_Box.GetBoxC returns null for a link, the walk stops and returns that link. A chain
  /// that loops back on itself never reaches 0.
  /// </summary>
  public int GetMaxUpperEBoxInt() {
    int resultInt = 0;
    resultInt = GetUpperEBoxInt();
    AManage_Box tempBoxC = SManage_Box.GetBoxC(GetUpperEBoxInt());
    while (tempBoxC != null) {
      if (tempBoxC.GetUpperEBoxInt() != 0) {
        resultInt = tempBoxC.GetUpperEBoxInt();
        tempBoxC = SManage_Box.GetBoxC(tempBoxC.GetUpperEBoxInt());
      } else {
        tempBoxC = null;
      }
    }
    return resultInt;
  }

  //Button
  public void ButtonDown(BaseEventData theEventData) {
    // Called from a UI event trigger. The selected object's name must be the button's integer
    // index, such as "3", or int.Parse throws. Without a selected object nothing happens.
    if (theEventData.selectedObject == null) {
      return;
    }
    int tempInt = int.Parse(theEventData.selectedObject.name);
    // A press counts only when this box is current, or when the current box is the topmost box
    // above this one. That lets a child shown under its root box take input. Presses on any other
    // box are ignored before any sound plays.
    if (SManage_Box.currentEBoxInt == GetEBoxInt() || SManage_Box.currentEBoxInt == GetMaxUpperEBoxInt()) { //是当前盒或是最上层盒
      // 播放音效
      string tempStr = "";
      UnityEngine.Object tempObject = null;
      AudioClip tempAudioClip = null;
      // Tries six clip names and keeps the first one found. The first three include loadSoundIndex
      // and go from this button, to any button of this box, to any button anywhere; the last three
      // repeat that order without the index. For box "Menu", button 3 and sound index 1, the
      // search starts at "Menu_Button_3_ButtonDown_StyleIndex_1_Sound" and ends at
      // "Button_ButtonDown_Sound".
      if (tempAudioClip == null) {
        tempStr = gameObject.name + "_Button_" + tempInt.ToString() + "_ButtonDown_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
        tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
        if (tempObject != null) {
          tempAudioClip = tempObject as AudioClip;
        } else {
          tempStr = gameObject.name + "_Button_ButtonDown_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
          tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
          if (tempObject != null) {
            tempAudioClip = tempObject as AudioClip;
          } else {
            tempStr = "Button_ButtonDown_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
            tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
            if (tempObject != null) {
              tempAudioClip = tempObject as AudioClip;
            } else {
            }
          }
        }
      }
      // Runs only when no clip with the style index was found, so a styled sound at any scope
      // beats an unstyled one, even a more specific one.
      if (tempAudioClip == null) {
        tempStr = gameObject.name + "_Button_" + tempInt.ToString() + "_ButtonDown_Sound";
        tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
        if (tempObject != null) {
          tempAudioClip = tempObject as AudioClip;
        } else {
          tempStr = gameObject.name + "_Button_ButtonDown_Sound";
          tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
          if (tempObject != null) {
            tempAudioClip = tempObject as AudioClip;
          } else {
            tempStr = "Button_ButtonDown_Sound";
            tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
            if (tempObject != null) {
              tempAudioClip = tempObject as AudioClip;
            } else {
            }
          }
        }
      }
      // If no name matches, the press makes no sound, but ToButtonDown still receives the parsed
      // index.
      if (tempAudioClip != null) {
        SManage_Sound.PlayOneShot(tempAudioClip);
      }
      // 调用具体盒脚本
      ToButtonDown(tempInt);
    }
  }
  /// <summary>
  /// Override to handle a press of button theIndex. It runs only after the gating check and the
  /// sound step have passed.
  /// </summary>
  protected virtual void ToButtonDown(int theIndex) {
  }

  /// <summary>
  /// Works like ButtonDown but uses "ButtonUp" in every sound name and ends in ToButtonUp. The
  /// selected object's name must again parse as an integer.
  /// </summary>
  public void ButtonUp(BaseEventData theEventData) {
    if (theEventData.selectedObject == null) {
      return;
    }
    int tempInt = int.Parse(theEventData.selectedObject.name);
    if (SManage_Box.currentEBoxInt == GetEBoxInt() || SManage_Box.currentEBoxInt == GetMaxUpperEBoxInt()) { //是当前盒或是最上层盒
      // 播放音效
      string tempStr = "";
      UnityEngine.Object tempObject = null;
      AudioClip tempAudioClip = null;
      // Uses the same six-name search as for a press. For box "Menu", button 3 and sound index 1,
      // it runs from "Menu_Button_3_ButtonUp_StyleIndex_1_Sound" to "Button_ButtonUp_Sound".
      if (tempAudioClip == null) {
        tempStr = gameObject.name + "_Button_" + tempInt.ToString() + "_ButtonUp_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
        tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
        if (tempObject != null) {
          tempAudioClip = tempObject as AudioClip;
        } else {
          tempStr = gameObject.name + "_Button_ButtonUp_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
          tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
          if (tempObject != null) {
            tempAudioClip = tempObject as AudioClip;
          } else {
            tempStr = "Button_ButtonUp_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
            tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
            if (tempObject != null) {
              tempAudioClip = tempObject as AudioClip;
            } else {
            }
          }
        }
      }
      // Reached only when every name with the style index failed. The unstyled names are tried
      // from narrow to wide.
      if (tempAudioClip == null) {
        tempStr = gameObject.name + "_Button_" + tempInt.ToString() + "_ButtonUp_Sound";
        tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
        if (tempObject != null) {
          tempAudioClip = tempObject as AudioClip;
        } else {
          tempStr = gameObject.name + "_Button_ButtonUp_Sound";
          tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
          if (tempObject != null) {
            tempAudioClip = tempObject as AudioClip;
          } else {
            tempStr = "Button_ButtonUp_Sound";
            tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
            if (tempObject != null) {
              tempAudioClip = tempObject as AudioClip;
            } else {
            }
          }
        }
      }
      // Plays the chosen clip through SManage_Sound.PlayOneShot, and the release hook runs whether
      // or not a clip was found.
      if (tempAudioClip != null) {
        SManage_Sound.PlayOneShot(tempAudioClip);
      }
      // 调用具体盒脚本
      ToButtonUp(tempInt);
    }
  }
  /// <summary>
  /// Override to handle the release of button theIndex. It is called under the same current-box
  /// rule as the press.
  /// </summary>
  protected virtual void ToButtonUp(int theIndex) {
  }

  /// <summary>
  /// Parses and gates drag events the same way as presses, but plays no sound and passes the index
  /// straight to ToButtonDrag.
  /// </summary>
  public void ButtonDrag(BaseEventData theEventData) {
    if (theEventData.selectedObject == null) {
      return;
    }
    int tempInt = int.Parse(theEventData.selectedObject.name);
    if (SManage_Box.currentEBoxInt == GetEBoxInt() || SManage_Box.currentEBoxInt == GetMaxUpperEBoxInt()) { //是当前盒或是最上层盒
      // 调用具体盒脚本
      ToButtonDrag(tempInt);
    }
  }
  /// <summary>
  /// Override to handle a drag over button theIndex. The base version ignores it.
  /// </summary>
  protected virtual void ToButtonDrag(int theIndex) {
  }

  //Single
  public void SingleButtonDown(BaseEventData theEventData) {
    // Single options are named "group/option": "1/2" gives group 1 and option 2. A name without
    // '/' makes tempStrArray[1] throw IndexOutOfRangeException, and either part that is not an
    // integer makes int.Parse throw.
    if (theEventData.selectedObject == null) {
      return;
    }
    string[] tempStrArray = theEventData.selectedObject.name.Split(new char[] { '/' });
    int tempInt = int.Parse(tempStrArray[0]);
    int tempSingleInt = int.Parse(tempStrArray[1]);
    // Parsing happens before the gate, so a badly formed name throws even when this box is not
    // allowed to react.
    if (SManage_Box.currentEBoxInt == GetEBoxInt() || SManage_Box.currentEBoxInt == GetMaxUpperEBoxInt()) { //是当前盒或是最上层盒
      // 播放音效
      string tempStr = "";
      UnityEngine.Object tempObject = null;
      AudioClip tempAudioClip = null;
      // Tries eight clip names, first with loadSoundIndex and then without it. Each set goes from
      // this option, to this group, to any Single of this box, to any Single anywhere. For box
      // "Menu", group 1, option 2 and sound index 0, the first name is
      // "Menu_Single_1_Button_2_ButtonDown_StyleIndex_0_Sound".
      if (tempAudioClip == null) {
        tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_Button_" + tempSingleInt.ToString() + "_ButtonDown_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
        tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
        if (tempObject != null) {
          tempAudioClip = tempObject as AudioClip;
        } else {
          tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_ButtonDown_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
          tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
          if (tempObject != null) {
            tempAudioClip = tempObject as AudioClip;
          } else {
            tempStr = gameObject.name + "_Single_ButtonDown_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
            tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
            if (tempObject != null) {
              tempAudioClip = tempObject as AudioClip;
            } else {
              tempStr = "Single_ButtonDown_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
              tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
              if (tempObject != null) {
                tempAudioClip = tempObject as AudioClip;
              } else {
              }
            }
          }
        }
      }
      // Reached only when none of the four styled names exists. The unstyled names follow the same
      // narrow-to-wide order and end at "Single_ButtonDown_Sound".
      if (tempAudioClip == null) {
        tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_Button_" + tempSingleInt.ToString() + "_ButtonDown_Sound";
        tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
        if (tempObject != null) {
          tempAudioClip = tempObject as AudioClip;
        } else {
          tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_ButtonDown_Sound";
          tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
          if (tempObject != null) {
            tempAudioClip = tempObject as AudioClip;
          } else {
            tempStr = gameObject.name + "_Single_ButtonDown_Sound";
            tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
            if (tempObject != null) {
              tempAudioClip = tempObject as AudioClip;
            } else {
              tempStr = "Single_ButtonDown_Sound";
              tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
              if (tempObject != null) {
                tempAudioClip = tempObject as AudioClip;
              } else {
              }
            }
          }
        }
      }
      // After the sound, singleC.SetCurrentSingle is called with the group and option before
      // ToSingleButtonDown runs. The selection update therefore happens even when a subclass does
      // not override the hook.
      if (tempAudioClip != null) {
        SManage_Sound.PlayOneShot(tempAudioClip);
      }
      // 刷新其他盒
      singleC.SetCurrentSingle(tempInt, tempSingleInt);
      // 调用具体盒脚本
      ToSingleButtonDown(tempInt, tempSingleInt);
    }
  }
  /// <summary>
  /// theCurrentSingle is the option index parsed from the name, the same value just passed to
  /// SetCurrentSingle.
  /// </summary>
  protected virtual void ToSingleButtonDown(int theIndex, int theCurrentSingle) {
  }

  //More
  public void MoreButtonDown(BaseEventData theEventData) {
    if (theEventData.selectedObject == null) {
      return;
    }
    // More items use a plain integer name, as buttons do. Their sound search has the same three
    // scopes, styled first, with "More" in place of "Button".
    int tempInt = int.Parse(theEventData.selectedObject.name);
    if (SManage_Box.currentEBoxInt == GetEBoxInt() || SManage_Box.currentEBoxInt == GetMaxUpperEBoxInt()) { //是当前盒或是最上层盒
      // 播放音效
      string tempStr = "";
      UnityEngine.Object tempObject = null;
      AudioClip tempAudioClip = null;
      // The styled search goes from "<box>_More_<index>_ButtonDown_StyleIndex_<n>_Sound" through
      // the box-wide name to the global "More_ButtonDown_StyleIndex_<n>_Sound".
      if (tempAudioClip == null) {
        tempStr = gameObject.name + "_More_" + tempInt.ToString() + "_ButtonDown_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
        tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
        if (tempObject != null) {
          tempAudioClip = tempObject as AudioClip;
        } else {
          tempStr = gameObject.name + "_More_ButtonDown_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
          tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
          if (tempObject != null) {
            tempAudioClip = tempObject as AudioClip;
          } else {
            tempStr = "More_ButtonDown_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
            tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
            if (tempObject != null) {
              tempAudioClip = tempObject as AudioClip;
            } else {
            }
          }
        }
      }
      // The unstyled names are used only when no styled clip exists.
      if (tempAudioClip == null) {
        tempStr = gameObject.name + "_More_" + tempInt.ToString() + "_ButtonDown_Sound";
        tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
        if (tempObject != null) {
          tempAudioClip = tempObject as AudioClip;
        } else {
          tempStr = gameObject.name + "_More_ButtonDown_Sound";
          tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
          if (tempObject != null) {
            tempAudioClip = tempObject as AudioClip;
          } else {
            tempStr = "More_ButtonDown_Sound";
            tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
            if (tempObject != null) {
              tempAudioClip = tempObject as AudioClip;
            } else {
            }
          }
        }
      }
      // Plays the clip if one was found. moreC.SetChoose(tempInt, 0) is then called on the pressed
      // item before ToMoreButtonDown runs.
      if (tempAudioClip != null) {
        SManage_Sound.PlayOneShot(tempAudioClip);
      }
      moreC.SetChoose(tempInt, 0);
      // 调用具体盒脚本
      ToMoreButtonDown(tempInt);
    }
  }
  /// <summary>
  /// Override to handle a press on More item theIndex. It is called after the moreC.SetChoose call.
  /// </summary>
  protected virtual void ToMoreButtonDown(int theIndex) {
  }

  //Slider
  public void SliderButtonDrag(BaseEventData theEventData) {
    if (theEventData.selectedObject == null) {
      return;
    }
    // Slider drags are gated like buttons and play no sound. The slider object's name must be its
    // integer index.
    int tempInt = int.Parse(theEventData.selectedObject.name);
    if (SManage_Box.currentEBoxInt == GetEBoxInt() || SManage_Box.currentEBoxInt == GetMaxUpperEBoxInt()) { //是当前盒或是最上层盒
      // 调用具体盒脚本
      ToSliderButtonDrag(tempInt);
    }
  }
  /// <summary>
  /// Override to handle a drag on slider theIndex. The base version ignores it.
  /// </summary>
  protected virtual void ToSliderButtonDrag(int theIndex) {
  }

  #endregion
  #region 框调用函数

  /// <summary>
  /// The order of steps matters. The "(Clone)" suffix is removed before any asset lookup, because
  /// every lookup key starts with gameObject.name. The box hides itself before the -5 layout call,
  /// so that call runs while the box is inactive. Registration with SManage_Box comes last, after
  /// the helpers and assets are in place.
  /// </summary>
  private void Awake() {
    intervalUpdateTime = 0.5f;
    // Sets the last-refresh time one interval in the past so the first ToUpdate passes its time
    // check at once.
    beforeUpdateTime = Time.fixedTime - intervalUpdateTime;
    beforeEBoxInt = 0;
    afterEBoxInt = 0;
    dataStr = "";
    // 加载渐变、加载语种、加载音效、隐藏盒、自适应
    foreach (Transform tempTra in transform) {
      if (tempTra.name == "Fixed") {
        fixedTra = tempTra;
        // SManage_Box.ToAdapt runs on the Fixed child as soon as it is found, before the box is
        // hidden and laid out.
        SManage_Box.ToAdapt(tempTra);
      } else if (tempTra.name == "Button") buttonC = new CManage_Button(this, tempTra);
      else if (tempTra.name == "Image") imageC = new CManage_Image(this, tempTra);
      else if (tempTra.name == "InputField") inputFieldC = new CManage_InputField(this, tempTra);
      else if (tempTra.name == "More") moreC = new CManage_More(this, tempTra);
      else if (tempTra.name == "Single") singleC = new CManage_Single(this, tempTra);
      else if (tempTra.name == "Slider") sliderC = new CManage_Slider(this, tempTra);
      else if (tempTra.name == "TexBar") texBarC = new CManage_TexBar(this, tempTra);
      else if (tempTra.name == "Text") textC = new CManage_Text(this, tempTra);
    }
    // 整理名称
    gameObject.name = gameObject.name.Replace("(Clone)", "");
    // 隐藏盒
    gameObject.SetActive(false);
    // 整理布局，-5加载初始化，-4全局更新，-3关闭几何，-2打开几何，-1下缩，0.1.2.3...按钮按下
    ToRefreshLayout(-5);
    // 加载渐变
    LoadAllImage();
    // Loads the background sound and translations after the images. The translation changes texts
    // in place, so calling it a second time would look up already translated strings as keys.
    LoadBackgroundSound();
    LoadAllLanguageFixedText();
    // 添加到框管理类中
    SManage_Box.AddBoxC(GetEBoxInt(), this);
  }
  /// <summary>
  /// Unity calls Start only once the object is active, and Awake has just hidden the box. A box
  /// therefore joins the per-update event only after it is first shown, and its ToUpdate never runs
  /// before that. Each box adds its own handler.
  /// </summary>
  private void Start() {
    SManage_Scene.WhenOnceUpdateSceneEvent += ToUpdate;
  }

  #endregion
  #region 盒调用函数

  /// <summary>
  /// Runs on every SManage_Scene update event, once for each box that has started.
  /// </summary>
  private void ToUpdate() {
    // Compares against fixedTime, which moves in fixed-step increments. With an interval of 0.5
    // and the last refresh at 12.0, the next -4 refresh happens once fixedTime reaches 12.5.
    if (Time.fixedTime >= beforeUpdateTime + intervalUpdateTime) {
      beforeUpdateTime = Time.fixedTime;
      ToRefreshLayout(-4); // 整理布局，-5加载初始化，-4全局更新，-3关闭几何，-2打开几何，-1下缩，0.1.2.3...按钮按下
    }
    // SManage_Box.targetEBoxInt is a shared request slot where -1 means empty. The first box whose
    // handler runs opens the requested box and clears the slot, so the other boxes skip it in the
    // same event. The requested number must belong to a registered box, because the GetBoxC result
    // is used without a check.
    if (SManage_Box.targetEBoxInt != -1) {
      SManage_Box.GetBoxC(SManage_Box.targetEBoxInt).OpenBox();
      SManage_Box.targetEBoxInt = -1;
    }
  }

  #endregion
  #region 核心函数

  /// <summary>
  /// Uses activeInHierarchy, so a box whose own flag is on still reports false while any parent is
  /// inactive.
  /// </summary>
  public bool GetActive() {
    bool resultBool = false;
    resultBool = gameObject.activeInHierarchy;
    return resultBool;
  }
  /// <summary>
  /// 0 toggles, 1 opens and -1 closes. For 1 and -1 the method returns early when the state already
  /// matches, so no layout refresh runs. Any other value leaves tempBool false and goes down the
  /// closing path.
  /// </summary>
  public void SetActive(int theState) { // -1关闭，0反转，1打开
    GameObject objGO = gameObject;
    bool tempBool = false;
    // The toggle is decided from activeInHierarchy, so under an inactive parent it always chooses
    // to open.
    if (theState == 0) {
      if (!objGO.activeInHierarchy) {
        tempBool = true;
      } else {
        tempBool = false;
      }
    } else if (theState == 1) {
      if (objGO.activeInHierarchy) {
        return;
      } else {
        tempBool = true;
      }
    } else if (theState == -1) {
      if (!objGO.activeInHierarchy) {
        return;
      } else {
        tempBool = false;
      }
    }
    // 若打开，则刷新框
    if (tempBool) {
      // The layout call comes before the flag changes. -2 runs while the box is still hidden, and
      // -3 runs while it is still visible.
      ToRefreshLayout(-2); // 整理布局，-5加载初始化，-4全局更新，-3关闭几何，-2打开几何，-1下缩，0.1.2.3...按钮按下
    } else {
      ToRefreshLayout(-3); // 整理布局，-5加载初始化，-4全局更新，-3关闭几何，-2打开几何，-1下缩，0.1.2.3...按钮按下
    }
    objGO.SetActive(tempBool);
  }
  /// <summary>
  /// If this box is already current, it is closed first so the chain is rebuilt. Otherwise it would
  /// link to itself as its own predecessor. Example: current 3, opening 7 sets box 3's afterEBoxInt
  /// to 7, box 7's beforeEBoxInt to 3, and currentEBoxInt to 7.
  /// </summary>
  public void OpenBox() {
    if (SManage_Box.currentEBoxInt == GetEBoxInt()) {
      CloseBox();
    }
    SetActive(1);
    // When no box is current (0), no forward link is written, and beforeEBoxInt becomes 0.
    if (SManage_Box.currentEBoxInt != 0) {
      SManage_Box.GetBoxC(SManage_Box.currentEBoxInt).afterEBoxInt = GetEBoxInt();
    }
    beforeEBoxInt = SManage_Box.currentEBoxInt;
    SManage_Box.currentEBoxInt = GetEBoxInt();
    // Lower boxes are only shown. currentEBoxInt and the chain links stay with this box.
    OpenLowerBox(this);
  }
  /// <summary>
  /// Goes depth-first: each listed box is opened and then its own lower boxes. A number with no
  /// registered box is skipped together with everything below it.
  /// </summary>
  private void OpenLowerBox(AManage_Box theBoxC) {
    if (theBoxC != null) {
      int[] tempIntArray = theBoxC.GetLowerEBoxInts();
      for (int i = 0; i < tempIntArray.Length; i++) {
        AManage_Box tempBoxC = SManage_Box.GetBoxC(tempIntArray[i]);
        if (tempBoxC != null) {
          tempBoxC.SetActive(1);
          OpenLowerBox(tempBoxC);
        }
      }
    }
  }
  /// <summary>
  /// Removes this box from the chain. Example: with the chain 3 ↔ 7 ↔ 9, closing 7 sets box 3's
  /// afterEBoxInt to 9 and box 9's beforeEBoxInt to 3, and both of 7's links become 0.
  /// currentEBoxInt moves back to 3 only if 7 was current.
  /// </summary>
  public void CloseBox() {
    SetActive(-1);
    if (SManage_Box.currentEBoxInt == GetEBoxInt()) {
      // When this box had no predecessor, currentEBoxInt becomes 0, meaning no box is current.
      SManage_Box.currentEBoxInt = beforeEBoxInt;
    }
    // The neighbours are looked up without a null check, so any nonzero link must belong to a
    // registered box.
    if (beforeEBoxInt != 0) {
      SManage_Box.GetBoxC(beforeEBoxInt).afterEBoxInt = afterEBoxInt;
    }
    if (afterEBoxInt != 0) {
      SManage_Box.GetBoxC(afterEBoxInt).beforeEBoxInt = beforeEBoxInt;
    }
    // Links are cleared after the neighbours have been rewired, because that rewiring reads them.
    beforeEBoxInt = 0;
    afterEBoxInt = 0;
    // CloseLowerBox only hides the lower boxes. It leaves their links and currentEBoxInt
    // unchanged.
    CloseLowerBox(this);
  }
  /// <summary>
  /// Hides boxes depth-first, mirroring OpenLowerBox. SetActive(-1) skips boxes that are already
  /// hidden, but the walk still goes down into them.
  /// </summary>
  private void CloseLowerBox(AManage_Box theBoxC) {
    if (theBoxC != null) {
      int[] tempIntArray = theBoxC.GetLowerEBoxInts();
      for (int i = 0; i < tempIntArray.Length; i++) {
        AManage_Box tempBoxC = SManage_Box.GetBoxC(tempIntArray[i]);
        if (tempBoxC != null) {
          tempBoxC.SetActive(-1);
          CloseLowerBox(tempBoxC);
        }
      }
    }
  }

  /// <summary>
  /// Sends -1 to every box below this one, each parent before its own lower boxes. This box is not
  /// refreshed. Example: this box lists [5] and box 5 lists [8], so box 5 gets -1 and then box 8.
  /// </summary>
  public void RefreshMinusOneLowerBox() {
    int[] tempIntArray = GetLowerEBoxInts();
    for (int j = 0; j < tempIntArray.Length; j++) {
      AManage_Box tempBoxC = SManage_Box.GetBoxC(tempIntArray[j]);
      if (tempBoxC != null) {
        tempBoxC.ToRefreshLayout(-1);
        tempBoxC.RefreshMinusOneLowerBox();
      }
    }
  }

  /// <summary>
  /// Gives each UI element a sprite made from a Texture2D found by name. For every element the
  /// search goes from this element, to this box, to any box, first with SManage_Box.loadImageIndex
  /// and then without it, and the first match wins. The element's child named Border goes through
  /// the same pattern with its own name suffix. An element with no match keeps its current sprite
  /// and colour.
  /// </summary>
  public void LoadAllImage() {
    string tempStr = "";
    UnityEngine.Object tempObject = null;
    Texture2D tempTex2D = null;
    Image tempImg = null;
    // tempInt is the element's position among its siblings, counted even for children without an
    // Image. Name keys and helper arrays therefore follow child order. It is reset to 0 before
    // each group.
    int tempInt = 0;
    if (fixedTra != null) {
      // Example for box "Menu", child 2 and image index 1: "Menu_Fixed_2_StyleIndex_1_Image",
      // "Menu_Fixed_StyleIndex_1_Image", "Fixed_StyleIndex_1_Image", then "Menu_Fixed_2_Image",
      // "Menu_Fixed_Image", "Fixed_Image".
      foreach (Transform tempTra in fixedTra) {
        tempImg = tempTra.GetComponent<Image>();
        if (tempImg != null) {
          // tempTex2D is set back to null after every use, so this test passes and each element
          // starts a fresh search.
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Fixed_" + tempInt.ToString() + "_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Fixed_" + "StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Fixed_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          // Reached only when no texture with the style index matched at any of the three scopes.
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Fixed_" + tempInt.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Fixed_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Fixed_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D != null) {
            // White shows the sprite untinted, because Image multiplies its colour into the
            // sprite. Sprite.Create uses the whole texture with pivot (0,0), the bottom-left
            // corner.
            tempImg.color = Color.white;
            tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
            tempTex2D = null;
          }
          // Clearing tempImg matters. The Border step assigns tempImg only when a Border child
          // exists, so without this reset the border texture would land on the main Image.
          tempImg = null;
        }
        // FindChild looks only at direct children named Border. The Border Image is switched on
        // only when a texture is found, so a Border left disabled in the scene appears only once
        // art exists for it.
        Transform tempBorderTra = tempTra.FindChild("Border");
        if (tempBorderTra != null) tempImg = tempBorderTra.GetComponent<Image>();
        if (tempImg != null) {
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Fixed_" + tempInt.ToString() + "_FixedBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Fixed_" + "FixedBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Fixed_FixedBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Fixed_" + tempInt.ToString() + "_FixedBorder_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Fixed_" + "FixedBorder_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Fixed_FixedBorder_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          // The border gets the "FixedBorder" keys, which are separate from the element's own
          // image keys, so the two can use different art.
          if (tempTex2D != null) {
            tempImg.color = Color.white;
            tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
            if (tempImg.enabled == false) tempImg.enabled = true;
            tempTex2D = null;
          }
          tempImg = null;
        }
        tempInt++;
      }
    }
    tempInt = 0;
    // Button elements follow the Fixed pattern and also fill buttonC's arrays at the child's
    // position. Those arrays need an entry for every element in buttonTras.
    if (buttonC != null) {
      foreach (Transform tempTra in buttonC.buttonTras) {
        tempImg = tempTra.GetComponent<Image>();
        if (tempImg != null) {
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Button_" + tempInt.ToString() + "_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Button_" + "StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Button_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Button_" + tempInt.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Button_" + "Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Button_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D != null) {
            tempImg.color = Color.white;
            tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
            // Records white as the button's base colour, alongside the untinted sprite, whenever a
            // texture is found.
            buttonC.baseColors[tempInt] = Color.white;
            tempTex2D = null;
          }
          tempImg = null;
        }
        // "ButtonBorder" art fills baseSprites, and "ButtonDisEnable" art, found in the next step,
        // fills disEnableSprites.
        Transform tempBorderTra = tempTra.FindChild("Border");
        if (tempBorderTra != null) tempImg = tempBorderTra.GetComponent<Image>();
        if (tempImg != null) {
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Button_" + tempInt.ToString() + "_ButtonBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Button_" + "ButtonBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Button_ButtonBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Button_" + tempInt.ToString() + "_ButtonBorder_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Button_" + "ButtonBorder_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Button_ButtonBorder_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          // The same Border image is loaded twice: once as the enabled sprite, then as the
          // disabled one. Each is shown only if the button is in that state, and stored either way.
          if (tempTex2D != null) {
            buttonC.baseSprites[tempInt] = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
            if (buttonC.GetEnable(tempInt)) {
              tempImg.sprite = buttonC.baseSprites[tempInt];
            }
            tempImg.color = Color.white;
            if (tempImg.enabled == false) tempImg.enabled = true;
            tempTex2D = null;
          }
          tempImg = null;
        }
        tempBorderTra = tempTra.FindChild("Border");
        if (tempBorderTra != null) tempImg = tempBorderTra.GetComponent<Image>();
        if (tempImg != null) {
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Button_" + tempInt.ToString() + "_ButtonDisEnable_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Button_" + "ButtonDisEnable_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Button_ButtonDisEnable_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Button_" + tempInt.ToString() + "_ButtonDisEnable_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Button_" + "ButtonDisEnable_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Button_ButtonDisEnable_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D != null) {
            buttonC.disEnableSprites[tempInt] = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
            if (!buttonC.GetEnable(tempInt)) {
              tempImg.sprite = buttonC.disEnableSprites[tempInt];
            }
            tempImg.color = Color.white;
            if (tempImg.enabled == false) tempImg.enabled = true;
            tempTex2D = null;
          }
          tempImg = null;
        }
        tempInt++;
      }
    }
    tempInt = 0;
    if (imageC != null) {
      // Image elements follow the Fixed pattern, with "Image" and "ImageBorder" keys and no helper
      // arrays to fill.
      foreach (Transform tempTra in imageC.imageTras) {
        tempImg = tempTra.GetComponent<Image>();
        if (tempImg != null) {
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Image_" + tempInt.ToString() + "_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Image_" + "StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Image_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Image_" + tempInt.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Image_" + "Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Image_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D != null) {
            tempImg.color = Color.white;
            tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
            tempTex2D = null;
          }
          tempImg = null;
        }
        Transform tempBorderTra = tempTra.FindChild("Border");
        if (tempBorderTra != null) tempImg = tempBorderTra.GetComponent<Image>();
        if (tempImg != null) {
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Image_" + tempInt.ToString() + "_ImageBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Image_" + "ImageBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Image_ImageBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Image_" + tempInt.ToString() + "_ImageBorder_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Image_" + "ImageBorder_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Image_ImageBorder_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D != null) {
            tempImg.color = Color.white;
            tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
            if (tempImg.enabled == false) tempImg.enabled = true;
            tempTex2D = null;
          }
          tempImg = null;
        }
        tempInt++;
      }
    }
    tempInt = 0;
    if (inputFieldC != null) {
      // InputField elements follow the same pattern with "InputField" and "InputFieldBorder" keys
      // and no helper arrays.
      foreach (Transform tempTra in inputFieldC.inputFieldTras) {
        tempImg = tempTra.GetComponent<Image>();
        if (tempImg != null) {
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_InputField_" + tempInt.ToString() + "_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_InputField_" + "StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "InputField_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_InputField_" + tempInt.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_InputField_" + "Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "InputField_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D != null) {
            tempImg.color = Color.white;
            tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
            tempTex2D = null;
          }
          tempImg = null;
        }
        Transform tempBorderTra = tempTra.FindChild("Border");
        if (tempBorderTra != null) tempImg = tempBorderTra.GetComponent<Image>();
        if (tempImg != null) {
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_InputField_" + tempInt.ToString() + "_InputFieldBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_InputField_" + "InputFieldBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "InputField_InputFieldBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_InputField_" + tempInt.ToString() + "_InputFieldBorder_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_InputField_" + "InputFieldBorder_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "InputField_InputFieldBorder_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D != null) {
            tempImg.color = Color.white;
            tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
            if (tempImg.enabled == false) tempImg.enabled = true;
            tempTex2D = null;
          }
          tempImg = null;
        }
        tempInt++;
      }
    }
    tempInt = 0;
    if (moreC != null) {
      // More elements have three layers: the element's own image, plus a "MoreBorder" sprite and a
      // "MoreChoose" sprite that both go on the same Border child.
      foreach (Transform tempTra in moreC.moreTras) {
        tempImg = tempTra.GetComponent<Image>();
        if (tempImg != null) {
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_More_" + tempInt.ToString() + "_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_More_" + "StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "More_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_More_" + tempInt.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_More_" + "Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "More_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D != null) {
            tempImg.color = Color.white;
            tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
            // Stores white as the item's base colour in moreC when its element texture is found.
            moreC.baseColors[tempInt] = Color.white;
            tempTex2D = null;
          }
          tempImg = null;
        }
        Transform tempBorderTra = tempTra.FindChild("Border");
        if (tempBorderTra != null) tempImg = tempBorderTra.GetComponent<Image>();
        if (tempImg != null) {
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_More_" + tempInt.ToString() + "_MoreBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_More_" + "MoreBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "More_MoreBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_More_" + tempInt.ToString() + "_MoreBorder_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_More_" + "MoreBorder_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "More_MoreBorder_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D != null) {
            tempImg.color = Color.white;
            // The border art replaces the shown sprite only for items that are not chosen now.
            if (!moreC.GetChoose(tempInt)) {
              tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
            }
            if (tempImg.enabled == false) tempImg.enabled = true;
            // baseSprites takes whatever sprite the Border shows after this step: the new border
            // sprite for an unchosen item, otherwise the sprite already on it.
            moreC.baseSprites[tempInt] = tempImg.sprite;
            tempTex2D = null;
          }
          tempImg = null;
        }
        // Border is looked up again because tempImg was cleared after the border step.
        tempBorderTra = tempTra.FindChild("Border");
        if (tempBorderTra != null) tempImg = tempBorderTra.GetComponent<Image>();
        if (tempImg != null) {
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_More_" + tempInt.ToString() + "_MoreChoose_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_More_" + "MoreChoose_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "More_MoreChoose_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_More_" + tempInt.ToString() + "_MoreChoose_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_More_" + "MoreChoose_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "More_MoreChoose_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D != null) {
            tempImg.color = Color.white;
            // The choose art is shown only on items that GetChoose reports as chosen.
            if (moreC.GetChoose(tempInt)) {
              tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
            }
            if (tempImg.enabled == false) tempImg.enabled = true;
            // chooseSprites takes the Border's current sprite: the new choose sprite for a chosen
            // item, otherwise the sprite already on it.
            moreC.chooseSprites[tempInt] = tempImg.sprite;
            tempTex2D = null;
          }
          tempImg = null;
        }
        tempInt++;
      }
    }
    tempInt = 0;
    if (singleC != null) {
      // Single groups are two levels deep: each entry of singleTras is a group and its children
      // are options. tempInt numbers groups and singleInt numbers options, so keys carry both. For
      // example, "Menu_Single_1_Button_2_StyleIndex_0_Image" is option 2 of group 1 with image
      // index 0.
      foreach (Transform tempSingleTra in singleC.singleTras) {
        int singleInt = 0;
        foreach (Transform tempTra in tempSingleTra) {
          tempImg = tempTra.GetComponent<Image>();
          if (tempImg != null) {
            // The search uses four scopes instead of three: this option, this group, any Single
            // group of this box, then anywhere.
            if (tempTex2D == null) {
              tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_Button_" + singleInt.ToString() + "_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                  tempStr = gameObject.name + "_Single_" + "StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                  tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                  if (tempObject != null) {
                    tempTex2D = tempObject as Texture2D;
                  } else {
                    tempStr = "Single_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                    tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                    if (tempObject != null) {
                      tempTex2D = tempObject as Texture2D;
                    } else {
                    }
                  }
                }
              }
            }
            if (tempTex2D == null) {
              tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_Button_" + singleInt.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_" + "Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                  tempStr = gameObject.name + "_Single_" + "Image";
                  tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                  if (tempObject != null) {
                    tempTex2D = tempObject as Texture2D;
                  } else {
                    tempStr = "Single_Image";
                    tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                    if (tempObject != null) {
                      tempTex2D = tempObject as Texture2D;
                    } else {
                    }
                  }
                }
              }
            }
            if (tempTex2D != null) {
              // The selected option keeps its existing tint, and every other option with art is
              // reset to white.
              if (singleInt != singleC.GetCurrentSingle(tempInt)) tempImg.color = Color.white;
              tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
              // baseColors has one entry per group and is rewritten for each option that finds
              // art.
              singleC.baseColors[tempInt] = Color.white;
              tempTex2D = null;
            }
            tempImg = null;
          }
          Transform tempBorderTra = tempTra.FindChild("Border");
          if (tempBorderTra != null) tempImg = tempBorderTra.GetComponent<Image>();
          if (tempImg != null) {
            if (tempTex2D == null) {
              tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_Button_" + singleInt.ToString() + "_SingleBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_" + "SingleBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                  tempStr = gameObject.name + "_Single_" + "SingleBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                  tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                  if (tempObject != null) {
                    tempTex2D = tempObject as Texture2D;
                  } else {
                    tempStr = "Single_SingleBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                    tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                    if (tempObject != null) {
                      tempTex2D = tempObject as Texture2D;
                    } else {
                    }
                  }
                }
              }
            }
            if (tempTex2D == null) {
              tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_Button_" + singleInt.ToString() + "_SingleBorder_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_SingleBorder_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                  tempStr = gameObject.name + "_Single_" + "SingleBorder_Image";
                  tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                  if (tempObject != null) {
                    tempTex2D = tempObject as Texture2D;
                  } else {
                    tempStr = "Single_SingleBorder_Image";
                    tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                    if (tempObject != null) {
                      tempTex2D = tempObject as Texture2D;
                    } else {
                    }
                  }
                }
              }
            }
            if (tempTex2D != null) {
              tempImg.color = Color.white;
              tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
              if (tempImg.enabled == false) tempImg.enabled = true;
              // Each option overwrites the group's baseSprites entry, so the entry ends up holding
              // the border sprite of the last option that found one.
              singleC.baseSprites[tempInt] = tempImg.sprite;
              tempTex2D = null;
            }
            tempImg = null;
          }
          singleInt++;
        }
        // The choose sprite goes only on the Border of the option returned by GetCurrentSingle.
        // That index must be below the group's child count, or GetChild throws. Its keys go no
        // narrower than the group.
        Transform tempSingleTra2 = tempSingleTra.GetChild(singleC.GetCurrentSingle(tempInt)).FindChild("Border"); // 默认赋值
        if (tempSingleTra2 != null) tempImg = tempSingleTra2.GetComponent<Image>();
        if (tempImg != null) {
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_SingleChoose_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Single_" + "SingleChoose_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Single_SingleChoose_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D == null) {
            tempStr = gameObject.name + "_Single_" + tempInt.ToString() + "_SingleChoose_Image";
            tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
            if (tempObject != null) {
              tempTex2D = tempObject as Texture2D;
            } else {
              tempStr = gameObject.name + "_Single_" + "SingleChoose_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = "Single_SingleChoose_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                }
              }
            }
          }
          if (tempTex2D != null) {
            tempImg.color = Color.white;
            tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
            if (tempImg.enabled == false) tempImg.enabled = true;
            // chooseSprites holds one entry per group, for the currently selected option.
            singleC.chooseSprites[tempInt] = tempImg.sprite;
            tempTex2D = null;
          }
          tempImg = null;
        }
        tempInt++;
      }
    }
    tempInt = 0;
    if (texBarC != null) {
      // Each TexBar holds several images. tempInt numbers bars and tempInt2 numbers images. The
      // box-wide and global fallbacks keep the image index but drop the bar index, so
      // "Menu_TexBar_Image_1_Image" serves image 1 of every bar in the box.
      foreach (Transform tempTexBarTra in texBarC.texBarTras) {
        int tempInt2 = 0;
        foreach (Transform tempTra in tempTexBarTra) {
          tempImg = tempTra.GetComponent<Image>();
          if (tempImg != null) {
            if (tempTex2D == null) {
              tempStr = gameObject.name + "_TexBar_" + tempInt.ToString() + "_Image_" + tempInt2.ToString() + "_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = gameObject.name + "_TexBar_" + "Image_" + tempInt2.ToString() + "_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                  tempStr = "TexBar_Image_" + tempInt2.ToString() + "_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                  tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                  if (tempObject != null) {
                    tempTex2D = tempObject as Texture2D;
                  } else {
                  }
                }
              }
            }
            if (tempTex2D == null) {
              tempStr = gameObject.name + "_TexBar_" + tempInt.ToString() + "_Image_" + tempInt2.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = gameObject.name + "_TexBar_" + "Image_" + tempInt2.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                  tempStr = "TexBar_Image_" + tempInt2.ToString() + "_Image";
                  tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                  if (tempObject != null) {
                    tempTex2D = tempObject as Texture2D;
                  } else {
                  }
                }
              }
            }
            if (tempTex2D != null) {
              tempImg.color = Color.white;
              tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
              tempTex2D = null;
            }
            tempImg = null;
          }
          Transform tempBorderTra = tempTra.FindChild("Border");
          if (tempBorderTra != null) tempImg = tempBorderTra.GetComponent<Image>();
          if (tempImg != null) {
            // Border keys go from image, to bar, to box, to global, styled first. Unlike the
            // element image, the border has a fallback at the level of the whole bar.
            if (tempTex2D == null) {
              tempStr = gameObject.name + "_TexBar_" + tempInt.ToString() + "_Image_" + tempInt2.ToString() + "_TexBarBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = gameObject.name + "_TexBar_" + tempInt.ToString() + "_" + "TexBarBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                  tempStr = gameObject.name + "_TexBar_" + "TexBarBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                  tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                  if (tempObject != null) {
                    tempTex2D = tempObject as Texture2D;
                  } else {
                    tempStr = "TexBar_TexBarBorder_StyleIndex_" + SManage_Box.loadImageIndex.ToString() + "_Image";
                    tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                    if (tempObject != null) {
                      tempTex2D = tempObject as Texture2D;
                    } else {
                    }
                  }
                }
              }
            }
            if (tempTex2D == null) {
              tempStr = gameObject.name + "_TexBar_" + tempInt.ToString() + "_Image_" + tempInt2.ToString() + "_TexBarBorder_Image";
              tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
              if (tempObject != null) {
                tempTex2D = tempObject as Texture2D;
              } else {
                tempStr = gameObject.name + "_TexBar_" + tempInt.ToString() + "_" + "TexBarBorder_Image";
                tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                if (tempObject != null) {
                  tempTex2D = tempObject as Texture2D;
                } else {
                  tempStr = gameObject.name + "_TexBar_" + "TexBarBorder_Image";
                  tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                  if (tempObject != null) {
                    tempTex2D = tempObject as Texture2D;
                  } else {
                    tempStr = "TexBar_TexBarBorder_Image";
                    tempObject = SManage.GetAsset(SManage.EAssetType.Texture2D, tempStr);
                    if (tempObject != null) {
                      tempTex2D = tempObject as Texture2D;
                    } else {
                    }
                  }
                }
              }
            }
            if (tempTex2D != null) {
              tempImg.color = Color.white;
              tempImg.sprite = Sprite.Create(tempTex2D, new Rect(0, 0, tempTex2D.width, tempTex2D.height), Vector2.zero);
              if (tempImg.enabled == false) tempImg.enabled = true;
              tempTex2D = null;
            }
            tempImg = null;
          }
          tempInt2++;
        }
        tempInt++;
      }
    }
  }
  /// <summary>
  /// Looks for "&lt;name&gt;_StyleIndex_&lt;loadSoundIndex&gt;_Sound" and then
  /// "&lt;name&gt;_Sound", and passes the first clip found to SManage_Sound.PlayBackground with
  /// true. If neither exists, nothing plays. Awake calls this, so the sound starts when the box
  /// loads, not when it opens.
  /// </summary>
  public void LoadBackgroundSound() {
    string tempStr = "";
    UnityEngine.Object tempObject = null;
    AudioClip tempAudioClip = null;
    tempStr = gameObject.name + "_StyleIndex_" + SManage_Box.loadSoundIndex.ToString() + "_Sound";
    tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
    if (tempObject != null) {
      tempAudioClip = tempObject as AudioClip;
    } else {
      tempStr = gameObject.name + "_Sound";
      tempObject = SManage.GetAsset(SManage.EAssetType.AudioClip, tempStr);
      if (tempObject != null) {
        tempAudioClip = tempObject as AudioClip;
      } else {
      }
    }
    if (tempAudioClip != null) SManage_Sound.PlayBackground(tempAudioClip, true);
  }
  /// <summary>
  /// Replaces each fixed text with its entry in the table chosen by SManage_Box.loadLanguageIndex,
  /// using the text's current content as the key. Index 0 leaves texts unchanged, and index n uses
  /// table n - 1. With 3 tables the usable indexes are 1 to 3, and anything higher returns early.
  /// </summary>
  public void LoadAllLanguageFixedText() {
    if (SManage_Box.loadLanguageIndex == 0) return;
    if (SManage_Box.loadLanguageIndex - 1 >= SManage_Box.listHashChineseAndOtherLanguage.Count) return;
    if (fixedTra != null) {
      foreach (Transform tempTra in fixedTra) {
        Text tempTex = tempTra.GetComponent<Text>();
        // Skips texts with resizeTextForBestFit turned on. A text that is not a key in the table
        // stays as it is.
        if (tempTex != null && tempTex.resizeTextForBestFit == false) {
          if (SManage_Box.listHashChineseAndOtherLanguage[SManage_Box.loadLanguageIndex - 1].ContainsKey(tempTex.text)) {
            tempTex.text = (string)SManage_Box.listHashChineseAndOtherLanguage[SManage_Box.loadLanguageIndex - 1][tempTex.text];
          }
        }
      }
    }
    if (buttonC != null) {
      foreach (Transform tempTra in buttonC.buttonTras) {
        // Button, InputField, More and Text elements are searched one level below each element,
        // while Fixed texts sit on the elements themselves. Image and TexBar elements get no
        // translation.
        foreach (Transform tempTra2 in tempTra) {
          Text tempTex = tempTra2.GetComponent<Text>();
          if (tempTex != null && tempTex.resizeTextForBestFit == false) {
            if (SManage_Box.listHashChineseAndOtherLanguage[SManage_Box.loadLanguageIndex - 1].ContainsKey(tempTex.text)) {
              tempTex.text = (string)SManage_Box.listHashChineseAndOtherLanguage[SManage_Box.loadLanguageIndex - 1][tempTex.text];
            }
          }
        }
      }
    }
    if (inputFieldC != null) {
      foreach (Transform tempTra in inputFieldC.inputFieldTras) {
        foreach (Transform tempTra2 in tempTra) {
          Text tempTex = tempTra2.GetComponent<Text>();
          if (tempTex != null && tempTex.resizeTextForBestFit == false) {
            if (SManage_Box.listHashChineseAndOtherLanguage[SManage_Box.loadLanguageIndex - 1].ContainsKey(tempTex.text)) {
              tempTex.text = (string)SManage_Box.listHashChineseAndOtherLanguage[SManage_Box.loadLanguageIndex - 1][tempTex.text];
            }
          }
        }
      }
    }
    if (moreC != null) {
      foreach (Transform tempTra in moreC.moreTras) {
        foreach (Transform tempTra2 in tempTra) {
          Text tempTex = tempTra2.GetComponent<Text>();
          if (tempTex != null && tempTex.resizeTextForBestFit == false) {
            if (SManage_Box.listHashChineseAndOtherLanguage[SManage_Box.loadLanguageIndex - 1].ContainsKey(tempTex.text)) {
              tempTex.text = (string)SManage_Box.listHashChineseAndOtherLanguage[SManage_Box.loadLanguageIndex - 1][tempTex.text];
            }
          }
        }
      }
    }
    if (singleC != null) {
      foreach (Transform tempTra in singleC.singleTras) {
        // Single texts sit two levels down: group, then option, then the option's children.
        foreach (Transform tempTra2 in tempTra) {
          foreach (Transform tempTra3 in tempTra2) {
            Text tempTex = tempTra3.GetComponent<Text>();
            if (tempTex != null && tempTex.resizeTextForBestFit == false) {
              if (SManage_Box.listHashChineseAndOtherLanguage[SManage_Box.loadLanguageIndex - 1].ContainsKey(tempTex.text)) {
                tempTex.text = (string)SManage_Box.listHashChineseAndOtherLanguage[SManage_Box.loadLanguageIndex - 1][tempTex.text];
              }
            }
          }
        }
      }
    }
    // Text elements are translated last, with the same one-level search as buttons.
    if (textC != null) {
      foreach (Transform tempTra in textC.textTras) {
        foreach (Transform tempTra2 in tempTra) {
          Text tempTex = tempTra2.GetComponent<Text>();
          if (tempTex != null && tempTex.resizeTextForBestFit == false) {
            if (SManage_Box.listHashChineseAndOtherLanguage[SManage_Box.loadLanguageIndex - 1].ContainsKey(tempTex.text)) {
              tempTex.text = (string)SManage_Box.listHashChineseAndOtherLanguage[SManage_Box.loadLanguageIndex - 1][tempTex.text];
            }
          }
        }
      }
    }
  }

  #endregion

}
