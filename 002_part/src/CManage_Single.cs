/*
 * Handles groups of buttons in which each group keeps at most one current child, stored in
 * currentSingles. The constructor passes each group to SManage_Box.ToAdapt. It also takes the
 * group's colors from its first child and gives every child a pointer-down trigger to the box's
 * SingleButtonDown, named "group/child". It then selects child 0. Selecting repaints the old child
 * with the base color and the new one gray. Hiding the current child moves the selection to the
 * first visible child in the same group.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
/*
集成,类似:
BoxButton:
	InitBox
	InitSingle
		
		Ranks:
			Button1:
				SingleButton_ButtonDown
				
			Button2:
				SingleButton_ButtonDown
		...
		
		Ranks:
			...
*/
public class CManage_Single{
	public Transform[] singleTras;
	/// <summary>
	/// Holds the index of the current child per group, or -1 for none. It starts at -1 so that the
	/// first SetCurrentSingle call paints without trying to unpaint.
	/// </summary>
	int[] currentSingles;//记录点击标记的序列数组
	public Color[] baseColors;//原始颜色
	public Sprite[] baseSprites;
	/// <summary>
	/// The colors and sprites are kept per group, so every child in a group shares them.
	/// </summary>
	public Color[] chooseColors;//灰色
	public Sprite[] chooseSprites;
	public CManage_Single(AManage_Box theBoxC,Transform theTra){
		//构建
		singleTras = new Transform[theTra.childCount];
		currentSingles = new int[theTra.childCount];
		baseColors = new Color[theTra.childCount];
		baseSprites = new Sprite[theTra.childCount];
		chooseColors = new Color[theTra.childCount];
		chooseSprites = new Sprite[theTra.childCount];
		int countInt_1 = 0;
		int countInt_2 = 0;
		foreach(Transform tra in theTra){
			SManage_Box.ToAdapt(tra);
			singleTras[countInt_1] = tra;
			currentSingles[countInt_1] = -1;
			// A group must have at least one child, because the colors are read from GetChild(0).
			Image image = singleTras[countInt_1].GetChild(0).GetComponent<Image>();
			baseColors[countInt_1] = image.color;
			baseSprites[countInt_1] = null;//为了可以为空
			chooseColors[countInt_1] = Color.gray;
			chooseSprites[countInt_1] = null;//为了可以为空
			//建立事件监听
			countInt_2 = 0;
			foreach(Transform subTra in tra){
				EventTrigger eventTrigger = subTra.gameObject.AddComponent<EventTrigger>();
				eventTrigger.delegates = new List<EventTrigger.Entry>();
				//按下
				EventTrigger.Entry pointerDown = new EventTrigger.Entry();  
				pointerDown.eventID = EventTriggerType.PointerDown;  
				pointerDown.callback = new EventTrigger.TriggerEvent();
				pointerDown.callback.AddListener(theBoxC.SingleButtonDown);
				eventTrigger.delegates.Add(pointerDown);  
				
				// The second child of the first group, for example, becomes "0/1".
				subTra.name = countInt_1.ToString() + "/" + countInt_2.ToString();
				countInt_2 ++;
			}
			// With currentSingles at -1, this skips the unpaint step and tints child 0 gray, so
			// each group starts with its first child selected.
			SetCurrentSingle(countInt_1,0);
			countInt_1 ++;
		}
	}
	/*方法*/
	//激活状态的读写
	public bool GetActive(int theIndex){
		bool result = false;
		result = singleTras[theIndex].gameObject.activeInHierarchy;
		return result;
	}
	public bool GetActive(int theIndex,int theCurrentSingle){
		bool result = false;
		result = singleTras[theIndex].GetChild(theCurrentSingle).gameObject.activeInHierarchy;
		return result;
	}
	public void SetActive(int theIndex,int theState){
		//设置激活/显隐
		GameObject theGo = singleTras[theIndex].gameObject;
		bool isActive = false;
		if(theState == 0){
			if(!theGo.activeInHierarchy){
				isActive = true;
			}else{
				isActive = false;
			}
		}else if(theState == 1){
			if(theGo.activeInHierarchy){  
				return ;
			}
			isActive = true;
		}else if(theState == -1){
			if(!theGo.activeInHierarchy){
				return ;
			}	
			isActive = false;
		}
		theGo.SetActive(isActive);
	}
	public void SetActive(int theIndex,int theCurrentSingle,int theState){
		//设置激活/显隐
		GameObject theGo = singleTras[theIndex].GetChild(theCurrentSingle).gameObject;
		bool isActive = false;
		if(theState == 0){
			if(!theGo.activeInHierarchy){
				isActive = true;
			}else{
				isActive = false;
			}
		}else if(theState == 1){
			if(theGo.activeInHierarchy){  
				return ;
			}
			isActive = true;
		}else if(theState == -1){
			if(!theGo.activeInHierarchy){
				return ;
			}	
			isActive = false;
		}
		theGo.SetActive(isActive);
		// This runs only when the child is now inactive. If it was the current child, the first
		// active child in the group becomes current. For example, with current 0 and children 1
		// and 2 still visible, hiding child 0 makes 1 current. If no child is visible, the current
		// index stays on the hidden child.
		if(!theGo.activeInHierarchy){//当隐藏的Behav是当前Behav的话
			if(GetCurrentSingle(theIndex) == theCurrentSingle){//跳到靠前的一个可见切片
				int trueIndex = -1;
				int countInt = 0;
				foreach(Transform tra in singleTras[theIndex]){
					if(tra.gameObject.activeInHierarchy){
						trueIndex = countInt;
						break;
					}
					countInt++;
				}
				if(trueIndex != -1){
					SetCurrentSingle(theIndex,trueIndex);
				}
			}
		}
	}
	//可点击状态的读写
	public bool GetEnable(int theIndex,int theCurrentSingle){
		bool result = false;
		Button button = singleTras[theIndex].GetChild(theCurrentSingle).GetComponent<Button>();
		result = button.enabled;
		return result;
	}
	/// <summary>
	/// This switches the child's Button and EventTrigger together and leaves its tint unchanged.
	/// </summary>
	public void SetEnable(int theIndex ,int theCurrentSingle, bool theBool){//调用时直接设置为相反的bool
		if(GetEnable(theIndex,theCurrentSingle) == theBool){
			return;
		}
		Button button = singleTras[theIndex].GetChild(theCurrentSingle).GetComponent<Button>();
		button.enabled = theBool;
		button.GetComponent<EventTrigger>().enabled = theBool;
	}
	//CurrentSingle的读和写
	public int GetCurrentSingle(int theIndex){
		int result = 0;
		result = currentSingles[theIndex];
		return result;
	}
	public void SetCurrentSingle(int theIndex,int theCurrentSingle){
		// A repeated selection returns without repainting.
		if(GetCurrentSingle(theIndex) == theCurrentSingle){
			return;
		}
		Image image = null;
		// The previous child gets its group's base color and baseSprites entry back. The Border
		// sprite is only touched once chooseSprites has been set.
		if(currentSingles[theIndex] != -1){
			image = singleTras[theIndex].GetChild(currentSingles[theIndex]).GetComponent<Image>();
			image.color = baseColors[theIndex];
			if(chooseSprites[theIndex] != null){
				Transform borderTra = image.transform.FindChild("Border");
				if(borderTra != null)
					borderTra.GetComponent<Image>().sprite = baseSprites[theIndex];
			}
		}
		// Passing -1 clears the selection. For example, with current 2, SetCurrentSingle(i,-1)
		// restores child 2's color and stores -1.
		if(theCurrentSingle != -1){
			currentSingles[theIndex] = theCurrentSingle;
			image = singleTras[theIndex].GetChild(currentSingles[theIndex]).GetComponent<Image>();
			image.color = chooseColors[theIndex];
			if(chooseSprites[theIndex] != null){
				Transform borderTra = image.transform.FindChild("Border");
				if(borderTra != null)
					borderTra.GetComponent<Image>().sprite = chooseSprites[theIndex];
			}
		}else{
			currentSingles[theIndex] = -1;
		}
	}
	//Image组件读取
	public Sprite GetImage(int theIndex,int theCurrentSingle){
		Sprite result = null;
		Image image = singleTras[theIndex].GetChild(theCurrentSingle).GetComponent<Image> ();
		result = image.sprite;
		return result;
	}
	public void SetImage(int theIndex,int theCurrentSingle,Sprite theSprite){
		Image image = singleTras[theIndex].GetChild(theCurrentSingle).GetComponent<Image>();
		image.sprite = theSprite;
	}
	public void SetImage(int theIndex,int theCurrentSingle,Texture2D theTexture2D){
		/*Texture2D转Sprite*/
		Image image = singleTras[theIndex].GetChild(theCurrentSingle).GetComponent<Image>();
		if (theTexture2D == null)
			image.sprite = null;
		else
			image.sprite = Sprite.Create(theTexture2D, new Rect(0, 0, theTexture2D.width, theTexture2D.height), Vector2.zero);
	}
	//Text组件的读和写
	public string GetTextContent(int theIndex,int theCurrentSingle){
		string result = "";
		// The label is expected on the first child of the chosen button.
		result = singleTras[theIndex].GetChild(theCurrentSingle).GetChild(0).GetComponent<Text>().text;
		return result;
	}
	public void SetTextContent(int theIndex,int theCurrentSingle,string theStr){
		Text text = singleTras[theIndex].GetChild(theCurrentSingle).GetChild(0).GetComponent<Text>();
		text.text = theStr;
	}
	public void SetTextContent(int theIndex,int theCurrentSingle,string theStr,bool theIsSwitchTargetLanguage){
		Text text = singleTras[theIndex].GetChild(theCurrentSingle).GetChild(0).GetComponent<Text>();
		if(theIsSwitchTargetLanguage)
			text.text = SManage_Box.SwitchTargetLanguage(theStr);  
		else
			text.text = theStr;  
	}
}
