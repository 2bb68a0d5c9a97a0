/*
 * Collects the children of one UI container into an array in child order, after passing the
 * container to SManage_Box.ToAdapt. It offers visibility and text access by index; each child is
 * expected to carry an InputField.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/*
集成,类似:
BoxButton:
	InitBox
	InitInputField

		这样键入所有有InputField控件的都在这里
*/
public class CManage_InputField{
	public Transform[] inputFieldTras;
	public CManage_InputField(AManage_Box theBoxC,Transform theTra){
		//适应
		SManage_Box.ToAdapt(theTra);
		//构建
		int countInt = 0;
		// Slot i holds the i-th child as it stood at construction.
		inputFieldTras = new Transform[theTra.childCount];
		foreach(Transform tra in theTra){
			inputFieldTras[countInt] = tra;		
			countInt ++;
		}
	}
	/*方法*/
	//激活状态的读写
	public bool GetActive(int theIndex){
		bool result = false;
		result = inputFieldTras[theIndex].gameObject.activeInHierarchy;
		return result;
	}
	/// <summary>
	/// A theState of 0 toggles, 1 shows and -1 hides; any other value hides, and the state is
	/// judged by activeInHierarchy.
	/// </summary>
	public void SetActive(int theIndex,int theState){
		//设置激活/显隐
		GameObject theGo = inputFieldTras[theIndex].gameObject;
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
	//Text组件的读和写
	public string GetTextContent(int theIndex){
		string result = "";
		// The text is read from the InputField on the child itself, not from a label child.
		result = inputFieldTras[theIndex].GetComponent<InputField>().text;
		return result;
	}
	public void SetTextContent(int theIndex,string theStr){
		InputField text = inputFieldTras[theIndex].GetComponent<InputField>();
		text.text = theStr;  
	}
	/// <summary>
	/// When the flag is set, the string goes through SManage_Box.SwitchTargetLanguage before it is
	/// written.
	/// </summary>
	public void SetTextContent(int theIndex,string theStr,bool theIsSwitchTargetLanguage){
		InputField text = inputFieldTras[theIndex].GetComponent<InputField>();
		if(theIsSwitchTargetLanguage)
			text.text = SManage_Box.SwitchTargetLanguage(theStr);  
		else
			text.text = theStr;  
	}
}
