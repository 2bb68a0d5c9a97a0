/*
 * Turns each child of one UI container into a button that is addressed by its child index. The
 * constructor records each child and keeps its Image color. It also attaches an EventTrigger that
 * sends pointer down, pointer up and drag to the box object passed in, and renames the child to
 * its index. The other methods change one button by that index: its visibility, whether it can be
 * clicked (shown by a gray tint), its sprite and its label text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/*
集成,类似:
BoxButton:
	InitBox
	InitButton
		
		Button1:
			Button1_ButtonDown
			{Button1_ButtonUp..
			...
		
		Button2:
			Button2_ButtonDown
			{Button2_ButtonUp..
			...
		...
}
*/
public class CManage_Button{
	/// <summary>
	/// These are parallel arrays sized to the child count, so slot i in each belongs to the child
	/// renamed to "i".
	/// </summary>
	public Transform[] buttonTras;
	public Color[] baseColors;//原始颜色
	/// <summary>
	/// The sprite arrays start out null. SetEnable swaps the Border child's sprite only once a
	/// disEnableSprites entry has been assigned.
	/// </summary>
	public Sprite[] baseSprites;
	public Color[] disEnableColors;//不可点击的颜色
	public Sprite[] disEnableSprites;
	public CManage_Button(AManage_Box theBoxC,Transform theTra){
		//适应
		SManage_Box.ToAdapt(theTra);
		//构建
		buttonTras = new Transform[theTra.childCount];
		baseColors = new Color[theTra.childCount];
		baseSprites = new Sprite[theTra.childCount];
		disEnableColors = new Color[theTra.childCount];
		disEnableSprites = new Sprite[theTra.childCount];
		int countInt = 0;
		//建立事件监听
		foreach(Transform tra in theTra){
			buttonTras[countInt] = tra;
			// Each child must have an Image, because its current color is read here and is the
			// color restored when the button becomes clickable again.
			Image image = buttonTras[countInt].GetComponent<Image>();
			baseColors[countInt] = image.color;
			baseSprites[countInt] = null;//为了可以为空
			disEnableColors[countInt] = Color.gray;
			disEnableSprites[countInt] = null;//为了可以为空
			// Each child gets a new EventTrigger with a fresh list of three entries, and every
			// child uses the same three box handlers.
			EventTrigger eventTrigger = tra.gameObject.AddComponent<EventTrigger>();
			eventTrigger.delegates = new List<EventTrigger.Entry>();
			//按下
			EventTrigger.Entry pointerDown = new EventTrigger.Entry();  
			pointerDown.eventID = EventTriggerType.PointerDown;  
			pointerDown.callback = new EventTrigger.TriggerEvent();
			pointerDown.callback.AddListener(theBoxC.ButtonDown);
			eventTrigger.delegates.Add(pointerDown);  
			//放开 
			EventTrigger.Entry pointerUp = new EventTrigger.Entry();  
			pointerUp.eventID = EventTriggerType.PointerUp;  
			pointerUp.callback = new EventTrigger.TriggerEvent();
			pointerUp.callback.AddListener(theBoxC.ButtonUp);
			eventTrigger.delegates.Add(pointerUp);  
			//拖动 
			EventTrigger.Entry drag = new EventTrigger.Entry();  
			drag.eventID = EventTriggerType.Drag;  
			drag.callback = new EventTrigger.TriggerEvent();
			drag.callback.AddListener(theBoxC.ButtonDrag);
			eventTrigger.delegates.Add(drag);  

			// The third child, for example, becomes "2", so the object's name matches its slot in
			// the arrays.
			tra.name = countInt.ToString();
			countInt ++;
		}
	}
	/*方法*/
	//激活状态的读写
	public bool GetActive(int theIndex){
		bool result = false;
		result = buttonTras[theIndex].gameObject.activeInHierarchy;
		return result;
	}
	/// <summary>
	/// A theState of 0 toggles, 1 shows and -1 hides; any other value hides. The check uses
	/// activeInHierarchy, so a child under a hidden parent counts as inactive.
	/// </summary>
	public void SetActive(int theIndex,int theState){
		//设置激活/显隐
		GameObject theGo = buttonTras[theIndex].gameObject;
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
		Button button = buttonTras[theIndex].GetComponent<Button>();
		result = button.enabled;
		return result;
	}
	public void SetEnable(int theIndex ,bool theBool){//调用时直接设置为相反的bool
		// This returns early when Button.enabled already equals theBool, so the colors are
		// repainted only on a real change.
		if(GetEnable(theIndex) == theBool){
			return;
		}
		Button button = buttonTras[theIndex].GetComponent<Button>();
		Image image = buttonTras[theIndex].GetComponent<Image>();
		if(theBool){
			button.enabled = true;
		}else{
			button.enabled = false;
		}
		// A clickable button gets its captured color back. SetEnable(1,false) on an enabled
		// button, for example, tints child "1" gray.
		if(button.enabled){//可点击
			image.color = baseColors[theIndex];
			if(disEnableSprites[theIndex] != null){
				Transform borderTra = image.transform.FindChild("Border");
				if(borderTra != null){
					borderTra.GetComponent<Image>().sprite = baseSprites[theIndex];
				}
			}
		}else{
			image.color = disEnableColors[theIndex];
			if(disEnableSprites[theIndex] != null){
				Transform borderTra = image.transform.FindChild("Border");
				if(borderTra != null){
					borderTra.GetComponent<Image>().sprite = disEnableSprites[theIndex];
				}
			}
		}
		// The EventTrigger is switched together with the Button, so its down, up and drag entries
		// follow the same state.
		button.GetComponent<EventTrigger>().enabled = theBool;
	}
	//Image组件读取
	public Sprite GetImage(int theIndex){
		Sprite result = null;
		Image image = buttonTras[theIndex].GetComponent<Image> ();
		result = image.sprite;
		return result;
	}
	public void SetImage(int theIndex,Sprite theSprite){
		Image image = buttonTras[theIndex].GetComponent<Image>();
		image.sprite = theSprite;
	}
	/// <summary>
	/// A null texture clears the sprite. Otherwise every call creates a new Sprite that covers the
	/// whole texture, with its pivot at the bottom-left.
	/// </summary>
	public void SetImage(int theIndex,Texture2D theTexture2D){
		/*Texture2D转Sprite*/
		Image image = buttonTras[theIndex].GetComponent<Image>();
		if (theTexture2D == null)
			image.sprite = null;
		else
			image.sprite = Sprite.Create(theTexture2D, new Rect(0, 0, theTexture2D.width, theTexture2D.height), Vector2.zero);
	}
	//Text组件的读和写
	public string GetTextContent(int theIndex){
		string result = "";
		result = buttonTras[theIndex].GetChild(0).GetComponent<Text>().text;
		return result;
	}
	public void SetTextContent(int theIndex,string theStr){
		Text text = buttonTras[theIndex].GetChild(0).GetComponent<Text>();
		text.text = theStr;
	}
	/// <summary>
	/// The label lives on the button's first child. When the flag is set, the text first goes
	/// through SManage_Box.SwitchTargetLanguage.
	/// </summary>
	public void SetTextContent(int theIndex,string theStr,bool theIsSwitchTargetLanguage){
		Text text = buttonTras[theIndex].GetChild(0).GetComponent<Text>();
		if(theIsSwitchTargetLanguage)
			text.text = SManage_Box.SwitchTargetLanguage(theStr);  
		else
			text.text = theStr;  
	}
}
