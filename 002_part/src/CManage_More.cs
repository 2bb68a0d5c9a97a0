/*
 * Handles a set of toggle buttons in which each child of the container can be chosen independently
 * of the others. The constructor records each child's Image color, attaches a pointer-down trigger
 * that calls the box's MoreButtonDown, and renames the child to its index. It then clears the
 * child's choice flag, which paints it gray. The other methods change the choice flag and its
 * tint, or the visibility, clickability, sprite and text of one child by index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/*
集成,类似:
BoxButton:
	InitBox
	InitMore
		
		Button1:
			Button1_ButtonDown
			
		Button2:
			Button2_ButtonDown
		...
*/
public class CManage_More{
	public Transform[] moreTras;
	/// <summary>
	/// There is one flag per child. SetChoose is the only code shown that changes these flags, and
	/// it repaints the child each time.
	/// </summary>
	bool[] isChooses;//choose标记
	public Color[] baseColors;//原始颜色
	public Sprite[] baseSprites;
	/// <summary>
	/// The tints are inverted: a chosen child shows baseColors, and a child that is not chosen
	/// shows the gray chooseColors.
	/// </summary>
	public Color[] chooseColors;//泛灰颜色
	public Sprite[] chooseSprites;
	public CManage_More(AManage_Box theBoxC,Transform theTra){
		//适应
		SManage_Box.ToAdapt(theTra);
		//构建
		moreTras = new Transform[theTra.childCount];
		isChooses = new bool[theTra.childCount];
		baseColors = new Color[theTra.childCount];
		baseSprites = new Sprite[theTra.childCount];
		chooseColors = new Color[theTra.childCount];
		chooseSprites = new Sprite[theTra.childCount];
		int countInt = 0;
		//建立事件监听
		foreach(Transform tra in theTra){
			moreTras[countInt] = tra;
			Image image = moreTras[countInt].GetComponent<Image>();
			baseColors[countInt] = image.color;
			baseSprites[countInt] = null;//为了可以为空
			chooseColors[countInt] = Color.gray;
			chooseSprites[countInt] = null;//为了可以为空
			// Only a pointer-down entry is added, so up and drag do not reach the box.
			EventTrigger eventTrigger = tra.gameObject.AddComponent<EventTrigger>();
			eventTrigger.delegates = new List<EventTrigger.Entry>();
			//按下
			EventTrigger.Entry pointerDown = new EventTrigger.Entry();  
			pointerDown.eventID = EventTriggerType.PointerDown;  
			pointerDown.callback = new EventTrigger.TriggerEvent();
			pointerDown.callback.AddListener(theBoxC.MoreButtonDown);
			eventTrigger.delegates.Add(pointerDown);  

			tra.name = countInt.ToString();
			// This call must come after this slot's colors are stored, because SetChoose reads
			// them. Passing -1 leaves every child unchosen and gray at startup.
			SetChoose(countInt,-1);
			countInt ++;
		}
	}
	/*方法*/
	//激活状态的读写
	public bool GetActive(int theIndex){
		bool result = false;
		result = moreTras[theIndex].gameObject.activeInHierarchy;
		return result;
	}
	public void SetActive(int theIndex,int theState){
		//设置激活/显隐
		GameObject theGo = moreTras[theIndex].gameObject;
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
	//可点击状态的读写
	public bool GetEnable(int theIndex){
		bool result = false;
		Button button = moreTras[theIndex].GetComponent<Button>();
		result = button.enabled;
		return result;
	}
	/// <summary>
	/// Unlike the button wrapper, this changes no colors; it only switches the Button and its
	/// EventTrigger together.
	/// </summary>
	public void SetEnable(int theIndex ,bool theBool){//调用时直接设置为相反的bool
		if(GetEnable(theIndex) == theBool){
			return;
		}
		Button button = moreTras[theIndex].GetComponent<Button>();
		button.enabled = theBool;
		button.GetComponent<EventTrigger>().enabled = theBool;
	}
	//Image组件读取
	public Sprite GetImage(int theIndex){
		Sprite result = null;
		Image image = moreTras[theIndex].GetComponent<Image> ();
		result = image.sprite;
		return result;
	}
	public void SetImage(int theIndex,Sprite theSprite){
		Image image = moreTras[theIndex].GetComponent<Image>();
		image.sprite = theSprite;
	}
	public void SetImage(int theIndex,Texture2D theTexture2D){
		/*Texture2D转Sprite*/
		Image image = moreTras[theIndex].GetComponent<Image>();
		if (theTexture2D == null)
			image.sprite = null;
		else
			image.sprite = Sprite.Create(theTexture2D, new Rect(0, 0, theTexture2D.width, theTexture2D.height), Vector2.zero);
	}
	//Text组件的读和写
	public string GetTextContent(int theIndex){
		string result = "";
		result = moreTras[theIndex].GetChild(0).GetComponent<Text>().text;
		return result;
	}
	public void SetTextContent(int theIndex,string theStr){
		Text text = moreTras[theIndex].GetChild(0).GetComponent<Text>();
		text.text = theStr;
	}
	public void SetTextContent(int theIndex,string theStr,bool theIsSwitchTargetLanguage){
		Text text = moreTras[theIndex].GetChild(0).GetComponent<Text>();
		if(theIsSwitchTargetLanguage)
			text.text = SManage_Box.SwitchTargetLanguage(theStr);  
		else
			text.text = theStr;  
	}
	//选择状态的读写
	public bool GetChoose(int theIndex){
		bool result = false;
		result = isChooses[theIndex];
		return result;
	}
	/// <summary>
	/// A theState of 0 flips the flag, 1 sets it and -1 clears it. Any other value keeps the flag
	/// but still repaints the child. For example, SetChoose(0,0) on an unchosen child marks it
	/// chosen and restores its base color.
	/// </summary>
	public void SetChoose(int theIndex,int theState){
		Image image = moreTras[theIndex].GetComponent<Image>();
		//设置选择状态
		if(theState == 0){
			if(isChooses[theIndex]){
				isChooses[theIndex] = false;
			}else if(!isChooses[theIndex]){
				isChooses[theIndex] = true;
			}
		}else if(theState == 1){
			isChooses[theIndex] = true;
		}else if(theState == -1){
			isChooses[theIndex] = false;
		}
		// The Border child's sprite is swapped only when this slot's chooseSprites entry has been
		// assigned and a child named "Border" exists.
		if(isChooses[theIndex]){
			image.color = baseColors[theIndex];
			if(chooseSprites[theIndex] != null){
				Transform borderTra = image.transform.FindChild("Border");
				if(borderTra != null){
					borderTra.GetComponent<Image>().sprite = baseSprites[theIndex];
				}
			}
		}else{
			image.color = chooseColors[theIndex];
			if(chooseSprites[theIndex] != null){
				Transform borderTra = image.transform.FindChild("Border");
				if(borderTra != null){
					borderTra.GetComponent<Image>().sprite = chooseSprites[theIndex];
				}
			}
		}
	}
}
