/*
 * Collects the children of one UI container into an array in child order, after passing the
 * container to SManage_Box.ToAdapt. It offers visibility and sprite access by index, and wires no
 * events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/*
集成,类似:
BoxButton:
	InitBox
	InitImage

		这样键入所有有Image控件的都在这里
*/
public class CManage_Image{
	public Transform[] imageTras;
	public CManage_Image(AManage_Box theBoxC,Transform theTra){
		//适应
		SManage_Box.ToAdapt(theTra);
		//构建
		imageTras = new Transform[theTra.childCount];
		int countInt = 0;
		// Slot order is fixed at construction, so children added or reordered later are not seen.
		foreach(Transform tra in theTra){
			imageTras[countInt] = tra;
			countInt ++;
		}
	}
	/*方法*/
	//激活状态的读写
	public bool GetActive(int theIndex){
		bool result = false;
		result = imageTras[theIndex].gameObject.activeInHierarchy;
		return result;
	}
	/// <summary>
	/// A theState of 0 toggles, 1 shows and -1 hides; 1 and -1 return early if the state already
	/// matches, and any other value hides.
	/// </summary>
	public void SetActive(int theIndex,int theState){
		//设置激活/显隐
		GameObject theGo = imageTras[theIndex].gameObject;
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
	//Image组件读取
	public Sprite GetImage(int theIndex){
		Sprite result = null;
		Image image = imageTras[theIndex].GetComponent<Image> ();
		result = image.sprite;
		return result;
	}
	public void SetImage(int theIndex,Sprite theSprite){
		Image image = imageTras[theIndex].GetComponent<Image>();
		image.sprite = theSprite;
	}
	/// <summary>
	/// A null texture clears the sprite. Otherwise a full-size Sprite with a bottom-left pivot is
	/// built on every call.
	/// </summary>
	public void SetImage(int theIndex,Texture2D theTexture2D){
		/*Texture2D转Sprite*/
		Image image = imageTras[theIndex].GetComponent<Image>();
		if (theTexture2D == null)
			image.sprite = null;
		else
			image.sprite = Sprite.Create(theTexture2D, new Rect(0, 0, theTexture2D.width, theTexture2D.height), Vector2.zero);
	}
}
